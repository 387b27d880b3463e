/*
 * Lets the signed-in admin set a new password for the account named in the admin cookie. Page_Load
 * checks the cookie and the editpass key. Button1_Click hashes the new text and updates the
 * matching admin row.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;


public partial class admin_editpass : System.Web.UI.Page
{
    Conn Conn = new Conn();
    protected void Page_Load(object sender, EventArgs e)
    {
        //每次请求（含回发）都检查登录与权限，不通过即结束响应
        if ((Request.Cookies["admin"] == null) || (Conn.Countadmin(Server.UrlDecode(Clean.Encode(Request.Cookies["admin"].Value.ToString()))) == 0))
        {
            Response.Write(Welcome.loginagain);
            Response.End();
            return;
        }
        if (Clean.Admincode(Request.Cookies["admincode"].Value, "editpass"))
        {
            Jscript.Url("right.aspx");//地址跳转
            Response.End();
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        //提取数据
        string user = Server.UrlDecode(Clean.Encode(Request.Cookies["admin"].Value.ToString()));
        // The text goes through Clean.Encode before MD5 hashing, so any login check must hash its
        // input the same way for the new password to match.
        string password = FormsAuthentication.HashPasswordForStoringInConfigFile(Clean.Encode(adminpass.Text), "MD5");
        Conn.ConnOpen();
        Conn.comm = new OleDbCommand("update [admin] set adminpass=? where Adminuser=?", Conn.conn);
        // OleDb binds ? markers by position, so adminpass must be added before Adminuser.
        Conn.comm.Parameters.AddWithValue("adminpass", password);
        Conn.comm.Parameters.AddWithValue("Adminuser", user);
        Conn.comm.ExecuteNonQuery();
        Conn.ConnClose();
        Jscript.Alert("修改密码成功！");
        Jscript.Url(Request.Url.AbsoluteUri);
    }
}
