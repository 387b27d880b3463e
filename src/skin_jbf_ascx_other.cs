using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public class skin_jbf_ascx_other : System.Web.UI.UserControl
{
    protected System.Web.UI.WebControls.Label listtree;
    Conn myconn = new Conn();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            myconn.ConnOpen();
            try
            {
                OleDbCommand cmdsorting = new OleDbCommand("select * from channel_sorting where channel='other' order by sortrank asc", myconn.conn);
                OleDbDataAdapter dasorting = new OleDbDataAdapter();
                dasorting.SelectCommand = cmdsorting;
                DataSet dssorting = new DataSet();
                dasorting.Fill(dssorting, "table");
                // The title and the ul wrapper are written before the row check, so an empty
                // result still produces the header and an empty list.
                listtree.Text += "<div class=\"cp_left_title\"><div class=\"images\"><img src=\"/images/menu/image_other.png\" alt=\"\" /></div>";
                listtree.Text += "</div><ul class=\"tree-menu\">";
                if (dssorting.Tables["table"].Rows.Count != 0)
                {
                    for (int i = 0; i < dssorting.Tables["table"].Rows.Count; i++)
                    {
                        listtree.Text = listtree.Text + "<li><a href=\"http://" + Request.Url.Host + "/other/" + dssorting.Tables["table"].Rows[i]["id"].ToString() + "/\">" + dssorting.Tables["table"].Rows[i]["chinaname"].ToString() + "</a></li>";
                    }
                }
                listtree.Text += "</ul>";
            }
            finally
            {
                myconn.ConnClose();
            }
        }
    }
}
