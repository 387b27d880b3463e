/*
 * Admin page that edits a Product_other record belonging to the logged-in manager. The first load
 * keeps the referrer, or this page's URL, in ViewState as the return target. It then loads the
 * title and text for the otherid query value, matching on both id and manager. Button1_Click
 * updates the same id and manager pair and adds a picinfo row with classid 10 for each image path
 * not yet recorded. Both buttons redirect to the stored URL.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class admin_editother : System.Web.UI.Page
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
        if (Clean.Admincode(Request.Cookies["admincode"].Value,"editother"))
        {
            Jscript.Url("login.aspx");
            Response.End();
            return;
        }
        if (!Page.IsPostBack)
        {
            // This is kept in ViewState because on a postback UrlReferrer would point to this page
            // itself.
            ViewState["url"] = (Request.UrlReferrer ?? Request.Url).ToString();
            try
            {
                string Manager = Server.UrlDecode(Clean.Encode(Request.Cookies["admin"].Value.ToString()));
                // A missing or non-numeric otherid throws here, before ConnOpen, and the catch
                // leaves the form blank.
                int thisid = Convert.ToInt32(Clean.Encode(Request.QueryString["otherid"].ToString()));
                MyConn.ConnOpen();
                MyConn.comm = new OleDbCommand("Select * from Product_other where id=? and manager=?", MyConn.conn);
                MyConn.comm.Parameters.AddWithValue("@id", thisid);
                MyConn.comm.Parameters.AddWithValue("@manager", Manager);
                MyConn.dr = MyConn.comm.ExecuteReader();
                // When id and manager match no row, both fields stay blank.
                if (MyConn.dr.Read())
                {
                    othertitle.Text = MyConn.dr["othertitle"].ToString();
                    // Only the text goes through Clean.Decodeinfo; the title is shown as stored.
                    othertext.Text = Clean.Decodeinfo(MyConn.dr["othertext"].ToString());
                    MyConn.dr.Close();
                    MyConn.ConnClose();
                }
            }
            catch
            {
                //只关闭已打开的（编号有误时尚未连接）
                if (MyConn.dr != null) MyConn.dr.Close();
                if (MyConn.conn != null) MyConn.ConnClose();
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string Manager = Server.UrlDecode(Clean.Encode(Request.Cookies["admin"].Value.ToString()));
        // otherid is read from the query string again, which the postback still carries because
        // the form posts back to the same URL.
        int thisid = Convert.ToInt32(Clean.Encode(Request.QueryString["otherid"].ToString()));
        string title = Clean.Encode(othertitle.Text.ToString());
        string infotext = Clean.Encode(othertext.Text.ToString());
        MyConn.ConnOpen();
        // An id that belongs to another manager matches no row, so nothing is updated, but the
        // picture loop below still runs.
        OleDbCommand MyCommand = new OleDbCommand("update Product_other set othertitle=?,othertext=? where id=? and manager=?", MyConn.conn);
        MyCommand.Parameters.AddWithValue("@othertitle", title);
        MyCommand.Parameters.AddWithValue("@othertext", infotext);
        MyCommand.Parameters.AddWithValue("@id", thisid);
        MyCommand.Parameters.AddWithValue("@manager", Manager);
        MyCommand.ExecuteNonQuery();
        for (int i = 0; i < Pc.GetHtmlImageUrlList(othertext.Text.ToString()).Length; i++)
        {
            string imgpath = Pc.GetHtmlImageUrlList(othertext.Text.ToString())[i];
            // This count keeps a path already recorded for this id under classid 10 from being
            // inserted twice; paths removed from the text keep their rows.
            OleDbCommand MyCommand2 = new OleDbCommand("Select count(*) from picinfo where picadr=? and picid=? and classid=10", MyConn.conn);
            MyCommand2.Parameters.AddWithValue("@picadr", imgpath);
            MyCommand2.Parameters.AddWithValue("@picid", thisid);
            int c = Convert.ToInt32(MyCommand2.ExecuteScalar());
            if (c == 0)
            {
                OleDbCommand MyCommand3 = new OleDbCommand("Insert into picinfo (picadr,picid,classid,manager) values (?,?,10,?)", MyConn.conn);
                MyCommand3.Parameters.AddWithValue("@picadr", imgpath);
                MyCommand3.Parameters.AddWithValue("@picid", thisid);
                MyCommand3.Parameters.AddWithValue("@manager", Manager);
                MyCommand3.ExecuteNonQuery();
            }
        }
        MyConn.ConnClose();
        // Returns to the URL saved in ViewState on the first load instead of reloading this form.
        Response.Redirect(ViewState["url"].ToString());
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        // Leaves without writing anything, to the same saved URL.
        Response.Redirect(ViewState["url"].ToString());
    }
}
