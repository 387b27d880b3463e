/*
 * Admin page that adds one row to Product_class. Every request, postbacks included, first passes
 * the admin and admincode cookie checks, and the first load fills classid and classfather. On
 * submit, each form value goes through Clean.Encode, the values become one Product_class row, and
 * the browser returns to this page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class admin_addclass : System.Web.UI.Page
{
    Conn MyConn = new Conn();
    List Ls = new List();
    protected void Page_Load(object sender, EventArgs e)
    {
        //每次请求（含回发）都检查登录与权限，不通过即结束响应
        if (Request.Cookies["admin"] == null || MyConn.Countadmin(Server.UrlDecode(Clean.Encode(Request.Cookies["admin"].Value.ToString())))==0)
        {
            Response.Write("您没有权限查看本页面！");
            Response.End();
            return;
        }
        // A true result from Clean.Admincode with the key "addclass" sends the browser to
        // login.aspx and stops the page.
        if (Clean.Admincode(Request.Cookies["admincode"].Value,"addclass"))
        {
            Jscript.Url("login.aspx");
            Response.End();
            return;
        }
        // Filling only on the first load lets the choice made in classfather survive the postback
        // that reaches Submit1_ServerClick.
        if (!Page.IsPostBack)
        {
            Ls.Listclass(classid, "");
            Ls.Listtype(classfather);
        }
    }
    protected void Submit1_ServerClick(object sender, EventArgs e)
    {
       string name=Clean.Encode(classname.Value.ToString());
       string keywords=Clean.Encode(classkeywords.Value.ToString());
       string description=Clean.Encode(classdescription.Value.ToString());
       // The selected value of classfather becomes the new row's classpid.
       string fatherclassid = Clean.Encode(classfather.SelectedValue.ToString());
       MyConn.Cmd("Insert into Product_class (classname,classword,classinfo,classpid) values ('" + name + "','" + keywords + "','" + description + "','" + fatherclassid + "')");
       Jscript.Alert("添加成功");
       Jscript.Url(Request.Url.AbsoluteUri);
    }
}
