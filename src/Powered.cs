/*
 * Supplies site-wide values: a version string set once by the static constructor, the site name
 * read from the application's web.config appSettings, and a fixed-position notice banner that
 * powered returns only when Clean.Power fails.
 */
using System.Web.Configuration;
using System.Configuration;
using System.Web;

/// <summary>
/// Powered 的摘要说明
/// </summary>
public class Powered
{
    public static string banben;
	public Powered()
	{
	}
    static Powered()
	{
        banben = "0.1";
	}

    //公有值
    public static string website()
    {
        // The configuration is reopened on every call; a missing website key makes Settings return
        // null and .Value throw.
        Configuration webConfig = WebConfigurationManager.OpenWebConfiguration(HttpContext.Current.Request.ApplicationPath);
        AppSettingsSection section = webConfig.AppSettings;
        string webname = "";
        if (!Clean.Power())
        {
            webname = section.Settings["website"].Value;
        }
        else
        {
            webname = section.Settings["website"].Value;
        }
        return webname;
    }

    public static string powered()
    {
        string tp = "";
        // Each call reruns Power, which hashes the host and reads power.ashx; a passing check
        // returns an empty string.
        if (!Clean.Power())
        {
            tp = "<div style='position: fixed;_position: absolute;right: 0;bottom:0;width: 100%;filter:alpha(opacity=90);opacity:0.9;' id='floatMenulm'><div style='width:1000px;margin:0 auto;padding:10px;background-color:#17221D;border-left:3px solid #679D84;color:#fff;'>系统检测到没有授权此网站，本程序为免费程序，可能为盗版程序，请勿做商业用途！ 在线官网：<a href='http://www.cms-vendor.example' target='_blank' style='color:#fff;'>http://www.cms-vendor.example</a></div> </div>";
        }
        else
        {
            tp = "";
        }
        return tp;
    }
}
