/*
 * Shows one news article by its query-string id, filling othertitle and othertext for the skin's
 * template to read. The content is passed through Clean.Decodehtml before it is stored.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Web.Configuration;

public partial class web_other : System.Web.UI.Page
{
    public string skin { get; set; }
    public string othertitle { get; set; }
    public string othertext { get; set; }
    public string siteurl { get; set; }
    public string website { get; set; }
    Conn conn = new Conn();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            Configuration config = WebConfigurationManager.OpenWebConfiguration(System.Web.HttpContext.Current.Request.ApplicationPath);
            AppSettingsSection app = config.AppSettings;
            this.skin = app.Settings["skin"].Value;
            siteurl = Request.Url.Host;
            website = Powered.website();
            // The template is added before the lookup, so it is still on the page when the lookup
            // throws.
            Ph1.Controls.Add(LoadControl("/templates/" + skin + "/other_content.ascx"));
            try
            {
                // A missing or non-numeric id throws here and goes to the catch, which leaves
                // othertitle and othertext null.
                int id = Convert.ToInt32(Clean.Encode(Request.QueryString["id"].ToString()));
                conn.Xiandatadr("select * from news where id=" + id);

                if (conn.dr.Read())
                {
                    othertitle = conn.dr["title"].ToString();
                    othertext = Clean.Decodehtml(conn.dr["content"].ToString());

                }
                conn.dr.Close();
                conn.ConnClose();
            }
            catch
            {
                if (conn.dr != null) conn.dr.Close();
                if (conn.conn != null) conn.ConnClose();


            }
        }
    }
}
