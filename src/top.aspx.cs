/*
 * Checks the Admin cookie at first load, as the other admin frames do. The logout button expires
 * the admin and allpath cookies, removes the admin session value and sends the whole window to
 * login.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class admin_top : System.Web.UI.Page
{
    Conn conn = new Conn();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            if (Request.Cookies["Admin"] == null || conn.Countadmin(Server.UrlDecode(Clean.Encode(Request.Cookies["Admin"].Value.ToString()))) == 0)
            {
                Response.Write(Welcome.loginagain);
                Response.End();
            }
        }
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        HttpCookie cookie = new HttpCookie ("admin");
        cookie.Value = "";
        // A past expiry makes the browser delete the cookie rather than keep an empty value.
        cookie.Expires = System.DateTime.Now.AddYears(-1);
        System.Web.HttpContext.Current.Response.Cookies.Add(cookie);
        HttpCookie cookie2 = new HttpCookie("allpath");
        cookie2.Value = "";
        cookie2.Expires = System.DateTime.Now.AddYears(-1);
        System.Web.HttpContext.Current.Response.Cookies.Add(cookie2);
        Session.Remove("admin");
        
        // Setting top.location replaces the outermost window, not just this frame, so the login
        // page does not open inside the frameset.
        Response.Write("<script language=\"javascript\" type=\"text/javascript\">top.location=\"login.aspx\";</" + "script>");

    }
}
