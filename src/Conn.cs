/*
 * Runs SQL against a Jet/Access database and renders paged lists for WebForms pages. The database
 * file comes from the appSettings value "Conn", prefixed with DbPath.getdbPath(). Each query
 * method opens a fresh connection through ConnOpen, runs one statement and closes it, also closing
 * it on failure before rethrowing. The exception is Xiandatadr, which leaves the connection open
 * for its caller. The paging methods load rows through Xiandatads, wrap them in a PagedDataSource,
 * append HTML page links to a Label and bind a Repeater. The public fields are overwritten by
 * every call, so an instance handles one operation at a time.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
public class Conn
{
    public OleDbConnection conn;
    public OleDbCommand comm;
    public OleDbCommand comm1;
    public OleDbDataAdapter da;
    public OleDbDataReader dr;
    public DataSet ds;
    public DataView dv;
    //备份时启动的程序，形如打开方式的命令行 "程序" "%1"（stubs/access.sh，生成时复制到 bin）
    public string accessString = "\"" + HttpRuntime.BinDirectory + "access.sh\" \"%1\"";
    public Conn()
    {

    }
    public void ConnOpen()
    {
        Configuration config = WebConfigurationManager.OpenWebConfiguration(HttpContext.Current.Request.ApplicationPath);
        AppSettingsSection app = config.AppSettings;
        // MapPath turns the app-relative folder plus file name into a physical path for the Jet
        // provider.
        string conndata = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + HttpContext.Current.Server.MapPath(DbPath.getdbPath() + app.Settings["Conn"].Value) + ";";
        // A new connection object is created on every call, replacing whatever conn held before.
        conn = new OleDbConnection(conndata);
        if (conn.State != ConnectionState.Open || conn.State != ConnectionState.Broken)
            conn.Open();
        else
        {
            conn.Close();
            conn.Dispose();
        }
    }
    public void ConnClose()
    {
        conn.Close();
        conn.Dispose();
    }
    public void Cmd(string strcmd)
    {
        ConnOpen();
        try
        {
            comm = new OleDbCommand(strcmd, conn);
            comm.ExecuteNonQuery();
            ConnClose();
        }
        catch
        {
            ConnClose();
            throw;
        }
    }
    public string Cmdid(string strcmd)
    {
        ConnOpen();
        try
        {
            comm = new OleDbCommand(strcmd, conn);
            // @@identity is scoped to the connection, so it must run on this same open connection
            // after the insert and before ConnClose.
            comm1 = new OleDbCommand("select @@identity", conn);
            comm.ExecuteNonQuery();
            string other_id = comm1.ExecuteScalar().ToString();
            ConnClose();
            return other_id;
        }
        catch
        {
            ConnClose();
            throw;
        }
    }
    public string key()
    {
        string aa = "";
        ConnOpen();
        OleDbCommand ssql = new OleDbCommand("select * from key", conn);
        OleDbDataAdapter ad = new OleDbDataAdapter();
        ad.SelectCommand = ssql;
        DataSet Ds = new DataSet();
        ad.Fill(Ds, "key");
        // Every row overwrites aa, so the result is the last row's keywords, or "" when the table
        // is empty.
        if (Ds.Tables["key"].Rows.Count != 0)
        {
            for (int i = 0; i < Ds.Tables["key"].Rows.Count; i++)
            {
                aa = Ds.Tables["key"].Rows[i]["keywords"].ToString();
            }
        }
        ConnClose();
        return aa;
    }
    public int Count(string strcmd)
    {
        ConnOpen();
        try
        {
            comm = new OleDbCommand(strcmd, conn);
            // If the query yields no row, ExecuteScalar returns null and Convert.ToInt32 gives 0.
            int i = Convert.ToInt32(comm.ExecuteScalar());
            ConnClose();
            return i;
        }
        catch
        {
            ConnClose();
            throw;
        }
    }
    public OleDbDataReader Xiandatadr(string strcmd)
    {
        ConnOpen();
        try
        {
            comm = new OleDbCommand(strcmd, conn);
            // The reader and its connection stay open after this returns. The caller must close dr
            // and call ConnClose, as yanemail does. Any other call on this instance first replaces
            // conn.
            dr = comm.ExecuteReader();
            return dr;
        }
        catch
        {
            ConnClose();
            throw;
        }
    }
    public DataSet Xiandatads(string strcmd)
    {
        ConnOpen();
        try
        {
            comm = new OleDbCommand(strcmd, conn);
            da = new OleDbDataAdapter();
            da.SelectCommand = comm;
            ds = new DataSet();
            da.Fill(ds);
            ConnClose();
            return ds;
        }
        catch
        {
            ConnClose();
            throw;
        }
    }
    public Boolean yanemail(string strOleDb)
    {
        Xiandatadr(strOleDb);
        try
        {
            // True when the query returns at least one row; the finally block closes the reader
            // and connection on both paths.
            if (dr.Read())
                return true;
            else
                return false;
        }
        finally
        {
            dr.Close();
            ConnClose();
        }
    }
    public int yanreg(string strcmd)
    {
        // Same steps as Count: the first column of the first row, converted to int.
        ConnOpen();
        try
        {
            comm = new OleDbCommand(strcmd, conn);
            int i = Convert.ToInt32(comm.ExecuteScalar());
            ConnClose();
            return i;
        }
        catch
        {
            ConnClose();
            throw;
        }
    }
    public int yan(string strcmd)
    {
        // Same steps as Count and yanreg.
        ConnOpen();
        try
        {
            comm = new OleDbCommand(strcmd, conn);
            int i = Convert.ToInt32(comm.ExecuteScalar());
            ConnClose();
            return i;
        }
        catch
        {
            ConnClose();
            throw;
        }
    }
    //后台登录：只认本会话登录时记下的用户（login.aspx 写入 Session["admin"]）
    public int Countadmin(string adminuser)
    {
        // Returns 0 without touching the database when the name differs from the session value. If
        // both are null, the check passes and the query runs with an empty name.
        if (adminuser != (string)HttpContext.Current.Session["admin"])
            return 0;
        ConnOpen();
        // OleDb binds "?" placeholders by position, so the parameter name below is ignored and
        // only the order counts.
        comm = new OleDbCommand("select  Count(*) From admin where Adminuser=?", conn);
        comm.Parameters.AddWithValue("@Adminuser", adminuser ?? "");
        int i = Convert.ToInt32(comm.ExecuteScalar());
        ConnClose();
        return i;
    }
    public void yan1(Label label1)
    {
        Random r = new Random();
        // Next(1, 50) yields 1 to 49, so the stored answer ranges from 2 to 98.
        int num1 = r.Next(1, 50);
        int num2 = r.Next(1, 50);
        int num = num1 + num2;

        //答案只留在服务器端的会话里，login.aspx 从 Session["yan"] 读取
        HttpContext.Current.Session["yan"] = Convert.ToString(num);
        label1.Text = (num1) + " + " + (num2) + " = ";
    }
    //后台分页
    public void Adminlist(Repeater Repeater1, Label fenye, string sql, string url, int page)
    {
        PagedDataSource ps = new PagedDataSource();
        ds = Xiandatads(sql);
        ps.DataSource = ds.Tables[0].DefaultView;
        ps.AllowPaging = true;//是否允许分页
        ps.PageSize = 8;//一页的内容
        // PagedDataSource pages are zero-based while page is one-based.
        ps.CurrentPageIndex = page - 1;
        int ss = ps.DataSourceCount;//记录
        int size = ps.PageSize;//一页条数
        // Rounds up. For example, 25 rows at 8 per page gives 25 / 8 = 3 with remainder 1, so 4
        // pages.
        int pages = ss % size == 0 ? ss / size : ss / size + 1;//页码
        if (ss % size == 0)
        {
            pages = ss / size;
        }
        else
        {
            pages = ss / size + 1;
        }
        // The label is appended to, so any text it already holds stays in front.
        fenye.Text += "共" + ss + "条";
        // Shows up to four pages on each side. For page 7 of 20 that is pages 3 to 11, and for
        // page 2 it is pages 1 to 6.
        int pageStart = ((page - 4) < 1) ? 1 : (page - 4);
        int pageEnd = ((page + 4) > pages) ? pages : (page + 4);
        if (pageStart > 1)
        {
            // Uses "&" when url already has a query string, otherwise "?".
            fenye.Text = fenye.Text + "<a href=" + url + (url.Contains("?") ? "&" : "?") + "page=1>1</a><span> …</span>";
        }
        int i = pageStart;
        // i lives outside the loop, so afterwards it equals pageEnd + 1. The trailing link targets
        // that page while its text shows the last page number.
        for (; i < (pageEnd + 1); i++)
        {
            if (page == i)
            {
                fenye.Text += "<span class=\"Currentpage\">" + i + "</span>";
            }
            else
            {
                fenye.Text += "<a href=" + url + (url.Contains("?") ? "&" : "?") + "page=" + (i) + ">" + (i) + "</a>";
            }
        }
        if (pages > pageEnd)
        {
            fenye.Text += "<a href=" + url + (url.Contains("?") ? "&" : "?") + "page=" + (i) + ">..." + pages + "</a>";
        }
        // Binding the PagedDataSource makes the Repeater render only the current page's rows.
        Repeater1.DataSource = ps;
        Repeater1.DataBind();

    }
    //前台分页
    public void List(Repeater Repeater1, Label fenye, string sql, string url, int classid, int page)
    {
        PagedDataSource ps = new PagedDataSource();
        ds = Xiandatads(sql);
        ps.DataSource = ds.Tables[0].DefaultView;
        ps.AllowPaging = true;//是否允许分页
        ps.PageSize = 12;//一页的内容
        // The page argument is replaced by the query string value, or 1 when it is absent. A
        // non-numeric value makes Convert.ToInt32 throw.
        if (HttpContext.Current.Request.QueryString["page"] != null)
        {
            page = Convert.ToInt32(HttpContext.Current.Request.QueryString["page"]);
        }
        else
        {
            page = 1;
        }
        ps.CurrentPageIndex = page - 1;
        int ss = ps.DataSourceCount;//记录
        int size = ps.PageSize;//一页条数
        int pages = ss % size == 0 ? ss / size : ss / size + 1;//页码
        if (ss % size == 0)
        {
            pages = ss / size;
        }
        else
        {
            pages = ss / size + 1;
        }
        fenye.Text += "共" + ss + "条&nbsp;";
        int pageStart = ((page - 4) < 1) ? 1 : (page - 4);
        int pageEnd = ((page + 4) > pages) ? pages : (page + 4);
        if (pageStart > 1)
        {
            // When url has no query string, classid is added so the first-page link keeps the
            // category.
            fenye.Text = fenye.Text + "<a href=" + url + (url.Contains("?") ? "" : "?classid=" + classid) + ">首页</a>";
        }
        for (int i = pageStart; i < (pageEnd + 1); i++)
        {
            if (page == i)
            {
                fenye.Text += "<span class=\"Currentpage\">" + i + "</span>";
            }
            else
            {
                fenye.Text += "<a href=" + url + (url.Contains("?") ? "&" : "?classid=" + classid + "&") + "page=" + (i) + ">" + (i) + "</a>";
            }
        }
        if (pages > pageEnd)
        {
            // Jumps straight to the last page, with its number followed by an ellipsis.
            fenye.Text += "<a href=" + url + (url.Contains("?") ? "&" : "?classid=" + classid + "&") + "page=" + (pages) + ">" + pages + "...</a>";
        }
        Repeater1.DataSource = ps;
        Repeater1.DataBind();
    }
    public void Search(Repeater Repeater1, Label fenye, string sql, string url, string keywords, int page)
    {
        PagedDataSource ps = new PagedDataSource();
        ds = Xiandatads(sql);
        ps.DataSource = ds.Tables[0].DefaultView;
        ps.AllowPaging = true;//是否允许分页
        ps.PageSize = 12;//一页的内容
        if (HttpContext.Current.Request.QueryString["page"] != null)
        {
            page = Convert.ToInt32(HttpContext.Current.Request.QueryString["page"]);
        }
        else
        {
            page = 1;
        }
        ps.CurrentPageIndex = page - 1;
        int ss = ps.DataSourceCount;//记录
        int size = ps.PageSize;//一页条数
        int pages = ss % size == 0 ? ss / size : ss / size + 1;//页码
        if (ss % size == 0)
        {
            pages = ss / size;
        }
        else
        {
            pages = ss / size + 1;
        }
        fenye.Text += "共" + ss + "条&nbsp;";
        int pageStart = ((page - 4) < 1) ? 1 : (page - 4);
        int pageEnd = ((page + 4) > pages) ? pages : (page + 4);
        if (pageStart > 1)
        {
            // Keywords are URL-encoded. "?keyword=" is always appended, so url is expected to
            // carry no query string of its own.
            fenye.Text = fenye.Text + "<a href=" + url + "?keyword=" + HttpUtility.UrlEncode(keywords) + ">首页</a>";
        }
        for (int i = pageStart; i < (pageEnd + 1); i++)
        {
            if (page == i)
            {
                fenye.Text += "<span class=\"Currentpage\">" + i + "</span>";
            }
            else
            {
                fenye.Text += "<a href=" + url + "?keyword=" + HttpUtility.UrlEncode(keywords) + "&page=" + (i) + ">" + (i) + "</a>";
            }
        }
        if (pages > pageEnd)
        {
            fenye.Text += "<a href=" + url + "?keyword=" + HttpUtility.UrlEncode(keywords) + "&page=" + (pages) + ">" + pages + "...</a>";
        }
        // As in List, the Repeater shows only the twelve rows of the requested page.
        Repeater1.DataSource = ps;
        Repeater1.DataBind();
    }
}
