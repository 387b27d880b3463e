/*
 * Builds, on a page's first load, a script fragment in the listtree label that fills a client-side
 * tree with category links for the section named by the classid query-string value. The values
 * news, show and down each fix a display label, a link folder and a pipe-separated list of further
 * bclassname values. One query lists the section's own categories, then one query per list entry
 * adds a related block. Each block is written as header tree.add calls, one tree.add per row and a
 * closing soso call. All queries share one connection opened before the first and closed after the
 * last.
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

public class skin_default_ascx_tree : System.Web.UI.UserControl
{
    protected Label listtree;
    Conn conn = new Conn();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            string classid = Clean.Encode(Request.QueryString["classid"].ToString());
            string bclassname = "";
            string sclassname = "";
            // Any classid other than news, show or down leaves bclassname, sclassname and
            // classlist empty, yet every query below still runs.
            if (classid == "news")   //新闻
            {
                bclassname = "news";
                sclassname = "news_sc";
            }
            else if (classid == "show")
            {
                bclassname = "show";
                sclassname = "show_sc";
            }
            else if (classid == "down")
            {
                bclassname = "down";
                sclassname = "down_sc";
            }
            //js tree
            conn.ConnOpen();
            // OleDb binds ? placeholders by position, so the parameter name plays no part in
            // matching; the bound value is classid itself, which equals bclassname for the three
            // known sections.
            OleDbCommand oCmd = new OleDbCommand("select * from web_class where isshow=1 and bclassname=? and sclassname='' ORDER BY xuhao ASC", conn.conn);
            oCmd.Parameters.AddWithValue("@bclassname", classid);
            OleDbDataAdapter oda = new OleDbDataAdapter();
            oda.SelectCommand = oCmd;
            DataSet ds = new DataSet();
            oda.Fill(ds, "web_class");	//指派并存储区域的名称
            // The root node carries the section label as its text and a link that does nothing
            // when clicked.
            listtree.Text = listtree.Text + "tree.add(0,-1,'" + bclassname + "', 'javascript:void(0)');";
            listtree.Text += "tree.add(99999,0,'','');";
            if (ds.Tables["web_class"].Rows.Count != 0)
            {
                for (int i = 0; i < ds.Tables["web_class"].Rows.Count; i++)
                {
                    listtree.Text = listtree.Text + "tree.add(0,0, '','http://" + HttpUtility.JavaScriptStringEncode(Request.Url.Host) + "/" + sclassname + "/"
                        + HttpUtility.JavaScriptStringEncode(ds.Tables["web_class"].Rows[i]["classid"].ToString()) + "/" + HttpUtility.JavaScriptStringEncode(ds.Tables["web_class"].Rows[i]["real_url"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(ds.Tables["web_class"].Rows[i]["cname"].ToString()) + "','_self');";
                }
            }
            listtree.Text += "soso(document.getElementById('tree'));";

            string classlist = "";
            if (classid == "news")   //新闻
            {
                // For news the loop below runs twice, querying bclassname 2 and then 5.
                classlist = "2|5";
            }
            else if (classid == "show")
            {
                classlist = "3|6";
            }
            else if (classid == "down")
            {
                classlist = "4|7";
            }
            // With an unknown classid, splitting the empty string yields one empty element, so the
            // loop still runs once and queries bclassname ''.
            string[] aArray = classlist.Split('|');
            for (int i = 0; i < aArray.Length; i++)
            {
                string bclassname2 = "";
                string sclassname2 = "";
                // Each related block takes the section's label and link folder; the list entry is
                // the bclassname its categories are stored under.
                if (classid == "news")   //新闻
                {
                    bclassname2 = "news";
                    sclassname2 = "news_sc";
                }
                else if (classid == "show")
                {
                    bclassname2 = "show";
                    sclassname2 = "show_sc";
                }
                else if (classid == "down")
                {
                    bclassname2 = "down";
                    sclassname2 = "down_sc";
                }
                OleDbCommand oCmd1 = new OleDbCommand("select * from web_class where isshow=1 and bclassname=? and sclassname='' ORDER BY xuhao ASC", conn.conn);
                // Binds the current list entry rather than classid, so each block lists a
                // different group's categories while its links keep this section's folder.
                oCmd1.Parameters.AddWithValue("@bclassname", aArray[i]);
                OleDbDataAdapter oda1 = new OleDbDataAdapter();
                oda1.SelectCommand = oCmd1;
                DataSet ds1 = new DataSet();
                oda1.Fill(ds1, "web_class");	//指派并存储区域的名称
                // Node 88888 heads each related block, with the section label.
                listtree.Text = listtree.Text + "tree.add(88888,0,'" + bclassname2 + "','');";
                listtree.Text += "tree.add(99999,0,'','');";
                if (ds1.Tables["web_class"].Rows.Count != 0)
                {
                    for (int j = 0; j < ds1.Tables["web_class"].Rows.Count; j++)
                    {
                        listtree.Text = listtree.Text + "tree.add(0,0, '','http://" + HttpUtility.JavaScriptStringEncode(Request.Url.Host) + "/" + sclassname2 + "/"
                            + HttpUtility.JavaScriptStringEncode(ds1.Tables["web_class"].Rows[j]["classid"].ToString()) + "/" + HttpUtility.JavaScriptStringEncode(ds1.Tables["web_class"].Rows[j]["real_url"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(ds1.Tables["web_class"].Rows[j]["cname"].ToString()) + "','_self');";
                    }
                }
                // Each block ends with its own soso call, so for news the fragment holds three of
                // them.
                listtree.Text += "soso(document.getElementById('tree'));";
            }
            // Closed only after the loop, since every block's query reuses the same connection.
            conn.ConnClose();
        }
    }
}
