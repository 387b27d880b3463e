/*
 * Lists admin rows in a paged Repeater and lets a signed-in user delete a row or save the title of
 * every row at once. Page_Load checks the admin cookie and Clean.Admincode on every request before
 * any handler runs. On first load it reads the page number from the query string and passes the
 * Repeater and pager to Conn.Adminlist. ItemCreated fills each row's date label and title box, and
 * Button1_Click reads the boxes back by control ID, so the template IDs title, yzcode and del must
 * match.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;


public partial class admin_adminonline : System.Web.UI.Page
{
    /// <summary>
    /// This instance is shared by every handler in one request; Button1_Click sets its comm and
    /// uses its conn between ConnOpen and ConnClose.
    /// </summary>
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
        // A true result sends the user to right.aspx instead of this page; adminonline is the key
        // for this page.
        if (Clean.Admincode(Request.Cookies["admincode"].Value, "adminonline"))
        {
        	Jscript.Url("right.aspx");//地址跳转
            Response.End();
            return;
        }
        if (!Page.IsPostBack)//如果不是首次加载
        {
            int pageindex = 1;
            //判断页数 
            if (System.Web.HttpContext.Current.Request.QueryString["page"] != null)
            {
                // A non-numeric page value such as abc makes Convert throw, and the catch falls
                // back to page 1.
                try
                {
                    pageindex = Convert.ToInt32(System.Web.HttpContext.Current.Request.QueryString["page"]);
                }
                catch
                {
                    pageindex = 1;
                }
            }
            //调用函数
            Conn.Adminlist(Repeater1, fenye, "select * from [admin] order by adminid desc", "adminonline.aspx", pageindex);
        }
    }
    protected void Repeater1_ItemCommand(object source, RepeaterCommandEventArgs e)//Repeater中的列表删除
    {
        if (e.CommandName == "Delete")
        {
            // CommandArgument is parsed as an int before it goes into the delete SQL, so a
            // non-numeric value throws here.
            int yzcode = Convert.ToInt32(e.CommandArgument.ToString());
            Conn.Cmd("delete from [admin] where adminid=" + yzcode);
            Jscript.Url(Request.Url.AbsoluteUri);//页面跳转
        }
    }
    protected void Repeater1_ItemCreated(object sender, RepeaterItemEventArgs e)//Repeater中的列表创建
    {
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            // DataItem is set only while the Repeater is data-bound. When rows are rebuilt from
            // view state on a postback it is null, which is why the fields are filled only inside
            // the null check below.
            DataRowView drv = (DataRowView)e.Item.DataItem;
            LinkButton del = (LinkButton)e.Item.FindControl("del");
            Label dates = (Label)e.Item.FindControl("dates");
            HtmlInputText txtTitle = (HtmlInputText)e.Item.FindControl("title");
            //绑定删除的JS
            del.Attributes.Add("onclick", "javascript:return confirm('您确定要删除吗？')");
            //绑定值
            if (drv != null)
            {
            	dates.Text="最后登陆时间："+drv["admindatetime"].ToString()+"";
                txtTitle.Value = drv["title"].ToString();
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)//Repeater中的列表修改
    {
        //开启连接
        Conn.ConnOpen();
        //循环修改
        foreach (RepeaterItem itm in Repeater1.Items)
        {
            HtmlInputHidden txtyzcode = (HtmlInputHidden)itm.FindControl("yzcode");
            HtmlInputText title = (HtmlInputText)itm.FindControl("title");
            //提取数据
            string txttitle = Clean.Encode(title.Value.ToString());
            // The hidden yzcode box holds the row's adminid, which is parsed as an int before it
            // is joined into the SQL text.
            int txtyid = Convert.ToInt32(Clean.Encode(txtyzcode.Value.ToString()));
            //执行
            Conn.comm = new OleDbCommand("update [admin] set title=? where adminid=" + txtyid.ToString() + "", Conn.conn);
            Conn.comm.Parameters.AddWithValue("title", txttitle);
            Conn.comm.ExecuteNonQuery();
        }
        //关闭连接
        Conn.ConnClose();
        // Redirecting to the same URL reloads the list, so the saved titles are shown.
        Jscript.Url(Request.Url.AbsoluteUri);//页面跳转
    }
}
