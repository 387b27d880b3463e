/*
 * Admin page that stores a new Product_other record and registers its pictures. After the cookie
 * and admincode checks, Button1_Click inserts the title, the text and the manager name taken from
 * the admin cookie, then reads back the highest id. It then writes one picinfo row for each entry
 * of the array from Pc.GetHtmlImageUrlList on the raw text. One connection, opened by ConnOpen,
 * serves every command until ConnClose.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class admin_addother : System.Web.UI.Page
{
    Conn MyConn = new Conn();
    Publicconfig Pc = new Publicconfig();
    protected void Page_Load(object sender, EventArgs e)
    {
        //每次请求（含回发）都检查登录与权限，不通过即结束响应
        if (Request.Cookies["admin"] == null || MyConn.Countadmin(Server.UrlDecode(Clean.Encode(Request.Cookies["admin"].Value.ToString())))==0)
        {
            Response.Write("您没有权限查看本页面！");
            Response.End();
            return;
        }
        // The permission key here is "editother", the same key the edit page checks.
        if (Clean.Admincode(Request.Cookies["admincode"].Value,"editother"))
        {
            Jscript.Url("login.aspx");
            Response.End();
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string Manager = Server.UrlDecode(Clean.Encode(Request.Cookies["admin"].Value.ToString()));
        string title = Clean.Encode(othertitle.Text.ToString());
        string infotext = Clean.Encode(othertext.Text.ToString());
        int thisid = 0;
        MyConn.ConnOpen();
        // OleDb binds each ? by position, so the AddWithValue calls must follow the column order;
        // the @ names are not used for matching.
        OleDbCommand MyCommand = new OleDbCommand("Insert into Product_other (othertitle,othertext,manager) values (?,?,?)", MyConn.conn);
        MyCommand.Parameters.AddWithValue("@othertitle", title);
        MyCommand.Parameters.AddWithValue("@othertext", infotext);
        MyCommand.Parameters.AddWithValue("@manager", Manager);
        MyCommand.ExecuteNonQuery();
        MyCommand.Parameters.Clear();
        // The same command is reused after clearing its parameters, and the highest id is taken as
        // the id of the row just inserted.
        MyCommand.CommandText="Select top 1 id from Product_other order by id desc";
        thisid = Convert.ToInt32(MyCommand.ExecuteScalar());
        // The unencoded othertext is scanned, not the encoded value stored above; for example, two
        // entries give two picinfo rows that share picid thisid.
        for (int i = 0; i < Pc.GetHtmlImageUrlList(othertext.Text.ToString()).Length; i++)
        {
            string imgpath = Pc.GetHtmlImageUrlList(othertext.Text.ToString())[i];
            // classid is fixed at 10 in the SQL, the same value editother checks for before
            // inserting.
            OleDbCommand MyCommand2 = new OleDbCommand("Insert into picinfo (picadr,picid,classid,manager) values (?,?,10,?)", MyConn.conn);
            MyCommand2.Parameters.AddWithValue("@picadr", imgpath);
            MyCommand2.Parameters.AddWithValue("@picid", thisid);
            MyCommand2.Parameters.AddWithValue("@manager", Manager);
            MyCommand2.ExecuteNonQuery();
        }
        MyConn.ConnClose();
        Jscript.Alert("添加成功");
        Jscript.Url(Request.Url.AbsoluteUri);
    }
}
