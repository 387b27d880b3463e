/*
 * Lets an administrator create an account with ticked role codes, show an existing account's codes
 * in CheckBoxList1, save a changed code set, and delete an account. Page_Load checks every request
 * and fills the role and account lists only on first load. The handlers then run on postbacks
 * against those filled controls. Ticked codes are joined into one string before Conn.Cmd runs, and
 * each button handler ends by passing the current address to Jscript.Url.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class admin_addadmin : System.Web.UI.Page
{
    Conn Conn = new Conn();
    List List = new List();

    protected HtmlInputText adminuser;
    protected HtmlInputText adminpass;
    protected CheckBoxList admincode;
    protected Button Button1;
    protected DropDownList DropDownList1;
    protected ScriptManager ScriptManager1;
    protected CheckBoxList CheckBoxList1;
    protected UpdatePanel UpdatePanel1;
    protected Button Button2;
    protected Button Button3;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        //每次请求（含回发）都检查登录与权限，不通过即结束响应
        if ((Request.Cookies["admin"] == null) ||
            (Conn.Countadmin(Server.UrlDecode(Clean.Encode(Request.Cookies[CTXHp863dhDz0.Res["CTXHp863dhDz.KVE"]].Value.ToString()))) == 0))
        {
            // Reached when the admin cookie is missing or Conn.Countadmin returns 0 for the
            // decoded KVE cookie value; Response.End stops the request here.
            Response.Write(CTXHp863dhDz0.Res["CTXHp863dhDz.WT1"]);
            Response.End();
            return;
        }
        // A true result from Clean.Admincode for the Ig5 cookie and this page's code is the
        // refusal case, answered with the fixed 551 address.
        if (Clean.Admincode(Request.Cookies[CTXHp863dhDz0.Res["CTXHp863dhDz.Ig5"]].Value, CTXHp863dhDz0.Res["CTXHp863dhDz.DI3"]))
        {
            Jscript.Url(CTXHp863dhDz0.Res["CTXHp863dhDz.551"]);
            Response.End();
            return;
        }
        // On postbacks the controls keep their items and ticks from view state, and the handlers
        // below read them.
        if (!Page.IsPostBack)
        {
            List.Listrole(admincode);
            List.Listadmin(DropDownList1, CTXHp863dhDz0.Res["CTXHp863dhDz.DI4"], CTXHp863dhDz0.Res["CTXHp863dhDz.KVE"], CTXHp863dhDz0.Res["CTXHp863dhDz.DI5"]);
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string admincodes = "";
        // Each ticked value is appended followed by the DI7 text, so three ticks give value,
        // separator, value, separator, value, separator.
        for (int i = 0; i < admincode.Items.Count; i++)
        {
            if (admincode.Items[i].Selected)
            {
                admincodes = admincodes + admincode.Items[i].Value + CTXHp863dhDz0.Res["CTXHp863dhDz.DI7"];
            }
        }
        if (admincodes != "")
        {
            // Drops one trailing character, the separator left after the last code; this expects a
            // one-character separator, as the '|' split in DropDownList1_SelectedIndexChanged
            // reads it.
            admincodes = admincodes.Substring(0, admincodes.Length - 1);

            string adminusers = Clean.Encode(adminuser.Value.ToString());
            // Only the hash, made with the algorithm named by the KTR resource, goes into the
            // command, not the typed password.
            string adminpasss = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(Clean.Encode(adminpass.Value), CTXHp863dhDz0.Res["CTXHp863dhDz.KTR"]);

            Conn.Cmd(CTXHp863dhDz0.Res["CTXHp863dhDz.DI8"] + adminusers + CTXHp863dhDz0.Res["CTXHp863dhDz.DI9"] + adminpasss + CTXHp863dhDz0.Res["CTXHp863dhDz.DI9"] + admincodes + CTXHp863dhDz0.Res["CTXHp863dhDz.DIA"]);
            Jscript.Alert(CTXHp863dhDz0.Res["CTXHp863dhDz.DIB"]);
            Jscript.Url(Request.Url.AbsoluteUri);
        }
        else
        {
            Jscript.Alert(CTXHp863dhDz0.Res["CTXHp863dhDz.mvc"]);
            Jscript.Url(Request.Url.AbsoluteUri);
        }
    }    
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Clearing first makes Listrole rebuild the list from scratch, so no tick from the
        // previously chosen account remains.
        CheckBoxList1.Items.Clear();
        List.Listrole(CheckBoxList1);

        string cookielist = "";
        if (DropDownList1.SelectedValue != CTXHp863dhDz0.Res["CTXHp863dhDz.DIC"])
        {//选择的不是请选择登录账号
            try
            {
                Conn.Xiandatadr(CTXHp863dhDz0.Res["CTXHp863dhDz.DID"] + Clean.Encode(DropDownList1.SelectedValue.ToString()) + CTXHp863dhDz0.Res["CTXHp863dhDz.DIF"]);
                if (Conn.dr.Read())
                {
                    cookielist = Conn.dr[CTXHp863dhDz0.Res["CTXHp863dhDz.Ig5"]].ToString();
                }
                Conn.dr.Close();
            }
            catch
            {
                if (Conn.dr != null) Conn.dr.Close();
            }

            // Runs after both the success and the failure path, so the connection is released
            // either way.
            Conn.ConnClose();

            // A stored value such as 3|7 gives the entries 3 and 7, and each matching check box is
            // ticked.
            string[] codelist = cookielist.Split('|');

            for (int i = 0; i < codelist.Length; i++)
            {
                //空的或已不在角色表里的代码没有对应项
                ListItem item = CheckBoxList1.Items.FindByValue(codelist[i]);
                if (item != null) item.Selected = true;
            }
        }
    }
    /// <summary>
    /// Saves the codes ticked in CheckBoxList1 for the account chosen in DropDownList1, joined and
    /// trimmed as in Button1_Click; with nothing ticked no command runs.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {

        string admincodes = "";
        for (int i = 0; i < CheckBoxList1.Items.Count; i++)
        {
            if (CheckBoxList1.Items[i].Selected)
            {
                admincodes = admincodes + CheckBoxList1.Items[i].Value + CTXHp863dhDz0.Res["CTXHp863dhDz.DI7"];
            }
        }
        if (admincodes != "")
        {
            admincodes = admincodes.Substring(0, admincodes.Length - 1);
            Conn.Cmd(CTXHp863dhDz0.Res["CTXHp863dhDz.DIH"] + admincodes + CTXHp863dhDz0.Res["CTXHp863dhDz.DII"] + Clean.Encode(DropDownList1.SelectedValue.ToString()));
            Jscript.Alert(CTXHp863dhDz0.Res["CTXHp863dhDz.DIJ"]);
            Jscript.Url(Request.Url.AbsoluteUri);
        }
        else
        {
            Jscript.Alert(CTXHp863dhDz0.Res["CTXHp863dhDz.mvc"]);
            Jscript.Url(Request.Url.AbsoluteUri);
        }
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        // Conn.Count's result must convert to an int; at exactly 1 the delete is refused with the
        // DIL message, while 0 or 2 and above let it run.
        if (Convert.ToInt32(Conn.Count(CTXHp863dhDz0.Res["CTXHp863dhDz.DIK"])) == 1)
        {
            Jscript.Alert(CTXHp863dhDz0.Res["CTXHp863dhDz.DIL"]);
        }
        else
        {
            Conn.Cmd(CTXHp863dhDz0.Res["CTXHp863dhDz.DIM"] + Clean.Encode(DropDownList1.SelectedValue.ToString()));
            Jscript.Alert(CTXHp863dhDz0.Res["CTXHp863dhDz.DIN"] + DropDownList1.SelectedItem.Text + CTXHp863dhDz0.Res["CTXHp863dhDz.DIO"]);
        }
        Jscript.Url(Request.Url.AbsoluteUri);
    }
}
