using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using System.Data.OleDb;
public partial class skin_default_ascx_listinfo : System.Web.UI.UserControl
{
    Conn Conn = new Conn();
 

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        { 
        // A missing id throws on ToString, and a non-numeric id throws in ToInt32, so id must be
        // present.
        int classid = Convert.ToInt32(Clean.Encode(Request.QueryString["id"].ToString()));
        int PageNo = 1;
        if (System.Web.HttpContext.Current.Request.QueryString["page"] != null)
        {
            // A page value that is not an integer throws; zero or negative values are passed on
            // unchanged.
            PageNo = Convert.ToInt32(System.Web.HttpContext.Current.Request.QueryString["page"]);
        }
        else
        {
            PageNo = 1;
        }
        // classid is concatenated into the SQL as an int, so only digits reach the query text.
        Conn.List(Repeater1, fenye, @"select * from [Zalrenia_information] where Zalrenia_classid=" + classid + @" order by Zalrenia_id desc", Welcome.pagerurl, classid, PageNo);
        }
    }




    protected void Repeater1_ItemCreated(object sender, RepeaterItemEventArgs e)
    {
        // Header, footer and separator items have no data row and are skipped.
        if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
        {
            DataRowView rowv = (DataRowView)e.Item.DataItem;
            Label lblListItem = (Label)e.Item.FindControl("lblListItem");

            // DataItem is null when items are recreated from view state rather than bound, so
            // nothing is added then.
            if (rowv != null)
            {
                // Zalrenia_addtime is turned to text and parsed back, so it must be a date string
                // the current culture can read.
                lblListItem.Text = lblListItem.Text + @"<li><a href='http://" + Request.Url.Host + @"/information_content.html?id=" + rowv["Zalrenia_id"].ToString() + @"'>" + HttpUtility.HtmlEncode(rowv["Zalrenia_name"].ToString()) + @"</a><span>" + Convert.ToDateTime(rowv["Zalrenia_addtime"].ToString()).ToShortDateString() + @"</span></li>";
            }
        }
    }
}
