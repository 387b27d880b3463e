/*
 * Admin page for the files under /images/ and the text of /templates/index.html. The first load
 * puts the template into jscode with CRLF turned into LF, and lists /images/ in ListBox1. Submit1
 * saves an upload once it decodes as an image and has an allowed extension. Submit2 writes jscode
 * back to the template, and Submit3 deletes the selected file. Each handler then sends the browser
 * back to this page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.IO;
using System.Text;
public partial class admin_addpic : System.Web.UI.Page
{
    List ls = new List();
    Text T = new Text();
    Conn MyConn = new Conn();
    protected void Page_Load(object sender, EventArgs e)
    {
        //每次请求（含回发）都检查登录与权限，不通过即结束响应
        if (Request.Cookies["admin"] == null || MyConn.Countadmin(Server.UrlDecode(Clean.Encode(Request.Cookies["admin"].Value.ToString())))==0)
        {
            Response.Write("您没有权限查看本页面！");
            Response.End();
            return;
        }
        if (Clean.Admincode(Request.Cookies["admincode"].Value,"addpic"))
        {
            Jscript.Url("login.aspx");
            Response.End();
            return;
        }
        if (!Page.IsPostBack)
        {
            jscode.Value = T.Textpath("/templates/index.html").Replace("\r\n", "\n");
            ls.Listfile(ListBox1, "/images/");
        }
    }
    protected void Submit1_ServerClick(object sender, EventArgs e)
    {
        string filepath = File1.PostedFile.FileName;
        // A client path such as C:\pics\a.png gives a.png; with no backslash, LastIndexOf returns
        // -1 and the whole name is kept.
        string filename = filepath.Substring(filepath.LastIndexOf("\\")+1);
        string endname=Path.GetExtension(filename);//没有扩展名时为空
        // Commas around each entry and around the looked-up extension make the match exact:
        // ",.png," is found, while ",.pn," or an empty extension (",,") is not.
        string allendname=",.jpg,.JPG,.gif,.GIF,.png,.PNG,";
        /*验证图片文件合法性*/
        try
        {
            System.IO.Stream fs = File1.PostedFile.InputStream;
            // Decoding with System.Drawing is the content check; input that is not a decodable
            // image throws and ends in the catch.
            System.Drawing.Image uploadImage = System.Drawing.Image.FromStream(fs);
            if (uploadImage.Width * uploadImage.Height < 1)
            {
                Jscript.Alert("上传文件不是正确的图片格式");
                uploadImage.Dispose();
                return;
            }
            uploadImage.Dispose();
        }
        catch
        {
            Jscript.Alert("上传文件不是正确的图片格式");
            return;
        }
        // The extension test comes only after decoding succeeds and is case-sensitive, so ".Png"
        // is rejected.
        if (allendname.IndexOf("," + endname + ",") < 0)
        {
            Jscript.Alert("只允许图片文件上传，文件格式必须是" + allendname + "格式！");
            Jscript.Url(Request.Url.AbsoluteUri);
            return;
        }
        // The file is saved in /images/ under the name taken from the client path.
        File1.PostedFile.SaveAs(Server.MapPath("/images/" + filename));
        Jscript.Url(Request.Url.AbsoluteUri);
    }
    protected void Submit2_ServerClick(object sender, EventArgs e)
    {
        string fullfilename = Server.MapPath("/templates/index.html");
        // Passing false replaces the file instead of appending, and Encoding.Default writes in the
        // server's ANSI code page.
        StreamWriter objstreamwriter = new StreamWriter(fullfilename, false, System.Text.Encoding.Default);
        // LF is turned back into CRLF, reversing the conversion done on load.
        objstreamwriter.Write(jscode.Value.Replace("\n", "\r\n"));
        objstreamwriter.Close();
        Jscript.Url(Request.Url.AbsoluteUri);
    }
    protected void Submit3_ServerClick(object sender, EventArgs e)
    {
        // With nothing selected the page only reloads and no file is touched.
        if (ListBox1.SelectedValue == "")
        {
            Jscript.Url(Request.Url.AbsoluteUri);
            return;
        }
        System.IO.File.Delete(Server.MapPath("/images/" + ListBox1.SelectedValue.ToString()));
        Jscript.Url(Request.Url.AbsoluteUri);
    }
}
