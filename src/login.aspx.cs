/*
 * Runs the admin login. The first load draws a captcha. A click checks the captcha against the
 * session, then looks up the cleaned user name and the MD5 hash of the cleaned password in the
 * admin table. On a match it stamps the login time, puts the user in the session and in cookies,
 * and redirects to default.aspx. Every failure shows an alert, calls yan1 again and stops before
 * the session or the cookies are touched.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;


public partial class admin_login : System.Web.UI.Page
{
    Conn Conn = new Conn();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)//如果不是首次加载
        {
            Conn.yan1(yanlabel);//验证码
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        //验证码
        if (Session["yan"] == null || yan.Text.Trim() != Session["yan"].ToString())
        {
            Jscript.Alert("验证码错误！");
            Conn.yan1(yanlabel);
            return;
        }
        //提取数据
        string user = Clean.Encode(adminuser.Text);
        // adminpass stores the hash, not the plain password, so the query compares hashes.
        string password = FormsAuthentication.HashPasswordForStoringInConfigFile(Clean.Encode(adminpass.Text), "MD5");
        Conn.ConnOpen();
        Conn.comm = new OleDbCommand("select admincode from [admin] where Adminuser=? and adminpass=?", Conn.conn);
        // OleDb binds the ? markers by position, so these must be added in the same order as the
        // markers; the names are only labels.
        Conn.comm.Parameters.AddWithValue("Adminuser", user);
        Conn.comm.Parameters.AddWithValue("adminpass", password);
        object admincode = Conn.comm.ExecuteScalar();
        // ExecuteScalar gives null when no row matches. Otherwise the admincode of the first
        // matching row becomes the admincode cookie below.
        if (admincode == null)
        {
            Conn.ConnClose();
            Jscript.Alert("用户名或密码错误！");
            Conn.yan1(yanlabel);
            return;
        }
        //记录登录时间
        Conn.comm = new OleDbCommand("update [admin] set admindatetime=? where Adminuser=?", Conn.conn);
        Conn.comm.Parameters.AddWithValue("admindatetime", DateTime.Now);
        Conn.comm.Parameters.AddWithValue("Adminuser", user);
        Conn.comm.ExecuteNonQuery();
        Conn.ConnClose();
        //写入用户与权限；会话记下登录的用户，Conn.Countadmin 只认与它相同的 admin Cookie
        Session["admin"] = user;
        // The name is URL-encoded so that a non-ASCII user name survives in the cookie.
        Response.Cookies.Add(new HttpCookie("admin", Server.UrlEncode(user)));
        Response.Cookies.Add(new HttpCookie("admincode", Clean.Encodeurl(admincode.ToString(), "YOUR_DES_KEY")));
        Response.Redirect("default.aspx");
    }
}
