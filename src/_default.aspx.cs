/*
 * Builds the page from appSettings. On each load it opens the web configuration for the
 * application path and copies skin, title, keywords and description into page properties. It then
 * loads ListHome.ascx from the folder named by skin into the Ph1 placeholder.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;

public class _default : System.Web.UI.Page
{
    protected PlaceHolder Ph1;
    protected HtmlForm form1;
    #region 定义全局变量
    private string _mskin;
    private string _mdefaulttitle;
    private string _mdefaultkeywords;
    private string _mdefaultdescription;
    private string _msiteurl;
    /// <summary>
    /// Backing field of the website property despite its name.
    /// </summary>
    private string _mcopy;
    #endregion
    #region 定义全局的属性
    /// <summary>
    /// Folder prefix for the loaded user control, taken from the "skin" setting; a value of
    /// "skins/blue" loads "skins/blue/ListHome.ascx".
    /// </summary>
    public string skin
    {
        get { return _mskin; }
        set { _mskin = value; }
    }
    public string defaulttitle
    {
        get { return _mdefaulttitle; }
        set { _mdefaulttitle = value; }
    }
    public string defaultkeywords
    {
        get { return _mdefaultkeywords; }
        set { _mdefaultkeywords = value; }
    }
    public string defaultdescription
    {
        get { return _mdefaultdescription; }
        set { _mdefaultdescription = value; }
    }
    public string siteurl
    {
        get { return _msiteurl; }
        set { _msiteurl = value; }
    }
    public string website
    {
        get { return _mcopy; }
        set { _mcopy = value; }
    }
    #endregion
    /// <summary>
    /// The properties are filled before LoadControl runs, so the skin path is already set when the
    /// control is created.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request: a user control added dynamically must be added again on postback.
        //根据webconfig中appSettings的设置读取配置信息
        Configuration configuration = WebConfigurationManager.OpenWebConfiguration(HttpContext.Current.Request.ApplicationPath);
        // Settings are read from this opened configuration on each load rather than from a cached
        // copy.
        System.Configuration.AppSettingsSection appSetting = configuration.AppSettings;
        // A missing "skin", "defaulttitle", "defaultkeywords" or "defaultdescription" key makes the indexer return
        // null, and .Value then throws.
        skin = appSetting.Settings["skin"].Value;
        //读取title
        defaulttitle = appSetting.Settings["defaulttitle"].Value;
        //读取keywords
        defaultkeywords = appSetting.Settings["defaultkeywords"].Value;
        //读取description
        defaultdescription = appSetting.Settings["defaultdescription"].Value;
        //加载模板
        Ph1.Controls.Add(this.LoadControl(skin + "/ListHome.ascx"));
    }
}
