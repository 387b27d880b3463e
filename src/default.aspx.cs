/*
 * Serves the admin frame page. On first load only, it writes the re-login message when the admin
 * cookie is missing or names no admin, but unlike the other pages it does not end the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;


public partial class admin_default : System.Web.UI.Page
{
    Conn Conn = new Conn();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)//如果不是首次加载
        {
            if ((Request.Cookies["admin"] == null) || (Conn.Countadmin(Server.UrlDecode(Clean.Encode(Request.Cookies["admin"].Value.ToString()))) == 0))
            {
                Response.Write(Welcome.loginagain);
            }

        }
    }
}
