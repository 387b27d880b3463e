/*
 * Builds a two-section side list into the listtree label on first load: older news rows first,
 * then all production rows. Each section reads through its own data adapter over the shared conn
 * connection. That connection is opened once before both queries and closed in finally, so a
 * failure in either Fill still closes it. Each section is a dl whose heading links to a fixed page
 * and whose dd holds one link per row.
 */
using System;

public partial class skin_black_ascx_other : System.Web.UI.UserControl
{
    Conn conn = new Conn();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            conn.ConnOpen();
            try
            {
                // datediff counts months from a row's date to getdate(). A row dated in January
                // reaches 5 in June and is included from then on.
                System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(Welcome.selectfrom + "news where datediff(month,date,getdate())>=5", conn.conn);
                System.Data.OleDb.OleDbDataAdapter da = new System.Data.OleDb.OleDbDataAdapter();
                da.SelectCommand = cmd;
                System.Data.DataSet ds = new System.Data.DataSet();
                da.Fill(ds, "news");
                listtree.Text += "<dl><dt><a href='/plus/jiaocheng.aspx'>" + Welcome.oldnews + " <span style='color:red'>◥</span></a></dt>";
                listtree.Text += "<dd>";
                if(ds.Tables["news"].Rows.Count!=0)
                    for(int i=0;i<ds.Tables["news"].Rows.Count;i++)
                         listtree.Text+="<a href='http://"+ Request.Url.Host +"/show.aspx?id="+ ds.Tables["news"].Rows[i]["tid"].ToString() +"'>"+ System.Web.HttpUtility.HtmlEncode(ds.Tables["news"].Rows[i]["title"].ToString()) +"</a>";
                // With no matching rows the heading and an empty dd are still written. Two empty
                // dd elements close every section.
                listtree.Text += "</dd><dd></dd><dd></dd></dl>";
                System.Data.OleDb.OleDbCommand cmd2 = new System.Data.OleDb.OleDbCommand(Welcome.selectfrom + "production order by px desc,date desc", conn.conn);
                System.Data.OleDb.OleDbDataAdapter da2 = new System.Data.OleDb.OleDbDataAdapter();
                da2.SelectCommand = cmd2;
                System.Data.DataSet ds2 = new System.Data.DataSet();
                da2.Fill(ds2, "production");
                listtree.Text += "<dl><dt><a href='/plus/tech.aspx'>" + Welcome.newproducts + "  <span style='color:red'>◥</span></a></dt>";
                listtree.Text += "<dd>";
                if (ds2.Tables["production"].Rows.Count != 0)
                    for (int i = 0; i < ds2.Tables["production"].Rows.Count; i++)
                        listtree.Text += "<a href='http://" + Request.Url.Host + "/product.aspx?id=" + ds2.Tables["production"].Rows[i]["tid"].ToString() + "'>" + System.Web.HttpUtility.HtmlEncode(ds2.Tables["production"].Rows[i]["title"].ToString()) + "</a>";
                listtree.Text += "</dd><dd></dd><dd></dd></dl>";
            }
            finally
            {
                conn.ConnClose();
            }
        }

    }
}
