/*
 * Handles the first request of a search page. It reads the skin, the host and a site string, takes
 * the keyword and page number from the query string, and passes conn.Search a LIKE query over
 * sl_message titles limited to m_ifcheck=1, newest first, along with Repeater1 and label fenye. It
 * then records the keyword in sl_searchkey, inserting a new row or incrementing its counter, on a
 * connection opened explicitly and closed at the end. Repeater1_ItemCreated renders each bound row
 * as an encoded link plus content span inside label fayoux.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;

public partial class web_search : System.Web.UI.Page
{
    public string skin { get; set; }
    public string keywords { get; set; }
    public string siteurl { get; set; }
    public string website { get; set; }
    Conn conn = new Conn();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            System.Configuration.Configuration configuration = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(HttpContext.Current.Request.ApplicationPath);
            System.Configuration.AppSettingsSection appSettingsSection = configuration.AppSettings;
            skin = appSettingsSection.Settings["skin"].Value;
            siteurl = Request.Url.Host;
            this.website = Powered.website();

            // An absent keyword parameter is taken as an empty keyword.
            keywords = Server.UrlDecode(Clean.Encode(Request.QueryString["keyword"] + ""));
            int p_Page = 1;
            if (System.Web.HttpContext.Current.Request.QueryString["page"] != null)
            {
                // A non-numeric page value makes Convert.ToInt32 throw, and nothing here catches
                // it.
                p_Page = Convert.ToInt32(System.Web.HttpContext.Current.Request.QueryString["page"]);
            }
            else
            {
                p_Page = 1;
            }
            // Doubling single quotes keeps the keyword inside the quoted LIKE literal. For
            // example, O'Neil becomes O''Neil, and keyword abc yields m_title like '%abc%'.
            string safeKeywords = keywords == null ? "" : keywords.Replace("'", "''");
            // The unescaped keywords, the page name web_search.aspx and the page number are passed
            // alongside the query.
            conn.Search(Repeater1, fenye, "select * from sl_message where m_title like '%" + safeKeywords + "%' and m_ifcheck=1 order by id desc", "web_search.aspx", keywords, p_Page);


            // The timestamp is stored as text from DateTime.Now.ToString(), so its format follows
            // the current culture.
            string MyTime = System.DateTime.Now.ToString();
            conn.ConnOpen();
            // OleDb binds ? placeholders by position, not by name, so parameters must be added in
            // the order the placeholders appear in the SQL.
            OleDbCommand cmd1 = new OleDbCommand("select count(*) from sl_searchkey where s_keyword=?", conn.conn);
            cmd1.Parameters.AddWithValue("@s_keyword", keywords);
            int total = Convert.ToInt32(cmd1.ExecuteScalar());
            // A new keyword row is inserted when none exists; otherwise the existing row's s_paixu
            // is incremented and s_time refreshed.
            if (total == 0)
            {
                // An empty keyword still runs the count but writes nothing.
                if (keywords != "")
                {
                    // A new keyword starts with s_paixu 1 and s_visit 0.
                    OleDbCommand cmd = new OleDbCommand("insert into sl_searchkey(s_keyword,s_paixu,s_time,s_visit) values (?,1,?,0)", conn.conn);
                    cmd.Parameters.AddWithValue("@s_keyword", keywords);
                    cmd.Parameters.AddWithValue("@s_time", MyTime);
                    cmd.ExecuteNonQuery();
                }
            }
            else
            {
                if (keywords != "")
                {
                    // s_time is added before s_keyword to match placeholder order. For example, a
                    // stored s_paixu of 4 becomes 5.
                    OleDbCommand cmd = new OleDbCommand("update sl_searchkey set s_paixu=s_paixu+1,s_time=? where s_keyword=?", conn.conn);
                    cmd.Parameters.AddWithValue("@s_time", MyTime);
                    cmd.Parameters.AddWithValue("@s_keyword", keywords);
                    cmd.ExecuteNonQuery();
                }
               
            }
            conn.ConnClose();


        }
    }
    protected void Repeater1_ItemCreated(object sender, RepeaterItemEventArgs e)
    {
        // Header, footer and separator items are skipped, so only data rows are rendered.
        if (e.Item.ItemType == ListItemType.Item | e.Item.ItemType == ListItemType.AlternatingItem)
        {
            // DataItem is null when items are recreated from view state without binding, hence the
            // drv check below.
            System.Data.DataRowView drv = (System.Data.DataRowView)e.Item.DataItem;

            // The item template must contain a Label with id fayoux, or lb1 is null and the
            // assignment below throws.
            Label lb1 = (Label)e.Item.FindControl("fayoux");

            if (drv != null)
            {
                string m_url = HttpUtility.HtmlEncode(drv["m_url"].ToString());
                string m_title = HttpUtility.HtmlEncode(drv["m_title"].ToString());
                string m_content = HttpUtility.HtmlEncode(drv["m_content"].ToString());
                lb1.Text = lb1.Text + "<a href='http://" + System.Web.HttpContext.Current.Request.Url.Host + "/" + m_url
               + "' title='" + m_title
               + "' target='_blank'><font color=Red>" + m_title
               + "</font></a><br /><span class=\"green\" title='" + m_content
               + "'>" + m_content + "</span>";

            }

        }
    }



}
