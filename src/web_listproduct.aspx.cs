/*
 * Serves a product category listing page in the same way as the article listing. Skin, host and
 * site name come first. The category row whose src matches the id query value supplies the title,
 * keywords and description properties. The skin's web_listproduct control is then placed into Ph1
 * whether or not that lookup succeeded.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Web.Configuration;
using System.Web.SessionState;

public partial class web_listproduct : System.Web.UI.Page
{
    public string skin { get; set; }
    public string classname { get; set; }
    public string classkeywords { get; set; }
    public string classdescription { get; set; }
    public string siteurl { get; set; }
    public string website { get; set; }
    /// <summary>
    /// Holds the reader (dr) and connection (conn) used by the query below.
    /// </summary>
    Conn Conn = new Conn();

    //加载
    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            System.Configuration.Configuration rootWebConfig = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(System.Web.HttpContext.Current.Request.ApplicationPath);
            System.Configuration.AppSettingsSection app = (System.Configuration.AppSettingsSection)rootWebConfig.GetSection("appSettings");
            // Read outside the try, so a missing "skin" key stops the page.
            skin = app.Settings["skin"].Value;//皮肤
            siteurl = Request.Url.Host;//URL
            website = Powered.website();//网站名称
            try
            {
                // A missing id makes Request.QueryString["id"] null, so ToString throws and
                // control goes to the catch.
                int classid = Convert.ToInt32(Clean.Encode(Request.QueryString["id"].ToString()));
                // The category id is parsed to an int before it is joined into the SQL text.
                Conn.Xiandatadr("select * from SKPz_Sort where src = " + classid + "");
                while (Conn.dr.Read())
                {
                    classname = Conn.dr["title"].ToString();
                    classkeywords = Conn.dr["keywords"].ToString();
                    classdescription = Conn.dr["description"].ToString();
                    Conn.dr.Close();
                    Conn.ConnClose();
                }
                Conn.dr.Close();
                Conn.ConnClose();
            }
            catch
            {
                // Each close is guarded because the failure may happen before Xiandatadr has run.
                if (Conn.dr != null) Conn.dr.Close();
                if (Conn.conn != null) Conn.ConnClose();
            }
            // Only the skin folder changes the control path; the file name is fixed for this page.
            Ph1.Controls.Add(LoadControl("/skins/" + skin + "/web_listproduct.ascx"));
        }
    }
}
