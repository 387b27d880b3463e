/*
 * Fills Repeater1 and the fenye label through Conn.Adminlist, either unfiltered or filtered by a
 * keyword from the query string, at a page number also from the query string. Page_Load checks
 * access on every request and builds these arguments only on first load. Button1_Click carries the
 * search box text into a new address.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class admin_adminbbs : System.Web.UI.Page
{
    Conn Conn = new Conn();

    protected TextBox keywords;
    protected Button Button1;
    protected Repeater Repeater1;
    protected Label fenye;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        //每次请求（含回发）都检查登录与权限，不通过即结束响应
        if ((Request.Cookies["admin"] == null) ||
            (Conn.Countadmin(Server.UrlDecode(Clean.Encode(Request.Cookies[CTXHp863dhDz0.Res["CTXHp863dhDz.KVE"]].Value.ToString()))) == 0))
        {
            Response.Write(CTXHp863dhDz0.Res["CTXHp863dhDz.WT1"]);
            Response.End();
            return;
        }
        if (Clean.Admincode(Request.Cookies[CTXHp863dhDz0.Res["CTXHp863dhDz.Ig5"]].Value, CTXHp863dhDz0.Res["CTXHp863dhDz.DIP"]))
        {
            Jscript.Url(CTXHp863dhDz0.Res["CTXHp863dhDz.551"]);
            Response.End();
            return;
        }
        if (!Page.IsPostBack)
        {
            string biaoming = "";
            string xianshi = "";
            // A keywords parameter that is present but empty still takes the search branch.
            if (Request.QueryString["keywords"] == null)
            {
                biaoming = CTXHp863dhDz0.Res["CTXHp863dhDz.DIQ"];
                xianshi = CTXHp863dhDz0.Res["CTXHp863dhDz.DIR"];
            }
            else
            {
                string keyword = Server.UrlDecode(Clean.Encode(Request.QueryString["keywords"].ToString()));
                keywords.Text = keyword;
                // The decoded keyword is put three times into biaoming and once into xianshi, and
                // is echoed back into the search box.
                biaoming = CTXHp863dhDz0.Res["CTXHp863dhDz.DIS"] + keyword + CTXHp863dhDz0.Res["CTXHp863dhDz.DIT"] + keyword + CTXHp863dhDz0.Res["CTXHp863dhDz.DIU"] + keyword + CTXHp863dhDz0.Res["CTXHp863dhDz.DIV"];
                xianshi = CTXHp863dhDz0.Res["CTXHp863dhDz.DIX"] + keyword + CTXHp863dhDz0.Res["CTXHp863dhDz.DIY"];
            }

            int count = 1;
            if (System.Web.HttpContext.Current.Request.QueryString["page"] != null)
            {
                try
                {
                    // Non-numeric text such as page=x throws and falls back to 1; page=3 gives 3,
                    // and 0 or negative numbers pass through unchanged.
                    count = Convert.ToInt32(System.Web.HttpContext.Current.Request.QueryString["page"]);
                }
                catch
                {
                    count = 1;
                }
            }
            Conn.Adminlist(Repeater1, fenye, biaoming, xianshi, count);
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Encodes the keyword for the address; Page_Load reverses this with Server.UrlDecode, and
        // the DIX prefix is the same text that starts xianshi.
        Jscript.Url(CTXHp863dhDz0.Res["CTXHp863dhDz.DIX"] + Server.UrlEncode(Clean.Encode(keywords.Text.ToString())));
    }
}
