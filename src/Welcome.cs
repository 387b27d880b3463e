/*
 * Holds text shared by the black skin and the admin pages: a select prefix, two section titles, a
 * script that sends the top frame to login.aspx, and a paging address that is rebuilt on each
 * request.
 */
using System.Web;

/// <summary>
/// Welcome 的摘要说明
/// 黑色风格与后台共用的文字
/// </summary>
public class Welcome
{
    public Welcome()
    {
    }

    //查询语句开头，后接表名
    public static string selectfrom = "select * from ";

    //往期新闻标题
    public static string oldnews = "往期新闻";

    //产品标题
    public static string newproducts = "最新产品";

    //分页链接地址：当前页面及其参数，页码由分页另加
    public static string pagerurl
    {
        get
        {
            System.Collections.Specialized.NameValueCollection query = HttpUtility.ParseQueryString(HttpContext.Current.Request.Url.Query);
            // Dropping page stops the pager from repeating it. For example, /list.aspx?id=3&page=2
            // gives /list.aspx?id=3, and a bare /list.aspx gives /list.aspx? with nothing after
            // the mark.
            query.Remove("page");
            return HttpContext.Current.Request.Path + "?" + query;
        }
    }

    //未登录时把顶层框架转到登录页
    public static string loginagain = "<script>top.location.href='login.aspx'</script>";
}
