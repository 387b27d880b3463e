/*
 * Builds several HTML lists for this skin section on the first request only: the seven newest and
 * seven most-hit displayed products, the twenty newest displayed news items, twenty bbs_Love
 * names, and a row of links. Each list comes from one select on the shared Conn connection. The
 * result is filled into its own DataSet under the table name ReadMe and concatenated as raw markup
 * onto a control's Text (listinfo, listnews, listbbs, link). The connection is opened before the
 * first query and closed after the last one, so every query has to sit between those two calls.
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

public partial class skin_black_ascx_default : System.Web.UI.UserControl
{
    /// <summary>
    /// One connection wrapper per control instance; Page_Load opens it before the queries and
    /// closes it after them.
    /// </summary>
    Conn Conn = new Conn();
    protected void Page_Load(object sender, EventArgs e)
    {
        // All work runs only when the page is not a postback, so a postback issues no queries and
        // appends nothing.
        if (!Page.IsPostBack)
        {
            Conn.ConnOpen();
            // Keeps only rows whose Info_Display is greater than zero and takes the seven with the
            // latest Info_Time.
            OleDbCommand cmd = new OleDbCommand("select top 7 Info_Class,Info_Id,Info_Title,Info_Tips from Product where Info_Display>0 order by Info_Time desc", Conn.conn);
            OleDbDataAdapter ref_da = new OleDbDataAdapter();
            ref_da.SelectCommand = cmd;
            DataSet ds = new DataSet();
            ref_da.Fill(ds, "ReadMe");
            // An empty result writes no table at all, so listinfo gets no empty table markup.
            if (ds.Tables["ReadMe"].Rows.Count != 0)
            {
                listinfo.Text += "<table width=\"500\" border=\"0\" align=\"left\" cellpadding=\"4\" cellspacing=\"3\" >";
                for (int i = 0; i < ds.Tables["ReadMe"].Rows.Count; i++)
                {
                    listinfo.Text += "<tr>";
                    // The href uses the host of the current request, and Info_Id becomes the last
                    // segment, e.g. Info_Id 42 gives index.aspx?product/read/42; only the title is
                    // HTML-encoded.
                    listinfo.Text += "<td height=\"22\"><a href=\"http://" + System.Web.HttpContext.Current.Request.Url.Host + "/skin/black/index.aspx?product/read/" + ds.Tables["ReadMe"].Rows[i]["Info_Id"].ToString() + "\" target=\"_blank\" title=\"" + ds.Tables["ReadMe"].Rows[i]["Info_Id"].ToString() + "\">" + HttpUtility.HtmlEncode(ds.Tables["ReadMe"].Rows[i]["Info_Title"].ToString()) + "</a></td>";
                    listinfo.Text += "</tr>";
                }
                listinfo.Text += "</table>";
            }

            // Uses the same filter but orders by Info_HitsExam; its table is appended after the
            // first one in the same listinfo, so that control can hold two tables in a row.
            OleDbCommand cmd2 = new OleDbCommand("select top 7 Info_Class,Info_Id,Info_Title,Info_Tips from Product where Info_Display>0 order by Info_HitsExam desc", Conn.conn);
            OleDbDataAdapter ref_da2 = new OleDbDataAdapter();
            ref_da2.SelectCommand = cmd2;
            DataSet ds2 = new DataSet();
            ref_da2.Fill(ds2, "ReadMe");
            if (ds2.Tables["ReadMe"].Rows.Count != 0)
            {
                listinfo.Text += "<table width=\"500\" border=\"0\" align=\"left\" cellpadding=\"4\" cellspacing=\"3\" >";
                for (int j = 0; j < ds2.Tables["ReadMe"].Rows.Count; j++)
                {
                    listinfo.Text += "<tr>";
                    listinfo.Text += "<td height=\"22\"><a href=\"http://" + System.Web.HttpContext.Current.Request.Url.Host + "/skin/black/index.aspx?product/read/" + ds2.Tables["ReadMe"].Rows[j]["Info_Id"].ToString() + "\" target=\"_blank\" title=\"" + ds2.Tables["ReadMe"].Rows[j]["Info_Id"].ToString() + "\">" + HttpUtility.HtmlEncode(ds2.Tables["ReadMe"].Rows[j]["Info_Title"].ToString()) + "</a></td>";
                    listinfo.Text += "</tr>";
                }
                listinfo.Text += "</table>";
            }

            // News takes twenty rows instead of seven and also reads Info_Uptime for the date
            // column.
            OleDbCommand cmd3 = new OleDbCommand("select top 20 Info_Class,Info_Id,Info_Title,Info_Tips,Info_Uptime from News where Info_Display>0  order by Info_Time desc", Conn.conn);
            OleDbDataAdapter ref_da3 = new OleDbDataAdapter();
            ref_da3.SelectCommand = cmd3;
            DataSet ds3 = new DataSet();
            ref_da3.Fill(ds3, "ReadMe");
            if (ds3.Tables["ReadMe"].Rows.Count != 0)
            {
                listnews.Text += "<table width=\"500\" border=\"0\" align=\"left\" cellpadding=\"2\" cellspacing=\"2\" >";
                for (int m = 0; m < ds3.Tables["ReadMe"].Rows.Count; m++)
                {
                    listnews.Text += "<tr>";
                    // Info_Uptime goes out through ToString as stored, so its text depends on the
                    // column type and the server culture.
                    listnews.Text += "<td width=\"130\"><font color=\"#666666\">[" + ds3.Tables["ReadMe"].Rows[m]["Info_Uptime"].ToString() + "]</font></td>";
                    listnews.Text += "<td width=\"370\"><a href=\"http://" + System.Web.HttpContext.Current.Request.Url.Host + "/skin/black/index.aspx?news/read/" + ds3.Tables["ReadMe"].Rows[m]["Info_Id"].ToString() + "\" target=\"_blank\">" + HttpUtility.HtmlEncode(ds3.Tables["ReadMe"].Rows[m]["Info_Title"].ToString()) + "</a></td>";
                    listnews.Text += "</tr>";
                }
                listnews.Text += "</table>";
            }

            // Shows the twenty displayed entries with the latest bbs_Cday first.
            OleDbCommand cmd4 = new OleDbCommand("select top 20 bbs_Id,bbs_Cname,bbs_Cday from bbs_Love where bbs_Display>0 order by bbs_Cday desc", Conn.conn);
            OleDbDataAdapter ref_da4 = new OleDbDataAdapter();
            ref_da4.SelectCommand = cmd4;
            DataSet ds4 = new DataSet();
            ref_da4.Fill(ds4, "ReadMe");
            if (ds4.Tables["ReadMe"].Rows.Count != 0)
            {
                listbbs.Text += "<table width=\"500\" border=\"0\" align=\"left\" cellpadding=\"2\" cellspacing=\"2\" >";
                for (int n = 0; n < ds4.Tables["ReadMe"].Rows.Count; n++)
                {
                    // Each row is only the HTML-encoded bbs_Cname, with no link.
                    listbbs.Text = listbbs.Text + "<tr><td>" + HttpUtility.HtmlEncode(ds4.Tables["ReadMe"].Rows[n]["bbs_Cname"].ToString()) + "</td></tr>";
                }
                listbbs.Text += "</table>";
            }

            // When Clean.Power() returns false, a fixed notice link is written into link.Text
            // ahead of the database links.
            if (!Clean.Power())
            {
                link.Text += "<a title=\"点击试用系统，有系统系统演示账号。\" href=\"http://demo.example/\" target=\"_blank\">上科智软内部专用演示服务器，严禁非法操作。</a>";
            }
            // Has no row limit: every link with Link_Display above zero is listed, newest
            // Link_Time first.
            OleDbCommand cmd5 = new OleDbCommand("select Link_Id,Link_Name,Link_Url,Link_Display from Link where Link_Display>0 order by Link_Time desc", Conn.conn);
            OleDbDataAdapter ref_da5 = new OleDbDataAdapter();
            ref_da5.SelectCommand = cmd5;
            DataSet ds5 = new DataSet();
            ref_da5.Fill(ds5, "ReadMe");
            if (ds5.Tables["ReadMe"].Rows.Count != 0)
            {
                for (int n = 0; n < ds5.Tables["ReadMe"].Rows.Count; n++)
                {
                    link.Text = link.Text + "[<a href=\"http://" + ds5.Tables["ReadMe"].Rows[n]["Link_Url"].ToString() + "\" target=\"_blank\">" + ds5.Tables["ReadMe"].Rows[n]["Link_Name"].ToString() + "</a>] ";
                }
            }
            // Reached only after the fifth Fill has completed.
            Conn.ConnClose();
        }
    }
}
