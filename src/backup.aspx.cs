/*
 * Offers two admin actions on the Access database file: launching an external program against it
 * and downloading it. Page_Load checks the admin cookie and the backup permission key on every
 * request before either button handler can run.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Diagnostics;


public partial class admin_backup : System.Web.UI.Page
{
    Conn Conn = new Conn();
    protected void Page_Load(object sender, EventArgs e)
    {
        //每次请求（含回发）都检查登录与权限，不通过即结束响应
        if ((Request.Cookies["admin"] == null) || (Conn.Countadmin(Server.UrlDecode(Clean.Encode(Request.Cookies["admin"].Value.ToString()))) == 0))
        {
            Response.Write(Welcome.loginagain);
            Response.End();
            return;
        }
        if (Clean.Admincode(Request.Cookies["admincode"].Value, "backup"))
        {
        	Jscript.Url("right.aspx");//地址跳转
            Response.End();
        }
    }
    protected void Submit2_ServerClick(object sender, EventArgs e)//开始备份
    {
        try
        {
            string program = Conn.accessString;
            // Takes the program path from Conn.accessString by dropping its first character and
            // its last six. For example, a 10-character string keeps the characters at indexes 1
            // to 3. A string shorter than 7 characters throws and ends in the catch.
            program = program.Substring(1, program.Length - 7);
            string Fpath = "/data/#" + Server.MapPath("../data/#dorvitra.mdb");
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = program;
            startInfo.Arguments = Fpath;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.WorkingDirectory = Server.MapPath("../data/");
            Process process = new Process();
            process.StartInfo = startInfo;
            // Start returns without waiting for the process, so the success alert only means the
            // process launched; a failure to start goes to the catch.
            process.Start();
            Jscript.Alert("备份成功！");
            Jscript.Url(Request.Url.AbsoluteUri);
        }
        catch
        {
            Jscript.Alert("备份失败，请确认Access数据库是否关闭！");
            Jscript.Url(Request.Url.AbsoluteUri);
        }
    }
    protected void Submit3_ServerClick(object sender, EventArgs e)//开始下载
    {
        Response.ContentType = "application/x-zip-compressed";
        Response.AddHeader("Content-Disposition", "attachment;filename=M.Net+\u5206\u7C7B\u4FE1\u606F\u53D1\u5E03\u7CFB\u7EDF\u4E13\u4E1A\u7248["+DateTime.Now.ToShortDateString() +"].zip");
        String filepath = Server.MapPath("../data/#dorvitra.mdb");
        // TransmitFile streams the file from disk without buffering it in memory. Response.End
        // stops the page from adding its own markup to the download.
        Response.TransmitFile(filepath);
        Response.End();
    }
}
