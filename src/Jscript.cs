/*
 * Writes small inline scripts into the current HTTP response: one shows an alert, the other
 * redirects the browser.
 */
using System.Web;

/// <summary>
/// Jscript 的摘要说明
/// </summary>
public class Jscript
{
    public Jscript()
    {
        
    }

    /// <summary>
    /// 显示提示信息
    /// </summary>
    public static void Alert(string message)
    {
        // JavaScriptStringEncode escapes quotes and line breaks, so the text stays inside the
        // single-quoted literal.
        string Str = "<script language=javascript>alert('" + HttpUtility.JavaScriptStringEncode(message) + "');</script>";
        HttpContext.Current.Response.Write(Str);
    }

    public static void Url(string strurl)
    {
        string Str = "<script language=javascript>window.location.href = '"+HttpUtility.JavaScriptStringEncode(strurl)+"';</script>";
        HttpContext.Current.Response.Write(Str);
    }
}
