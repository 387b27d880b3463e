/*
 * Renders a side menu for the section named by the class query-string value. The values product,
 * info and guestbook each select a heading text and a level prefix (Lv0, Lv1, Lv2), while any
 * other value leaves both empty. The first ReadMe query takes the rows whose Class_Name equals the
 * class value and lists them as links under the heading. Then each entry of a two-item level list,
 * such as Lv0 and Lv01 for product, is queried the same way and written as a further block. All
 * output is appended to listtree.Text between one ConnOpen and ConnClose.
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

public partial class skin_black_ascx_tree : System.Web.UI.UserControl
{
    Conn Conn = new Conn();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // The encoded value drives both the comparisons below and the query parameter; if the
            // class key is absent, the indexer returns null and ToString throws.
            string Request_class = Clean.Encode(Request.QueryString["class"].ToString());
            string shendu;
            string LevelStr;

            // These are exact, case-sensitive string comparisons against the encoded value.
            if (Request_class == "product")
            {
                shendu = "添加商品";
                LevelStr = "Lv0";
            }
            else if (Request_class == "info")
            {
                shendu = "企业介绍";
                LevelStr = "Lv1";
            }
            else if (Request_class == "guestbook")
            {
                shendu = "在线留言";
                LevelStr = "Lv2";
            }
            else
            {
                // An unknown class still runs the query and still writes a heading, which then
                // holds only the fixed suffix.
                shendu = "";
                LevelStr = "";
            }

            Conn.ConnOpen();
            OleDbCommand cmd = new OleDbCommand("select ClassZ_Name,ClassZ_Url,ClassZ_Tips,class from ReadMe where Class_Name =?", Conn.conn);
            // OleDb binds ? placeholders by position, so the @Class_Name name only labels the
            // parameter.
            cmd.Parameters.AddWithValue("@Class_Name", Request_class);
            OleDbDataAdapter ref_da = new OleDbDataAdapter();
            ref_da.SelectCommand = cmd;
            DataSet ds = new DataSet();
            ref_da.Fill(ds, "ReadMe");
            // The heading text is shendu followed by a fixed suffix.
            listtree.Text = listtree.Text + "<div class=arial>" + shendu + "管理</div>";
            listtree.Text += "<span id='Mlist_Lv0'  style='display:'']>";
            if (ds.Tables["ReadMe"].Rows.Count != 0)
            {
                for (int i = 0; i < ds.Tables["ReadMe"].Rows.Count; i++)
                {
                    // The link path is prefix/class/ClassZ_Url, e.g. with LevelStr Lv0, class 3
                    // and ClassZ_Url list it is index.aspx?Lv0/3/list.
                    listtree.Text = listtree.Text + "<p><a href=\"http://" + Request.Url.Host + "/skin/black/index.aspx?" + LevelStr + "/" + ds.Tables["ReadMe"].Rows[i]["class"].ToString() + "/" + ds.Tables["ReadMe"].Rows[i]["ClassZ_Url"].ToString() + "\">" + ds.Tables["ReadMe"].Rows[i]["ClassZ_Name"].ToString() + "</a></p>";
                }
            }
            listtree.Text += "</span>";
            // This stays empty for an unknown class; splitting an empty string yields one empty
            // element, so the loop still runs once and queries Class_Name = ''.
            string LevelElement = "";
            if (Request_class == "product")
            {
                LevelElement = "Lv0|Lv01";
            }
            else if (Request_class == "info")
            {
                LevelElement = "Lv1|Lv11";
            }
            else if (Request_class == "guestbook")
            {
                LevelElement = "Lv2|Lv21";
            }
            // Each level entry is queried as the Class_Name of its rows and rendered as its own list
            // under the class's heading and level prefix, in the order listed.
            string[] LevelArray = LevelElement.Split('|');
            for (int LevelNum = 0; LevelNum < LevelArray.Length; LevelNum++)
            {
                string LevelShendu = "";
                string LevelHref = "";
                // These values are recomputed on every pass and equal shendu and LevelStr, so
                // every level block links with the base prefix, e.g. Lv0 even for the Lv01 rows.
                if (Request_class == "product")
                {
                    LevelShendu = "添加商品";
                    LevelHref = "Lv0";
                }
                else if (Request_class == "info")
                {
                    LevelShendu = "企业介绍";
                    LevelHref = "Lv1";
                }
                else if (Request_class == "guestbook")
                {
                    LevelShendu = "在线留言";
                    LevelHref = "Lv2";
                }
                OleDbCommand cmd_app = new OleDbCommand("select ClassZ_Name,ClassZ_Url,ClassZ_Tips,class from ReadMe where Class_Name =?", Conn.conn);
                cmd_app.Parameters.AddWithValue("@Class_Name", LevelArray[LevelNum]);
                OleDbDataAdapter da_app = new OleDbDataAdapter();
                da_app.SelectCommand = cmd_app;
                DataSet ds_app = new DataSet();
                da_app.Fill(ds_app, "ReadMe");
                // Level headings carry only the section text, without the suffix used for the
                // first heading.
                listtree.Text = listtree.Text + "<div class=arial>" + LevelShendu + "</div>";
                listtree.Text += "<span id='Mlist_Lv0'  style='display:'']>";
              if (ds_app.Tables["ReadMe"].Rows.Count != 0)
              {
                  for (int i = 0; i < ds_app.Tables["ReadMe"].Rows.Count; i++)
                  {
                      listtree.Text = listtree.Text + "<p><a href=\"http://" + Request.Url.Host + "/skin/black/index.aspx?" + LevelHref + "/" + ds_app.Tables["ReadMe"].Rows[i]["class"].ToString() + "/" + ds_app.Tables["ReadMe"].Rows[i]["ClassZ_Url"].ToString() + "\">" + ds_app.Tables["ReadMe"].Rows[i]["ClassZ_Name"].ToString() + "</a></p>";
                  }
              }
                listtree.Text += "</span>";
            }            
            // The connection is closed only after every level block has been queried.
            Conn.ConnClose();
        }
    }
}
