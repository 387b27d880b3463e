/*
 * Lists the products of one class, chosen by the id query value. Page_Load reads the class and
 * page number and hands Conn.List the repeater, the fenye label, a product query,
 * Welcome.pagerurl, the class and the page. Repeater1_ItemCreated then turns each bound row into a
 * linked thumbnail with the product's name.
 */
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
public partial class skin_default_ascx_listproduct : System.Web.UI.UserControl
{
    Conn Conn = new Conn();
 

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        { 
        // A missing id throws on ToString, and a non-numeric id throws in ToInt32.
        int classid = Convert.ToInt32(Clean.Encode(Request.QueryString["id"].ToString()));
        int PageNo = 1;
        // A missing page value gives page 1; a non-numeric one throws in Convert.ToInt32.
        if (System.Web.HttpContext.Current.Request.QueryString["page"] != null)
        {
            PageNo = Convert.ToInt32(System.Web.HttpContext.Current.Request.QueryString["page"]);
        }
        else
        {
            PageNo = 1;
        }
        // classid is an int, so it is joined into the SQL as a number. For example, id=12 with no
        // page gives "... where Zalrenia_classid=12 order by Zalrenia_id desc" and PageNo 1.
        Conn.List(Repeater1, fenye, @"select * from [Zalrenia_product] where Zalrenia_classid=" + classid + @" order by Zalrenia_id desc", Welcome.pagerurl, classid, PageNo);
        }
    }




    protected void Repeater1_ItemCreated(object sender, RepeaterItemEventArgs e)
    {
        // Only data rows (Item and AlternatingItem) are rendered; other item types fall through.
        if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
        {
            // DataItem is null for items rebuilt from view state, since they are not bound; the
            // check below skips them.
            DataRowView rowv = (DataRowView)e.Item.DataItem;
            // lblListItem must exist in the item template; otherwise FindControl returns null and
            // the append throws.
            Label lblListItem = (Label)e.Item.FindControl("lblListItem");

            if (rowv != null)
            {
                // The product name is encoded for both the alt attribute and the visible link text.
                lblListItem.Text = lblListItem.Text + @"<li><a href='http://" + System.Web.HttpContext.Current.Request.Url.Host + @"/product_content.html?id=" + rowv["Zalrenia_id"].ToString() + @"'><img src='/image.html?id=" + rowv["Zalrenia_id"].ToString() + @"' alt='" + HttpUtility.HtmlAttributeEncode(rowv["Zalrenia_name"].ToString()) + @"' /><br />" + HttpUtility.HtmlEncode(rowv["Zalrenia_name"].ToString()) + @"</a></li>";
            }
        }
    }
}
