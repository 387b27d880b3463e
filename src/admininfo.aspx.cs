/*
 * Shows a paged admin list of c_ad records filtered by type n and optional title keywords, and
 * lets the signed-in admin batch-delete their own records. Every request first checks the admin
 * cookie through conn.Countadmin and then checks n against Clean.Admincode before anything else
 * runs. On first load Page_Load builds a WHERE clause and hands it to conn.Adminlist, which fills
 * Repeater1 and the pager label fenye. Repeater1_ItemCreated formats each row. Submit2 deletes
 * checked rows with their image rows and files, and Button1 reloads the page with the search terms
 * in the query string.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

public class admin_admininfo : System.Web.UI.Page
{
    /// <summary>
    /// Shared by Page_Load (Countadmin, Adminlist) and Submit2_ServerClick, which opens it, runs
    /// commands on conn.conn and closes it after the loop.
    /// </summary>
    Conn conn = new Conn();
    /// <summary>
    /// Set once per repeater row inside the delete loop, so it only ever holds the current row's
    /// checkbox state.
    /// </summary>
    protected bool IsChecked;
   

    protected void Page_Load(object sender, EventArgs e)
    {
        //每次请求（含回发）都检查登录与权限，不通过（或没有 n）即结束响应
        if (Request.Cookies["admin"] == null || conn.Countadmin(Server.UrlDecode(Clean.Encode(Request.Cookies["admin"].Value.ToString()))) == 0)
        {
            // Setting top.location sends the whole window to login.aspx, even when this page sits
            // in a frame, and Response.End stops the rest of the handler.
            Response.Write("<script language=\"Javascript\">top.location.href='login.aspx';</script>");
            Response.End();
        }
        // Only n values 1, 2 and 3 get past this chain, and any other value or a missing n goes to
        // right.aspx. For 1 to 3, a true result from Clean.Admincode for the admincode cookie and
        // that n's code also sends the user to right.aspx.
        if (Request.QueryString["n"] == "1")
        {
            if (Clean.Admincode(Request.Cookies["admincode"].Value, "1848"))
            {
                Jscript.Url("right.aspx");
                Response.End();
            }
        }
        else if (Request.QueryString["n"] == "2")
        {
            if (Clean.Admincode(Request.Cookies["admincode"].Value, "148"))
            {
                Jscript.Url("right.aspx");
                Response.End();
            }
        }
        else if (Request.QueryString["n"] == "3")
        {
            if (Clean.Admincode(Request.Cookies["admincode"].Value, "548"))
            {
                Jscript.Url("right.aspx");
                Response.End();
            }
        }
        else
        {
            Jscript.Url("right.aspx");
            Response.End();
        }
        // On postback the repeater items come back from view state rather than a new query, and
        // the delete handler depends on that to read the checkboxes.
        if (!Page.IsPostBack)
        {
            string sql1 = "";

            if (Request.QueryString["keywords"] == null)
            {
                string n = Clean.Encode(Request.QueryString["n"].ToString());
                // For n = 3 this gives " Where c_ad_type='3' order by c_ad_id desc".
                sql1 = " Where c_ad_type='" + SqlText(n) + "' order by c_ad_id desc";
            }
            else
            {
                string keywords = Server.UrlDecode(Clean.Encode(Request.QueryString["keywords"].ToString()));
                // Puts the decoded search text back in the box so the user sees the current
                // filter.
                this.keywords.Text = keywords;
                string n = Clean.Encode(Request.QueryString["n"].ToString());
                sql1 = " Where c_ad_type='" + SqlText(n) + "' and c_ad_title like '%" + SqlText(keywords) + "%' order by c_ad_id desc";
            }

            int thisPageNO;
            if (System.Web.HttpContext.Current.Request.QueryString["page"] != null)
            {
                try
                {
                    // A non-numeric value such as page=abc throws here and falls back to page 1.
                    thisPageNO = Convert.ToInt32(System.Web.HttpContext.Current.Request.QueryString["page"]);
                }
                catch
                {
                    thisPageNO = 1;
                }
            }
            else
            {
                thisPageNO = 1;
            }
            // The base URL carries n and keywords, so the paging links keep the same filter.
            conn.Adminlist(Repeater1, fenye, "select * from c_ad" + sql1, "admininfo.aspx?n=" + Server.UrlEncode(Clean.Encode(Request.QueryString["n"].ToString())) + (Request.QueryString["keywords"] == null ? "" : "&keywords=" + Server.UrlEncode(Request.QueryString["keywords"])), thisPageNO);
            // When the user cancels the dialog, the handler returns false and the form is not
            // submitted.
            Submit2.Attributes.Add("onclick", "return confirm('真的要批量删除吗?');");

        }
    }

    /// <summary>
    /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
    /// O'Neil becomes O''Neil. A null input returns null, which concatenates as empty text.
    /// </summary>
    private static string SqlText(string value)
    {
        if (value == null)
        {
            return null;
        }
        return value.Replace("'", "''");
    }

    protected void Repeater1_ItemCreated(Object sender, RepeaterItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            DataRowView rowview = (DataRowView)e.Item.DataItem;
            Label neirong = (Label)e.Item.FindControl("c_ad_content");
            Label id = (Label)e.Item.FindControl("id");
            Label time = (Label)e.Item.FindControl("c_ad_homeurl");
            Label state = (Label)e.Item.FindControl("c_ad_state");



            // On postback, items are recreated without a DataItem, so this check skips formatting
            // that has no row to read.
            if (rowview != null)
            {
                id.Text = rowview["c_ad_id"].ToString();

                // The non-greedy pattern strips each tag separately, so "<p>abc</p>" becomes
                // "abc". Only the first 150 characters of the remaining text are kept.
                if (System.Text.RegularExpressions.Regex.Replace(Clean.Decode(rowview["c_ad_content"].ToString()), "<.*?>", "").Length > 150)
                {
                    neirong.Text += System.Text.RegularExpressions.Regex.Replace(Clean.Decode(rowview["c_ad_content"].ToString()), "<.*?>", "").Substring(0, 150);
                }
                else
                {
                    neirong.Text += System.Text.RegularExpressions.Regex.Replace(Clean.Decode(rowview["c_ad_content"].ToString()), "<.*?>", "");
                }
                time.Text = Convert.ToDateTime(rowview["c_ad_homeurl"].ToString()).ToShortDateString();
                // Dates strictly after today show 正常 (normal), and today or earlier show 过期
                // (expired).
                if (DateTime.Compare(Convert.ToDateTime(rowview["c_ad_homeurl"].ToString()), DateTime.Today) > 0)
                {
                    state.Text = @"<font COLOR=red>正常</font>";
                }
                else
                {
                    state.Text = @"<font COLOR=red>过期</font>";
                }
            }
        }
    }
    protected void Submit2_ServerClick(object sender, EventArgs e)
    {
        string admin = Server.UrlDecode(Clean.Encode(Request.Cookies["admin"].Value.ToString()));
        // One connection is opened for the whole loop and closed after every checked row is
        // handled.
        conn.ConnOpen();
        foreach (RepeaterItem rItem in Repeater1.Items)
        {
            IsChecked = ((HtmlInputCheckBox)rItem.FindControl("Checkbox1")).Checked;
            HtmlInputHidden hif = (HtmlInputHidden)rItem.FindControl("hiddenField1");
            // The hidden field holds the record id, and parsing it to int means only a number is
            // put into the SQL.
            int c_id = Convert.ToInt32(hif.Value.ToString());
            if (IsChecked)
            {
                OleDbCommand command = new OleDbCommand("DELETE * from [c_ad] WHERE [c_ad_id] = " + c_id + " and [c_ad_admin] = '" + SqlText(admin) + "'", conn.conn);
                command.ExecuteNonQuery();


                //只删本人名下（下面将删除记录的）图片文件
                string sqlw = "select * from [c_ad_img] WHERE [c_ad_id] = " + c_id + " and [c_ad_admin] = ?";
                // The image paths are read before the image rows are deleted, because the files
                // can only be found from those rows.
                OleDbCommand objCommandw = new OleDbCommand(sqlw, conn.conn);
                objCommandw.Parameters.AddWithValue("@c_ad_admin", admin);
                OleDbDataAdapter adaw = new OleDbDataAdapter();
                adaw.SelectCommand = objCommandw;
                DataSet dsw = new DataSet();
                adaw.Fill(dsw, "aa");
                if (dsw.Tables["aa"].Rows.Count != 0)
                {
                    for (int i = 0; i < dsw.Tables["aa"].Rows.Count; i++)
                    {
                        // Each stored path is mapped to a server file path and the file is
                        // removed.
                        File.Delete(Server.MapPath(dsw.Tables["aa"].Rows[i]["c_shangchuan"].ToString()));
                    }
                }

                OleDbCommand command1 = new OleDbCommand("DELETE * from [c_ad_img] WHERE [c_ad_id] = " + c_id + " and [c_ad_admin] = '" + SqlText(admin) + "'", conn.conn);
                command1.ExecuteNonQuery();



            }
        }
        conn.ConnClose();
        // Reloads the same URL so the list is bound again without the deleted records.
        Jscript.Url(Request.Url.AbsoluteUri);
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string URL;
        if (Request.QueryString["n"] == null)
        {
            // Clearing the box searches with empty keywords, which matches every title of the
            // current type.
            URL = "admininfo.aspx?keywords=" + Server.UrlEncode(Clean.Encode(keywords.Text.ToString()));
        }
        else
        {
            URL = "admininfo.aspx?keywords=" + Server.UrlEncode(Clean.Encode(keywords.Text.ToString())) + "&n=" + Clean.Encode(Request.QueryString["n"]);
        }

        Jscript.Url(URL);
    }
    
    protected global::System.Web.UI.WebControls.TextBox keywords;
    
    protected global::System.Web.UI.WebControls.Button Button1;
    
    protected global::System.Web.UI.WebControls.Repeater Repeater1;
    
    protected global::System.Web.UI.WebControls.Label fenye;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputSubmit Submit2;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
