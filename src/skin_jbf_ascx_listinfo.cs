/*
 * Lists one node's B_info rows with delstate 1 as linked titles with dates, newest id first. On
 * the first load, Page_Load reads nodeid and page from the query string. It then passes the query,
 * Repeater1, the fenye control and the pager URL to Conn.List. ItemCreated fills each row's
 * Label1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;

using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class skin_jbf_ascx_listinfo : System.Web.UI.UserControl
{
	private Conn conn = new Conn();
	protected void Page_Load(object sender, EventArgs e)
	{
		if (!this.Page.IsPostBack)           //首次给页面上空间赋值
		{
			int nodeid = Convert.ToInt32(Clean.Encode(Request.QueryString["nodeid"].ToString()));
			string classid = Clean.Encode(Request.QueryString["classid"].ToString());
			int page;
			// Without a page parameter the first page is shown; a non-numeric value makes
			// Convert.ToInt32 throw.
			if (HttpContext.Current.Request.QueryString["page"] != null)
			{
				page = Convert.ToInt32(HttpContext.Current.Request.QueryString["page"]);
			}
			else
			{
				page = 1;
			}
			conn.List(Repeater1, fenye, "select * from B_info where nodeid=" + nodeid + " and delstate=1 order by id desc", Welcome.pagerurl, nodeid, page);
		}
	}
	protected void Repeater1_ItemCreated(Object sender, RepeaterItemEventArgs e)
	{
		if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
		{
			DataRowView row = (DataRowView)e.Item.DataItem;
			Label txt = (Label)e.Item.FindControl("Label1");
			// DataItem is null when items are rebuilt from view state on postback, so the label is
			// only filled while data is being bound.
			if (row != null)
			{
				txt.Text += "<a target=\"_blank\" href=\"http://" + Request.Url.Host + "/info_show.aspx?id=" + HttpUtility.UrlEncode(row["id"].ToString()) + "\">" + HttpUtility.HtmlEncode(row["title"].ToString()) + "</a><span> " + Convert.ToDateTime(row["addtime"].ToString()).ToShortDateString() + "</span>";
			}
		}
	}
}
