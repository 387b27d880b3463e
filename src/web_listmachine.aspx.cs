/*
 * Runs only on the first request, not on postbacks. It reads the skin name from the web.config
 * appSettings, the request host and a site string from Powered. It then looks up the sl_class row
 * whose id comes from the typeid query parameter and fills the class name, keywords and
 * description properties. Finally it loads listmachine.ascx from the chosen skin folder into
 * placeholder Ph1.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class web_listmachine : System.Web.UI.Page
{
    /// <summary>
    /// Holds the appSettings "skin" value, which also names the folder the template control is
    /// loaded from.
    /// </summary>
    public string skin { get; set; }
    public string classname { get; set; }
    public string classkeywords { get; set; }
    public string classdescription { get; set; }
    public string siteurl { get; set; }
    public string website { get; set; }
    Conn conn = new Conn();
    protected void Page_Load(object sender, EventArgs e)
    {
        // On a postback none of the properties are set and no template control is added to Ph1.
        if (!Page.IsPostBack)
        {  
            // This read sits outside the try block, so a missing "skin" key makes Settings["skin"]
            // null, and the .Value access throws and fails the page.
            System.Configuration.Configuration configuration = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(HttpContext.Current.Request.ApplicationPath);
            System.Configuration.AppSettingsSection appSettingsSection = configuration.AppSettings;
            skin = appSettingsSection.Settings["skin"].Value;
            siteurl = Request.Url.Host;
            this.website = Powered.website();

            try
            {
                // A missing typeid makes QueryString return null, and a non-numeric one makes
                // Convert throw. Either way control jumps to the catch and the class properties
                // stay null. For example, typeid=5 produces "... where id=5".
                int typeid = Convert.ToInt32(Clean.Encode(Request.QueryString["typeid"].ToString())); 
                conn.Xiandatadr("select id,c_name,c_keywords,c_description from sl_class where id="+typeid);
                while (conn.dr.Read())
                {
                    classname = conn.dr["c_name"].ToString();
                    classkeywords = conn.dr["c_keywords"].ToString();
                    classdescription = conn.dr["c_description"].ToString();
                    conn.dr.Close();
                    conn.ConnClose();
                }
                conn.dr.Close();
                conn.ConnClose();
            }
            catch
            {
                // Each close is guarded because the failure may happen before the reader or the
                // connection was created.
                if (conn.dr != null) conn.dr.Close();
                if (conn.conn != null) conn.ConnClose();
            }

            // The template path is built from the skin setting, so each skin folder must contain
            // listmachine.ascx.
            Ph1.Controls.Add(this.TemplateControl.LoadControl("/skin/" + skin + "/listmachine.ascx"));

        }
    }
}
