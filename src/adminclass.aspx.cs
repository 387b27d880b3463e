/*
 * Lets a signed-in administrator list, delete and bulk-edit rows of crm_adminclass. Page_Load
 * first checks the "admin" cookie with Conn.Countadmin and the "admincode" cookie with
 * Clean.Admincode, and depending on the results sends the browser to the site root or to
 * right.aspx. Otherwise, on first load, it fills Repeater1 and the fenye pager for the requested
 * page. Repeater1_ItemCreated sets per-row delete confirmation and the status word. Delete and
 * save handlers then reload the same URL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class admin_adminclass : System.Web.UI.Page {
    Conn Conn = new Conn();


    /// <summary>
    /// Holds the status word of the row currently being created; it is overwritten for each item.
    /// </summary>
    protected string flagtext;
    protected Repeater Repeater1;
    protected Label fenye;
    protected HtmlInputSubmit Submit1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, System.EventArgs e) {
        // A missing cookie short-circuits before its value is read; top.location escapes any
        // frame, and Response.End stops further output.
        if ((Request.Cookies["admin"] == null) || (Conn.Countadmin(Server.UrlDecode(Clean.Encode(Request.Cookies["admin"].Value.ToString()))) == 0)) {
            Response.Write("<script language=javascript type=text/javascript>top.location.href='/'</script>");
            Response.End();
            return;
        }
        if (Clean.Admincode(Request.Cookies["admincode"].Value, "adminclass")) {
            Jscript.Url("right.aspx");
            Response.End();
            return;
        }
        if (!IsPostBack) {
            int i = 1;
            // A missing parameter leaves page 1; a non-numeric one such as "abc" throws and falls
            // back to 1.
            if (HttpContext.Current.Request.QueryString["page"] != null) {
                try {
                    i = Convert.ToInt32(HttpContext.Current.Request.QueryString["page"]);
                } catch {
                    i = 1;
                }
            }
            // Rows sort by orders, and equal orders fall back to id order.
            Conn.Adminlist(Repeater1, fenye, "select * from crm_adminclass order by orders,AdminClassId", "adminclass.aspx", i);
            Submit1.Attributes.Add("onclick", "return Choice('确定更新选中的(此操作不可逆!)')");
        }
    }

    protected void Repeater1_ItemCreated(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e) {
        if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem)) {
            DataRowView rowv = (DataRowView)e.Item.DataItem;
            Button del = (Button)e.Item.FindControl("del");
            del.Attributes.Add("onclick", "return Choice('确定删除?(此操作不可逆!)')");
            // DataItem is only set during data binding, so on postback rebuilds rowv is null and
            // flagtext is left unchanged.
            if (rowv != null) {
                // Example: flag "1" gives the disabled word, "0" the normal word, and any other
                // value an empty string.
                if (rowv["flag"].ToString() == "1") {
                    flagtext = "禁用";
                } else if (rowv["flag"].ToString() == "0") {
                    flagtext = "正常";
                } else {
                    flagtext = "";
                }
            }
        }
    }


    protected void Repeater1_ItemCommand(object source, System.Web.UI.WebControls.RepeaterCommandEventArgs e) {
        int idd = Convert.ToInt32(e.CommandArgument.ToString());
        string st = "select admin_id from crm_admin where AdminClassId=" + idd;
        // Counts staff rows that still reference this class; any count above zero blocks the
        // delete with an alert.
        int RecordCount = Conn.Count(st);
        if (RecordCount > 0) {
            Jscript.Alert("分类下存在员工,不允许删除");
            Jscript.Url(Request.Url.AbsoluteUri);
        } else {
            Conn.Cmd("delete from crm_adminclass where AdminClassId=" + idd + "");
            Jscript.Url(Request.Url.AbsoluteUri);
        }
    }


    protected void Submit1_ServerClick(object sender, System.EventArgs e) {
        Conn.ConnOpen();
        foreach (RepeaterItem Item in Repeater1.Items) {
            HtmlInputHidden AdminClassId = (HtmlInputHidden)Item.FindControl("AdminClassId");
            HtmlInputText ClassName = (HtmlInputText)Item.FindControl("ClassName");
            HtmlInputText flag = (HtmlInputText)Item.FindControl("flag");
            HtmlInputText Description = (HtmlInputText)Item.FindControl("Description");
            HtmlTextArea Power = (HtmlTextArea)Item.FindControl("Power");
            HtmlInputText orders = (HtmlInputText)Item.FindControl("orders");
            // A non-numeric id or orders value throws here, so rows earlier in the loop stay
            // updated and later ones do not.
            int cid = Convert.ToInt32(Clean.Encode(AdminClassId.Value.ToString()));
            string Classname = Clean.Encode(ClassName.Value.ToString());
            string flags = Clean.Encode(flag.Value.ToString());
            string descriptions = Clean.Encode(Description.Value.ToString());
            string powers = Clean.Encode(Power.Value.ToString());
            int order = Convert.ToInt32(Clean.Encode(orders.Value.ToString()));

            // OleDb binds ? placeholders by position, not name, so the AddWithValue calls must
            // keep this column order.
            Conn.comm = new System.Data.OleDb.OleDbCommand("Update crm_adminclass set ClassName=?,flag=?,Description=?,Power=?,orders=? Where AdminClassId=?", Conn.conn);
            Conn.comm.Parameters.AddWithValue("@ClassName", Classname);
            Conn.comm.Parameters.AddWithValue("@flag", flags);
            Conn.comm.Parameters.AddWithValue("@Description", descriptions);
            Conn.comm.Parameters.AddWithValue("@Power", powers);
            Conn.comm.Parameters.AddWithValue("@orders", order);
            Conn.comm.Parameters.AddWithValue("@AdminClassId", cid);
            Conn.comm.ExecuteNonQuery();
        }
        Conn.ConnClose();
        Jscript.Url(Request.Url.AbsoluteUri);
    }
}
