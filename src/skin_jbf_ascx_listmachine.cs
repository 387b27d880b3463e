/*
 * Pages through one node's B_machine rows with delstate 1, newest id first. Page_Load runs only on
 * the first load: it parses nodeid and page, which defaults to 1, and has Conn.List bind Repeater1
 * and the fenye pager. ItemCreated then writes each row into its Label1 as a link.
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

public partial class skin_jbf_ascx_listmachine : System.Web.UI.UserControl
{
	private Conn conn = new Conn();
	protected void Page_Load(object sender, EventArgs e)
	{
		if (!this.Page.IsPostBack)           //首次给页面上空间赋值
		{
			int nodeid = Convert.ToInt32(Clean.Encode(Request.QueryString["nodeid"].ToString()));
			string classid = Clean.Encode(Request.QueryString["classid"].ToString());
			int page;
			if (HttpContext.Current.Request.QueryString["page"] != null)
			{
				page = Convert.ToInt32(HttpContext.Current.Request.QueryString["page"]);
			}
			else
			{
				page = 1;
			}
			// nodeid was parsed to an int, so only digits are concatenated into the SQL text.
			conn.List(Repeater1, fenye, "select * from B_machine where nodeid=" + nodeid + " and delstate=1 order by id desc", Welcome.pagerurl, nodeid, page);
		}
	}
	protected void Repeater1_ItemCreated(Object sender, RepeaterItemEventArgs e)
	{
		if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
		{
			DataRowView row = (DataRowView)e.Item.DataItem;
			Label txt = (Label)e.Item.FindControl("Label1");
			if (row != null)
			{
				// The title is encoded once and reused for both the tooltip attribute and the
				// visible text; for example, id 42 titled A&B gives a link to
				// machine_show.aspx?id=42 that shows 42 and A&amp;B.
				string title = HttpUtility.HtmlEncode(row["title"].ToString());
				txt.Text += "<a target=\"_blank\" href=\"http://" + HttpContext.Current.Request.Url.Host + "/machine_show.aspx?id=" + HttpUtility.UrlEncode(row["id"].ToString()) + "\"><span class=\"id\">" + HttpUtility.HtmlEncode(row["id"].ToString()) + "</span><span class=\"name\" title=\"" + title + "\">" + title + "</span></a>";
			}
		}
	}
}
