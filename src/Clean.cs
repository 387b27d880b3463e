/*
 * Helpers that prepare text for storage and display, protect URL values and check access for a web
 * content site. Encode escapes quotes and angle brackets before storage, and Decode or Decodeinfo
 * reverse part of that. Decodehtml reverses the escaping for page output, links each keyword row
 * from Dortatec_neoption through GetInnertLink, and rewrites img tags to absolute URLs. Encodeurl
 * and Decodeurl convert strings to and from hex-encoded DES ciphertext, and Admincode searches a
 * value decrypted by Decodeurl. Power compares a hash of the request host against the text of
 * ~/common/power.ashx.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Security;
using System.Text.RegularExpressions;

/// <summary>
/// Clean 的摘要说明
/// </summary>
public class Clean
{
	public Clean()
	{
	}

    //进行文本替换与转换
    public static string Encode(string str)
    {
        // Quotes become typographic marks rather than entities, so Decode never restores a
        // straight double quote; only Decodehtml maps “ back to ".
        str = str.Replace("\"", "“");
        str = str.Replace("'", "’");
        str = str.Replace("<", "&lt;");
        str = str.Replace(">", "&gt;");
        str = str.Trim();
        // Strips the leading slash from include and admin path fragments in the two listed
        // capitalisations; for example "/admin/x" becomes "admin/x".
        str = str.Replace("/include", "include");
        str = str.Replace("/admin", "admin");
        str = str.Replace("/Include", "Include");
        str = str.Replace("/Admin", "Admin");
        str = str.Replace("<script>", "");
        str = str.Replace("<script src=", "");
        str = str.Replace("<script type=", "");
        str = str.Replace("<script language=", "");
        str = str.Replace("<script", "");
        str = str.Replace("<script src", "");
        str = str.Replace("<script>location=", "");
        str = str.Replace("<meta", "");
        str = str.Replace("<iframe", "");
        str = str.Replace("</script>", "");
        return str;
    }

    //判断是否合法用户
    public static bool Power()
    {
        Text txt1 = new Text();
        Conn conn = new Conn();
        string temp = FormsAuthentication.HashPasswordForStoringInConfigFile(System.Web.HttpContext.Current.Request.Url.Host.Replace("http://", "").Replace("https://","").Replace("www.", "") ?? "", "MD5");
        // The first five hex characters of the host hash are joined to conn.key() and hashed
        // again; power.ashx must hold this second hash.
        string pathPc = FormsAuthentication.HashPasswordForStoringInConfigFile(temp.Substring(0, 5) + conn.key(), "MD5");
        //检测是否存在验证文件
        if (!File.Exists(System.Web.HttpContext.Current.Server.MapPath("~/common/power.ashx")))
            return false;
        string pathPs = txt1.Textpath("../common/power.ashx");
        // The string comparison is ordinal and case-sensitive, so the text returned by Textpath
        // must equal the uppercase hash exactly.
        if (pathPc != pathPs)
            return false;
        return true;
    }

    //逆向解码信息配置项防止刷新报错解码
    public static string Decodeinfo(string str)
    {
        // &quot; maps to the typographic “ that Encode produces, not to a straight quote, and the
        // six-character token becomes a single &.
        str = str.Replace("&quot;", "“");
        str = str.Replace("’", "'");
        str = str.Replace("&lt;", "<");
        str = str.Replace("&gt;", ">");
        str = str.Replace("@#$&*%", "&");
        return str;
    }

    //逆向解码
    public static string Decode(string str)
    {
        // Applies the same replacements, in the same order, as Decodeinfo.
        str = str.Replace("&quot;", "“");
        str = str.Replace("’", "'");
        str = str.Replace("&lt;", "<");
        str = str.Replace("&gt;", ">");
        str = str.Replace("@#$&*%", "&");
        return str;
    }

    //用户权限控制
    public bool Role(string strthis)
    {
        Publicconfig power1 = new Publicconfig();
        try
        {
            // Only the exact value 否 denies; any other value grants access, and any exception from
            // the lookup denies it.
            if (power1.getsearch(strthis) == "否")
                return false;
            return true;
        }
        catch
        {
            return false;
        }
    }

    //转码函数
    public static string GetCookid(string str)
    {
        System.Text.Encoding utf8 = System.Text.Encoding.GetEncoding("UTF-8");
        // UrlDecode turns %XX escapes into UTF-8 characters and + into spaces.
        string temp = System.Web.HttpUtility.UrlDecode(str, utf8);
        return temp;
    }

    //解码页码
    public static string Decodehtml(string str)
    {
        Publicconfig po = new Publicconfig();
        str = str.Replace("&lt;", "<");
        str = str.Replace("&gt;", ">");
        // “ becomes a straight quote before &quot; is mapped to “, so existing “ marks end as "
        // while &quot; ends as “.
        str = str.Replace("“", "\"");
        str = str.Replace("&quot;", "“");
        str = str.Replace("’", "'");
        str = str.Replace("/include", "include");
        str = str.Replace("/admin", "admin");
        str = str.Replace("/Include", "Include");
        str = str.Replace("/Admin", "Admin");
        Conn conn = new Conn();
        // The connection is closed right after Fill, so the loop below works on the filled DataSet
        // only.
        conn.ConnOpen();
        OleDbCommand cmd = new OleDbCommand("select * from Dortatec_neoption where Dortatec_neid=1", conn.conn);
        OleDbDataAdapter da = new OleDbDataAdapter();
        da.SelectCommand = cmd;
        DataSet ds = new DataSet();
        da.Fill(ds, "table");
        conn.ConnClose();
        if (ds.Tables["table"].Rows.Count != 0)
        {
            for (int row = 0; row < ds.Tables["table"].Rows.Count; row++)
            {
                if (ds.Tables["table"].Rows[row]["Dortatec_neword"].ToString() == "")
                {
                    str = Clean.GetInnertLink(str, ds.Tables["table"].Rows[row]["Dortatec_neurl"].ToString(), ds.Tables["table"].Rows[row]["Dortatec_neurl"].ToString(), "http://" + System.Web.HttpContext.Current.Request.Url.Host + "/" + ds.Tables["table"].Rows[row]["Dortatec_neurl"].ToString() + "!", "_self", 1);
                }
                else
                {
                    str = Clean.GetInnertLink(str, ds.Tables["table"].Rows[row]["Dortatec_neurl"].ToString(), ds.Tables["table"].Rows[row]["Dortatec_neurl"].ToString(), ds.Tables["table"].Rows[row]["Dortatec_neword"].ToString(), "_self", 1);
                }
            }
        }
        // The i-th img match is paired with the i-th entry of GetHtmlImageUrlList, recomputed from
        // the current str on every use.
        Regex srcreg = new Regex(@"<img\b[^>]*\bsrc\s*=[^>]+>", RegexOptions.IgnoreCase);
        MatchCollection src = srcreg.Matches(str);
        for (int i = 0; i < src.Count; i++)
        {
            if (po.GetHtmlImageUrlList(str)[i].ToString().Contains("http://"))
            {
                str = str.Replace(src[i].Value, "<img src=\"" + po.GetHtmlImageUrlList(str)[i].ToString() + "\" alt=\"" + po.GetHtmlImageUrlList(str)[i].ToString().Replace("!", "").Replace(".jpg", "") + "\" />");
            }
            else
            {
                str = str.Replace(src[i].Value, "<img src=\"http://" + System.Web.HttpContext.Current.Request.Url.Host + po.GetHtmlImageUrlList(str)[i].ToString() + "\" alt=\"" + po.GetHtmlImageUrlList(str)[i].ToString().Replace("!", "").Replace(".jpg", "") + "\" />");
            }
        }
        return str;
    }

    //SQL参数安全性过滤
    public static bool CheckInputStrIsSafe(string output)
    {
        string sqlstrs = System.Configuration.ConfigurationManager.ConnectionStrings["SQLStrs"].ConnectionString.ToString();
        // SQLStrs holds a |-separated list of fragments. Input containing any fragment returns
        // false, and an empty entry, such as one left by a trailing |, matches every input.
        string[] sqlstr = sqlstrs.Split('|');
        for (int i = 0; i < sqlstr.Length; i++)
        {
            if (output.IndexOf(sqlstr[i]) > -1)
            {
                return false;
            }
        }
        return true;
    }

    //重定向权限过滤
    public static bool Admincode(string output, string str)
    {
        // output must be hex from Encodeurl with the same key, or Decodeurl throws. The method
        // returns false when the decrypted text contains str.
        string temp = Decodeurl(output, "YOUR_DES_KEY");
        if ((temp.IndexOf(str)) > -1)
        {
            return false;
        }
        return true;
    }

    //自动内联
    public static string GetInnertLink(string htmlcode, string keyword, string title, string url, string target, int num)
    {
        string doclink = htmlcode;
        string doclinkLow = doclink.ToLower();
        string str = "";
        int start = 0;
        int cunt = 0;
        int pstart = 0;
        int pend = 0;
        int sstart = 0;
        // num caps how many occurrences are wrapped; 0 means no practical cap, since the count
        // cannot exceed the text length.
        if (num == 0)
        {
            num = htmlcode.Length;
        }
        // doclinkLow is the lowercase copy used for matching. It is rebuilt after each insertion
        // so its indices stay aligned with doclink.
        while (cunt < num && start <= doclink.Length)
        {
            if (doclinkLow.IndexOf(keyword.ToLower(), start) > -1)
            {
                pstart = doclinkLow.IndexOf(keyword.ToLower(), start);
                pend = pstart;
                // Walks back from the match to the nearest < after start, skipping <! tags; pend
                // is -1 when none is found.
                do
                {
                    pend = pend > start ? doclinkLow.LastIndexOf("<", pend - 1, pend - start) : -1;
                }
                while (pend != -1 && doclinkLow.Substring(pend + 1, 1) == "!");
                // sstart is the nearest > after start. A < after it (pend > sstart) means the
                // keyword sits inside an open tag and is skipped.
                sstart = pstart > start ? doclinkLow.LastIndexOf(">", pstart - 1, pstart - start) : -1;
                if (pend <= sstart)
                {
                    pend = pstart > start ? doclinkLow.LastIndexOf("<", pstart - 1, pstart - start) : -1;
                    if (pend != -1 && doclinkLow.Substring(pend + 1, 1) != "!")
                    {
                        // A nearest tag whose name starts with a, or is img, means the keyword is
                        // already inside link or image content.
                        if (doclinkLow.Substring(pend + 1, 1) == "a" || doclinkLow.Substring(pend + 1, 3) == "img")
                        {
                            start = pstart + keyword.Length;
                        }
                        else
                        {
                            str = doclink.Substring(pstart, keyword.Length);
                            doclink = doclink.Remove(pstart, keyword.Length);
                            // Wraps the original-case text, e.g. news becomes <a href='u'
                            // title='t' target='_self'>news</a>, then resumes searching after the
                            // inserted </a>.
                            doclink = doclink.Insert(pstart, "<a href='" + url + "' title='" + title + "' target='" + target + "'>" + str + "</a>");
                            doclinkLow = doclink.ToLower();
                            start = doclink.IndexOf("</a>", pstart) + 4;
                            cunt = cunt + 1;
                        }
                    }
                    else if ((sstart = pstart > start ? doclinkLow.LastIndexOf(">", pstart - 1, pstart - start) : -1) != -1)
                    {
                        // Reached when the nearest < is a <! tag or there is none. The match is
                        // skipped when the first < from start begins <~~.
                        if (doclinkLow.Substring(doclinkLow.IndexOf('<', start) + 1, 2) == "~~")
                        {
                            start = pstart + keyword.Length;
                        }
                        else
                        {
                            str = doclink.Substring(pstart, keyword.Length);
                            doclink = doclink.Remove(pstart, keyword.Length);
                            doclink = doclink.Insert(pstart, "<a href='" + url + "' title='" + title + "' target='" + target + "'>" + str + "</a>");
                            doclinkLow = doclink.ToLower();
                            start = doclink.IndexOf("</a>", pstart) + 4;
                            cunt = cunt + 1;
                        }
                    }
                    else
                    {
                        str = doclink.Substring(pstart, keyword.Length);
                        doclink = doclink.Remove(pstart, keyword.Length);
                        // No > lies between start and the match, so it is wrapped, with ?id=
                        // appended to url in this branch.
                        doclink = doclink.Insert(pstart, "<a href='" + url + "?id=' title='" + title + "' target='" + target + "'>" + str + "</a>");
                        doclinkLow = doclink.ToLower();
                        start = doclink.IndexOf("</a>", pstart) + 4;
                        cunt = cunt + 1;
                    }
                }
                else
                {
                    start = pstart + keyword.Length;
                }
            }
            else
            {
                // Moving start past the end stops the loop when no further match exists.
                start = doclinkLow.Length + 1;
            }
        }
        return (doclink);
    }

    //URL地址加密
    public static string Encodeurl(string str, string key)//加密字符串
    {
        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        // Key and IV are both the first eight ASCII characters of key, so a shorter key makes
        // Substring throw.
        DES.Key = System.Text.Encoding.ASCII.GetBytes(key.Substring(0, 8));
        DES.IV = System.Text.Encoding.ASCII.GetBytes(key.Substring(0, 8));
        byte[] Buffer = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(str);
        System.IO.MemoryStream mst = new System.IO.MemoryStream();
        CryptoStream cs = new CryptoStream(mst, DES.CreateEncryptor(), CryptoStreamMode.Write);
        cs.Write(Buffer, 0, Buffer.Length);
        cs.FlushFinalBlock();
        StringBuilder ret = new StringBuilder();
        // Each ciphertext byte becomes two uppercase hex digits. Padding fills whole 8-byte
        // blocks, so even an empty string gives 16 characters.
        foreach (byte b in mst.ToArray())
        {
            ret.AppendFormat("{0:X2}", b);
        }
        mst.Close();
        return ret.ToString();
    }

    //URL地址解密
    public static string Decodeurl(string str, string key)//解密字符串
    {
        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        DES.Key = System.Text.Encoding.ASCII.GetBytes(key.Substring(0, 8));
        DES.IV = System.Text.Encoding.ASCII.GetBytes(key.Substring(0, 8));
        // Reads two hex digits per byte. A trailing odd character is ignored, and non-hex text
        // makes Convert.ToInt32 throw.
        byte[] Buffer = new byte[str.Length / 2];
        for (int i = 0; i < str.Length / 2; i++)
        {
            int num = Convert.ToInt32(str.Substring(i * 2, 2), 16);
            Buffer[i] = (byte)num;
        }
        System.IO.MemoryStream mst = new System.IO.MemoryStream();
        CryptoStream cs = new CryptoStream(mst, DES.CreateDecryptor(), CryptoStreamMode.Write);
        cs.Write(Buffer, 0, Buffer.Length);
        // Padding is checked and removed here, so a wrong key or altered text can throw a
        // CryptographicException.
        cs.FlushFinalBlock();
        mst.Close();
        // MemoryStream.ToArray still returns the data after Close.
        return System.Text.Encoding.GetEncoding("UTF-8").GetString(mst.ToArray());
    }
}
