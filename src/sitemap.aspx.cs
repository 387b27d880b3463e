/*
 * Writes an XML sitemap straight to the response. It lists a fixed root entry, then one entry for
 * each class row, then the newest products. Class entries get priority 0.8 and product entries get
 * 0.3.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class web_sitemap : System.Web.UI.Page
{
    Conn conn = new Conn();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            Response.Write("<urlset xmlns=\"http://www.sitemaps.org/schemas/sitemap/0.9\">");
            Response.Write("<url><loc>http://www.site.example/</loc><changefreq>daily</changefreq><priority>1</priority></url>");
            // Both DataSets are filled and the connection is closed before any url entry is
            // written, so the loops below read only in-memory tables.
            conn.ConnOpen();
            OleDbCommand cmdc = new OleDbCommand("select * from class order by id desc", conn.conn);
            OleDbDataAdapter ddc = new OleDbDataAdapter();
            ddc.SelectCommand = cmdc;
            DataSet dsc = new DataSet();
            ddc.Fill(dsc, "classname");
            // Only the 500 highest product ids are listed.
            OleDbCommand cmdcc = new OleDbCommand("select top 500 * from products order by id desc", conn.conn);
            OleDbDataAdapter ddcc = new OleDbDataAdapter();
            ddcc.SelectCommand = cmdcc;
            DataSet dscc = new DataSet();
            ddcc.Fill(dscc, "ds");
            conn.conn.Close();


            foreach (DataRow r in dsc.Tables[0].Rows)
            {
                string url;
                if (r["classname"].ToString() == "论坛")
                {
                    url = "tag";
                }
                else if (r["classname"].ToString() == "下载")
                {
                    url = "download";
                }
                else
                {
                    url = "machines";
                }
                Response.Write("<url>");
                // Only the class name is HTML-encoded; the host and the id are written as they
                // are.
                Response.Write("<loc>http://" + System.Web.HttpContext.Current.Request.Url.Host + "/" + url + "/" + HttpUtility.HtmlEncode(r["classname"].ToString()) + "/" + r["id"].ToString() + ".html</loc>");
                // Every entry gets the server's current date as lastmod, not a stored change date.
                Response.Write("<lastmod>" + DateTime.Now.ToString("yyyy-MM-dd") + "</lastmod>");
                Response.Write("<changefreq>daily</changefreq>");
                Response.Write("<priority>0.8</priority>");
                Response.Write("</url>");
            }

            foreach (DataRow r in dscc.Tables[0].Rows)
            {
                Response.Write("<url>");
                Response.Write("<loc>http://" + System.Web.HttpContext.Current.Request.Url.Host + "/" + r["classid"].ToString() + "/" + r["id"].ToString() + ".html</loc>");
                Response.Write("<lastmod>" + DateTime.Now.ToString("yyyy-MM-dd") + "</lastmod>");
                Response.Write("<changefreq>daily</changefreq>");
                Response.Write("<priority>0.3</priority>");
                Response.Write("</url>");
            }
            Response.Write("</urlset>");
        }
    }
}
