/*
 * Renders one page of production rows for the category given by ptid as linked thumbnails leading
 * to product_show.aspx. The query and page number go to conn.List, which binds Repeater1 and the
 * fenye pager. Each item's markup is then built in Repeater1_ItemCreated.
 */
using System;

public partial class skin_black_ascx_listproduct : System.Web.UI.UserControl
{

    Conn conn = new Conn();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            int ptid = Convert.ToInt32(Clean.Encode(Request.QueryString["ptid"].ToString()));
            string page_index;
          
            if (System.Web.HttpContext.Current.Request.QueryString["page"] != null)
            {
                page_index = System.Web.HttpContext.Current.Request.QueryString["page"];
            } 
            else
            {
                page_index="1";
            }
            // Higher px comes first, and equal px values fall back to newer dates. So px 5 dated
            // March precedes px 5 dated January, and both precede px 2.
            conn.List(Repeater1, fenye,Welcome.selectfrom+"production where table_name='" +ptid+ "' order by px desc,date desc",Welcome.pagerurl,ptid,Convert.ToInt32(page_index));
        }
    }
    protected void Repeater1_ItemCreated(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
    {
        // 判断是不是数据项
        if (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item || e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem)
        {
            // 转成数据项
            System.Data.DataRowView dataItem = (System.Data.DataRowView)e.Item.DataItem;

            // 得到控件本身
             System.Web.UI.WebControls.Label pic = (System.Web.UI.WebControls.Label)e.Item.FindControl("name");

             // Only freshly bound items carry a DataItem. The text is appended, so anything
             // already in the label stays in front of the link.
             if (dataItem != null)
             {
                 pic.Text += "<a href='http://"+Request.Url.Host+"/product_show.aspx?id=" + dataItem["tid"].ToString() + "'><img src='/upfile/" + dataItem["tid"].ToString() + "' width='223' height='168' onerror='this.src=\"/skin/black/pic/nopic.jpg\"' alt='" + System.Web.HttpUtility.HtmlAttributeEncode(dataItem["title"].ToString()) + "' /><br />" + System.Web.HttpUtility.HtmlEncode(dataItem["title"].ToString()) + "</a>"; 
            }
        }
    }
}
