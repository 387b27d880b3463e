/*
 * Builds page chrome from the active skin. skin() reads the "skin" app setting, and head() and
 * foot() load that skin's header and footer templates from /skin/<name>/ and replace placeholder
 * markers. head() also fills ##lianjie## with links built from the arclink table, cached under the
 * key "user".
 */
using System;
using System.Data;
using System.Configuration;
using System.Linq;
using System.IO;
using System.Web;
using System.Data.OleDb;
public class Skin
{
	public Skin()
	{
    	}
	//读到当前模板
		public static string skin()
		{
    	 // The web.config is reopened on every call. A missing "skin" key leads to a null Settings
    	 // entry and an exception on .Value.
    	 System.Configuration.Configuration cfa = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(System.Web.HttpContext.Current.Request.ApplicationPath);
    	 System.Configuration.AppSettingsSection asa = cfa.AppSettings;
    	 string skinName = asa.Settings["skin"].Value;
    	 return skinName;
		}
	//读到模板头部
	public static  string head()
	{
        string filePath ="/skin/"+skin()+"/index_header.ashx";
  	 StreamReader sr = new StreamReader(HttpContext.Current.Server.MapPath(filePath), System.Text.Encoding.Default);  
     string head=sr.ReadToEnd();
     head=head.Replace("##失志求##","http://"+System.Web.HttpContext.Current.Request.Url.Host);
     head=head.Replace("##失志求##",skin());   
     sr.Close();
        DataSet ds = null;
        if (System.Web.HttpRuntime.Cache["user"] != null)
            {
                ds = (DataSet)System.Web.HttpRuntime.Cache["user"];
            }
        else
        {
           Conn conn = new Conn();
           conn.ConnOpen();
           string sql = "SELECT * FROM arclink";
           OleDbCommand objCommand = new OleDbCommand(sql, conn.conn);
           OleDbDataAdapter da = new OleDbDataAdapter();
           da.SelectCommand = objCommand;
           ds = new DataSet();
           da.Fill(ds, "user");
           // Absolute expiry one second after insertion, with no sliding expiry, so the cached
           // table is reused for about a second before the next query.
           System.Web.HttpRuntime.Cache.Add("user", ds, null, System.DateTime.Now.AddSeconds(1), System.TimeSpan.Zero, System.Web.Caching.CacheItemPriority.High, null);
           conn.ConnClose();
        }
        string arclink="";
        if (ds.Tables["user"].Rows.Count!=0)
        {
         for(int i=0;i<ds.Tables["user"].Rows.Count;i++)
          {
           // Only rows whose img value has at most three characters produce a link; that value
           // serves as both the path under the current host and the link text.
           if ( ds.Tables["user"].Rows[i]["img"].ToString().Length<=3)
           arclink=arclink+"<li><a href=http://"+System.Web.HttpContext.Current.Request.Url.Host+"/"+ds.Tables["user"].Rows[i]["img"].ToString()+">"+ds.Tables["user"].Rows[i]["img"].ToString()+"</a></li>";
           }
        }
     head=head.Replace("##lianjie##",arclink);
     return head;
	}
	//读到模板底部
	public static string foot() 
	{
    	string filePath = "/skin/" + skin() + "/index_footer.ashx"; 
    	StreamReader sr = new StreamReader(HttpContext.Current.Server.MapPath(filePath), System.Text.Encoding.Default); 
    	string foot = sr.ReadToEnd();
    	sr.Close();
    	// If Clean.Power() is false, a footer lacking ##版权## triggers Jscript.Alert and
    	// Jscript.Url with the current URL, and otherwise the marker gets a fixed notice. If it is
    	// true, the marker becomes Powered.website().
    	foot = foot.Replace("##失志求##", "http://" + System.Web.HttpContext.Current.Request.Url.Host); if (!Clean.Power())
    	{ 
    		if (!foot.Contains("##版权##")) { Jscript.Alert("您已丢失版权授权书，请重新下载程序！"); Jscript.Url(System.Web.HttpContext.Current.Request.Url.AbsoluteUri);} 
    		else 
    		{ 
           		foot = foot.Replace("##版权##", "系统出错，在图一除添加版权连接！"); 
    		}
    	}
    	else
    	{
    		foot = foot.Replace("##版权##", Powered.website());
    	} 
    	return foot;
	}
}
