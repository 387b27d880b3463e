/*
 * Builds, on a page's first load, a script fragment in the listtree label that adds link entries
 * from the web_class table to a client-side tree object. Two queries run on one open connection.
 * Each is followed by a pair of header tree.add calls, one tree.add per returned row and a soso
 * call on the element with id tree. Host and row values go through JavaScriptStringEncode before
 * being placed inside single-quoted script strings.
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

public class skin_default_ascx_other : System.Web.UI.UserControl
{
    protected Label listtree;
    Conn conn = new Conn();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Nothing is queried or appended on postbacks.
        if (!this.Page.IsPostBack)
        {
            conn.ConnOpen();
            // Keeps rows with isshow 1 and xtype equal to the literal '@'; ascending xuhao sets
            // the order of the entries.
            OleDbCommand oCmd = new OleDbCommand("select * from web_class where isshow=1 and xtype='@' ORDER BY xuhao ASC", conn.conn);
            OleDbDataAdapter oda = new OleDbDataAdapter();
            oda.SelectCommand = oCmd;
            DataSet ds = new DataSet();
            oda.Fill(ds, "web_class");	//指派并存储区域的名称

            listtree.Text += "tree.add(0, -1,'','');";
            listtree.Text += "tree.add(99999,0,'','');";
            if (ds.Tables["web_class"].Rows.Count != 0)
            {
                for (int i = 0; i < ds.Tables["web_class"].Rows.Count; i++)
                {
                    listtree.Text = listtree.Text + "tree.add(0,0, '','http://" + HttpUtility.JavaScriptStringEncode(Request.Url.Host) + "/"
                        + HttpUtility.JavaScriptStringEncode(ds.Tables["web_class"].Rows[i]["url"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(ds.Tables["web_class"].Rows[i]["cname"].ToString()) + "','_self');";
                }
            }
            listtree.Text += "soso(document.getElementById('tree'));";

            // This second query keeps rows whose bclassname and sclassname are both empty, and
            // their links use real_url instead of url.
            OleDbCommand oCmd1 = new OleDbCommand("select * from web_class where isshow=1 and bclassname='' and sclassname='' ORDER BY xuhao ASC", conn.conn);
            OleDbDataAdapter oda1 = new OleDbDataAdapter();
            oda1.SelectCommand = oCmd1;
            DataSet ds1 = new DataSet();
            oda1.Fill(ds1, "web_class");	//指派并存储区域的名称

            listtree.Text += "tree.add(88888,0,'','');";
            listtree.Text += "tree.add(99999,0,'','');";
            if (ds1.Tables["web_class"].Rows.Count != 0)
            {
                for (int i = 0; i < ds1.Tables["web_class"].Rows.Count; i++)
                {
                    listtree.Text = listtree.Text + "tree.add(0,0, '','http://" + HttpUtility.JavaScriptStringEncode(Request.Url.Host) + "/"
                        + HttpUtility.JavaScriptStringEncode(ds1.Tables["web_class"].Rows[i]["real_url"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(ds1.Tables["web_class"].Rows[i]["cname"].ToString()) + "','_self');";
                }
            }
            listtree.Text += "soso(document.getElementById('tree'));";
            conn.ConnClose();
        }
    }
}
