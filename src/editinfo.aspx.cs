/*
 * Loads one record, chosen by the DJ5 query parameter and the current user, into an edit form,
 * then writes the edited fields back and records image addresses found in the body. Page_Load
 * checks login, then lets through only three type values, each gated by its own role code; any
 * other type ends the request. On first load it stores a return address in ViewState, which both
 * submit handlers redirect to. Submit1_ServerClick rebuilds the id and type from classid, then
 * runs one command plus a count and an optional insert per image address on one open connection.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class admin_editinfo : System.Web.UI.Page
{
    Conn Conn = new Conn();
    List List = new List();
    Publicconfig Publicconfig = new Publicconfig();

    protected HtmlInputText infotitle;
    protected HtmlInputText infotime;
    protected DropDownList classid;
    protected HtmlInputText infokeywords;
    protected HtmlTextArea infodescription;
    protected TextBox infotext;
    protected HtmlInputSubmit Submit1;
    protected HtmlInputSubmit Submit2;
    protected Label message;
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
        // Each type value maps to a different required code checked by Clean.Admincode; a missing
        // or unknown type falls to the last branch.
        if (Request.QueryString["type"] == CTXHp863dhDz0.Res["CTXHp863dhDz.DIZ"])
        {
            if (Clean.Admincode(Request.Cookies[CTXHp863dhDz0.Res["CTXHp863dhDz.Ig5"]].Value, CTXHp863dhDz0.Res["CTXHp863dhDz.DJ0"]))
            {
                Jscript.Url(CTXHp863dhDz0.Res["CTXHp863dhDz.551"]);
                // Response.End stops the request here, so no return is needed before the form is
                // filled.
                Response.End();
            }
        }
        else if (Request.QueryString["type"] == CTXHp863dhDz0.Res["CTXHp863dhDz.DJ1"])
        {
            if (Clean.Admincode(Request.Cookies[CTXHp863dhDz0.Res["CTXHp863dhDz.Ig5"]].Value, CTXHp863dhDz0.Res["CTXHp863dhDz.DJ2"]))
            {
                Jscript.Url(CTXHp863dhDz0.Res["CTXHp863dhDz.551"]);
                Response.End();
            }
        }
        else if (Request.QueryString["type"] == CTXHp863dhDz0.Res["CTXHp863dhDz.DJ3"])
        {
            if (Clean.Admincode(Request.Cookies[CTXHp863dhDz0.Res["CTXHp863dhDz.Ig5"]].Value, CTXHp863dhDz0.Res["CTXHp863dhDz.DJ4"]))
            {
                Jscript.Url(CTXHp863dhDz0.Res["CTXHp863dhDz.551"]);
                Response.End();
            }
        }
        else
        {
            Jscript.Url(CTXHp863dhDz0.Res["CTXHp863dhDz.551"]);
            Response.End();
        }
        if (!Page.IsPostBack)
        {
            try
            {
                //没有来源页时返回本页（同 editother）
                ViewState["url"] = (Request.UrlReferrer ?? Request.Url).ToString();
                // A missing or non-numeric DJ5 parameter throws before any query runs, and the
                // catch below handles that case.
                int classnextid = Convert.ToInt32(Clean.Encode(Request.QueryString[CTXHp863dhDz0.Res["CTXHp863dhDz.DJ5"]].ToString()));
                string username = Server.UrlDecode(Clean.Encode(Request.Cookies[CTXHp863dhDz0.Res["CTXHp863dhDz.KVE"]].Value.ToString()));
                Conn.Xiandatadr(CTXHp863dhDz0.Res["CTXHp863dhDz.DJ6"] + classnextid + CTXHp863dhDz0.Res["CTXHp863dhDz.DJ7"] + username + CTXHp863dhDz0.Res["CTXHp863dhDz.DJ8"]);
                while (Conn.dr.Read())
                {
                    infotitle.Value = Conn.dr[CTXHp863dhDz0.Res["CTXHp863dhDz.DJ9"]].ToString();
                    string types = Clean.Encode(Request.QueryString["type"].ToString());
                    // Listclass fills classid before SelectedValue is set, so the stored value can
                    // match one of its items.
                    List.Listclass(classid, types);
                    infokeywords.Value = Conn.dr[CTXHp863dhDz0.Res["CTXHp863dhDz.DJA"]].ToString();
                    infodescription.Value = Conn.dr[CTXHp863dhDz0.Res["CTXHp863dhDz.DJB"]].ToString();
                    // The two columns are joined with the DIG text; Submit1_ServerClick splits the
                    // value on '|' and reads part 0 as the type and part 1 as the numeric id.
                    classid.SelectedValue = Conn.dr[CTXHp863dhDz0.Res["CTXHp863dhDz.DJC"]].ToString() + CTXHp863dhDz0.Res["CTXHp863dhDz.DIG"] + Conn.dr[CTXHp863dhDz0.Res["CTXHp863dhDz.DJD"]].ToString();
                    infotext.Text = Clean.Decodeinfo(Conn.dr[CTXHp863dhDz0.Res["CTXHp863dhDz.DJE"]].ToString());
                    // The stored time goes through a string and back to a date, and only its short
                    // date part is shown, without the time.
                    infotime.Value = Convert.ToDateTime(Conn.dr[CTXHp863dhDz0.Res["CTXHp863dhDz.DJF"]].ToString()).ToShortDateString();
                    Conn.dr.Close();
                    Conn.ConnClose();
                }
            }
            catch
            {
                //只关闭已打开的（编号有误时尚未连接）
                if (Conn.dr != null) Conn.dr.Close();
                if (Conn.conn != null) Conn.ConnClose();
            }
        }
    }
    protected void Submit1_ServerClick(object sender, EventArgs e)
    {

        string username = Server.UrlDecode(Clean.Encode(Request.Cookies[CTXHp863dhDz0.Res["CTXHp863dhDz.KVE"]].Value.ToString()));
        // Parsed again from the query string, not from ViewState, so the address must still carry
        // the DJ5 parameter on postback.
        int classnextid = Convert.ToInt32(Clean.Encode(Request.QueryString[CTXHp863dhDz0.Res["CTXHp863dhDz.DJ5"]].ToString()));
        string infotitles = Clean.Encode(infotitle.Value.ToString());
        string typecaozuos = classid.SelectedValue.ToString();
        string[] typecaozuo = typecaozuos.Split('|');
        // A value without '|' throws here; 'news|12' would give type news and id 12.
        int typeid = Convert.ToInt32(Clean.Encode(typecaozuo[1].Trim()));
        string types = Clean.Encode(typecaozuo[0].Trim());
        string typeNames = classid.SelectedItem.Text.ToString();
        string[] typeName = typeNames.Split('-');
        // The item text must contain '-'; with 'A - B - C' the second piece, 'B', becomes the type
        // name.
        string typeNamess = Clean.Encode(typeName[1].Trim());
        string infokeywordss = Clean.Encode(infokeywords.Value.ToString());
        string infodescriptions = Clean.Encode(infodescription.Value.ToString());
        string infotexts = Clean.Encode(infotext.Text.ToString());
        string formTimess = Clean.Encode(infotime.Value.ToString());

        Conn.ConnOpen();
        OleDbCommand cmd = new OleDbCommand(CTXHp863dhDz0.Res["CTXHp863dhDz.DJI"] + infotitles + CTXHp863dhDz0.Res["CTXHp863dhDz.DJJ"] + infokeywordss + CTXHp863dhDz0.Res["CTXHp863dhDz.DJK"] + infodescriptions + CTXHp863dhDz0.Res["CTXHp863dhDz.DJL"] + typeid + CTXHp863dhDz0.Res["CTXHp863dhDz.DJM"] + typeNamess + CTXHp863dhDz0.Res["CTXHp863dhDz.DJN"] + types + CTXHp863dhDz0.Res["CTXHp863dhDz.DJO"] + infotexts + CTXHp863dhDz0.Res["CTXHp863dhDz.DJP"] + formTimess + CTXHp863dhDz0.Res["CTXHp863dhDz.DJQ"] + classnextid + CTXHp863dhDz0.Res["CTXHp863dhDz.DJR"] + username + CTXHp863dhDz0.Res["CTXHp863dhDz.DJS"], Conn.conn);
        cmd.ExecuteNonQuery();
        // The image list is taken from the raw box text, not the encoded infotexts, and is
        // computed again for the test and the body of each pass.
        for (int httpnum = 0; httpnum < Publicconfig.GetHtmlImageUrlList(infotext.Text.ToString()).Length; httpnum++)
        {
            // Single quotes are doubled, the usual way to keep a quote inside an SQL string
            // literal.
            string httpurl = Publicconfig.GetHtmlImageUrlList(infotext.Text.ToString())[httpnum].Replace("'", "''");
            OleDbCommand cmddd = new OleDbCommand(CTXHp863dhDz0.Res["CTXHp863dhDz.DJT"] + httpurl + CTXHp863dhDz0.Res["CTXHp863dhDz.DJU"] + classnextid + CTXHp863dhDz0.Res["CTXHp863dhDz.DJV"], Conn.conn);
            int HTTPcount = Convert.ToInt32(cmddd.ExecuteScalar());
            // A count of 0 for this address and record is what allows the insert, so an address
            // already counted is not added twice.
            if (HTTPcount == 0)
            {
                OleDbCommand cmddd222 = new OleDbCommand(CTXHp863dhDz0.Res["CTXHp863dhDz.DJW"] + httpurl + CTXHp863dhDz0.Res["CTXHp863dhDz.DJX"] + classnextid + CTXHp863dhDz0.Res["CTXHp863dhDz.DJY"] + username + CTXHp863dhDz0.Res["CTXHp863dhDz.DJZ"], Conn.conn);
                cmddd222.ExecuteNonQuery();
            }
        }

        Conn.ConnClose();
        // Returns to the page stored on first load; the redirect ends the response.
        Response.Redirect(ViewState["url"].ToString());
    }
    protected void Submit2_ServerClick(object sender, EventArgs e)
    {
        // Leaves without saving, to the same stored address.
        Response.Redirect(ViewState["url"].ToString());
    }
}
