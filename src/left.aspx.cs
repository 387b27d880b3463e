/*
 * Stops this admin page at first load unless the Admin cookie matches at least one admin record;
 * Response.End then halts rendering right after the login-again message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class admin_left : System.Web.UI.Page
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
}
