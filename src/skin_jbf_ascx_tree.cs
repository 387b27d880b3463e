/*
 * Builds a category menu in listtree on the first load of the page, for the channel value taken
 * from the query string. The values "1", "2" and "3" choose the menu image and the path segment
 * for about, product and brand. channel_sorting is then read for rows with that channel, in
 * sortrank order, and each row becomes one link.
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

public class skin_jbf_ascx_tree : System.Web.UI.UserControl
{
    protected System.Web.UI.WebControls.Label listtree;
    Conn myconn = new Conn();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // A missing "channel" query value reads as empty, like any unknown value below.
            string channel = Clean.Encode(Request.QueryString["channel"] ?? "");
            string image = "";
            string tpath = "";
            // The three checks are mutually exclusive, so at most one of them sets image and
            // tpath. Any other value leaves both empty.
            if (channel == "1")
            {
                image = "image_about";
                tpath = "about";
            }
            if (channel == "2")
            {
                image = "image_product";
                tpath = "product";
            }
            if (channel == "3")
            {
                image = "image_brand";
                tpath = "brand";
            }
            myconn.ConnOpen();
            try
            {
                // The value is bound to the ? placeholder. OleDb matches parameters by position,
                // so the "@channel" name is not what links the value to the placeholder.
                OleDbCommand cmdsorting = new OleDbCommand("select * from channel_sorting where channel=? order by sortrank asc", myconn.conn);
                cmdsorting.Parameters.AddWithValue("@channel", channel);
                OleDbDataAdapter dasorting = new OleDbDataAdapter();
                dasorting.SelectCommand = cmdsorting;
                DataSet dssorting = new DataSet();
                dasorting.Fill(dssorting, "table");
                // For an unrecognised channel the image is empty, and the src becomes
                // /images/menu/.png.
                listtree.Text = listtree.Text + "<div class=\"cp_left_title\"><div class=\"images\"><img src=\"/images/menu/" + image + ".png\" alt=\"\" /></div>";
                listtree.Text += "</div><ul class=\"tree-menu\">";
                if (dssorting.Tables["table"].Rows.Count != 0)
                {
                    for (int i = 0; i < dssorting.Tables["table"].Rows.Count; i++)
                    {
                        listtree.Text = listtree.Text + "<li><a href=\"http://" + Request.Url.Host + "/" + tpath + "/" + dssorting.Tables["table"].Rows[i]["channel"].ToString() + "/" + dssorting.Tables["table"].Rows[i]["id"].ToString() + "/\">" + dssorting.Tables["table"].Rows[i]["chinaname"].ToString() + "</a></li>";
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
