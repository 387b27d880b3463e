/*
 * Reads and writes site settings stored in the application's web.config appSettings. Page_Load
 * checks the admin cookie and the editconfig key on every request. On first load it fills the skin
 * list from /skin/ and copies each setting into its form field. Button1_Click passes each field
 * through Clean.Encode, writes it back and saves the file. Listskin runs first so that the stored
 * skin can be selected from its items.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.Web.Configuration;


public partial class admin_editconfig : System.Web.UI.Page
{
    List List = new List();
    Conn MyConn = new Conn();
    protected void Page_Load(object sender, EventArgs e)
    {
        //每次请求（含回发）都检查登录与权限，不通过即结束响应
        if ((Request.Cookies["admin"] == null) || (MyConn.Countadmin(Server.UrlDecode(Clean.Encode(Request.Cookies["admin"].Value.ToString()))) == 0))
        {
            Response.Write(Welcome.loginagain);
            Response.End();
        }
        else if (Clean.Admincode(Request.Cookies["admincode"].Value, "editconfig"))
        {
            Jscript.Url("right.aspx");//地址跳转
            Response.End();
        }
        else if (!Page.IsPostBack)//如果不是首次加载
        {
            //获取风格
            List.Listskin(skin,"/skin/");
            //系统设置
            Configuration configuration = WebConfigurationManager.OpenWebConfiguration(HttpContext.Current.Request.ApplicationPath);
            // The Settings indexer returns null for an absent key, so every key read here must
            // exist in the file or the .Value access throws.
            AppSettingsSection appSettingsSection = configuration.AppSettings;
            //传递值
            website.Value = appSettingsSection.Settings["website"].Value;
            defaulttitle.Value = appSettingsSection.Settings["defaulttitle"].Value;
            defaultkeywords.Value = appSettingsSection.Settings["defaultkeywords"].Value;
            defaultdescription.Value = appSettingsSection.Settings["defaultdescription"].Value;
            conn.Value = appSettingsSection.Settings["Conn"].Value;
            skin.SelectedValue = appSettingsSection.Settings["skin"].Value;
            email.Text = appSettingsSection.Settings["email"].Value;
            //结束
        }
        // Added on every request, including postbacks, so the client-side CheckForm check stays on
        // the button; when it returns false, the submit is cancelled.
        Button1.Attributes.Add("OnClick", "return CheckForm();");
    }
    protected void Button1_Click(object sender, EventArgs e)//处理数据
    {
        //系统设置
        Configuration configuration = WebConfigurationManager.OpenWebConfiguration(HttpContext.Current.Request.ApplicationPath);
        AppSettingsSection appSettingsSection = configuration.AppSettings;
        appSettingsSection.Settings["website"].Value = Clean.Encode(website.Value);
        appSettingsSection.Settings["defaulttitle"].Value = Clean.Encode(defaulttitle.Value);
        appSettingsSection.Settings["defaultkeywords"].Value = Clean.Encode(defaultkeywords.Value);
        appSettingsSection.Settings["defaultdescription"].Value = Clean.Encode(defaultdescription.Value);
        appSettingsSection.Settings["skin"].Value = Clean.Encode(skin.SelectedValue);
        appSettingsSection.Settings["Conn"].Value = Clean.Encode(conn.Value);
        appSettingsSection.Settings["email"].Value = Clean.Encode(email.Text);
        // Minimal mode writes only the changed settings. Saving web.config normally makes ASP.NET
        // restart the application.
        configuration.Save(ConfigurationSaveMode.Minimal);
        //结束
        Jscript.Url(Request.Url.AbsoluteUri);
    }
}
