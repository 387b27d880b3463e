/*
 * Shows a message form for one service level, chosen by the query parameter xxx. On first load it
 * reads the skin setting, loads the shared header control, fills the level drop-down and shows
 * that level's info text. On submit it checks the typed code against Session["chednum"] and saves
 * the message to guestbook. It then looks up the selected level's email in onlineset and mails the
 * message there. The submit paths and the level change all point back to web-bbs.aspx with the
 * current level in xxx.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.OleDb;

public class web_bbs : System.Web.UI.Page
{
    /// <summary>
    /// Skin folder name from the skin app setting; it is the first path segment of the header
    /// control path.
    /// </summary>
    public string skin
    {
        get
        {
            return _skin;
        }
        set
        {
            _skin = value;
        }
    }
    /// <summary>
    /// Holds titlenub of the selected onlineset row, set only when that row is found.
    /// </summary>
    public string online
    {
        get
        {
            return _online;
        }
        set
        {
            _online = value;
        }
    }
    public string siteurl
    {
        get
        {
            return _siteurl;
        }
        set
        {
            _siteurl = value;
        }
    }
    public string website
    {
        get
        {
            return _website;
        }
        set
        {
            _website = value;
        }

    }


    private string _skin = null;
    private string _online = null;
    private string _siteurl = null;
    private string _website = null;

    /// <summary>
    /// Shared by Page_Load and Button1_Click; its dr reader and conn connection are closed by hand
    /// after each use.
    /// </summary>
    private Conn db = new Conn();//实例化conn

    List list = new List();//实例化上线级别的APP层类

    protected PlaceHolder Ph1;
    protected DropDownList onlinetitle;
    protected Label onlinetext;
    protected HiddenField email;
    protected DropDownList bbstype;
    protected TextBox bbstitle;
    protected TextBox bbsuser;
    protected TextBox bbstel;
    protected TextBox bbsemail;
    protected TextBox bbstext;
    protected TextBox yan;
    protected Button Button1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // This sits outside the try below, so a missing skin key is not caught by that
            // handler.
            System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(System.Web.HttpContext.Current.Request.ApplicationPath);
            System.Configuration.AppSettingsSection appconfig = config.AppSettings;
            this.skin = appconfig.Settings["skin"].Value;
            this.siteurl = Request.Url.Host;
            this.website = Powered.website();
            // For a skin value of "default" this loads "~/default/web-head.ascx".
            Ph1.Controls.Add(this.TemplateControl.LoadControl("~/" + skin + "/web-head.ascx"));//动态加载公用模板
            list.Listonline(onlinetitle, "select * from onlineset");//调用绑定上线级别属性值以及内容方法
            try
            {
                // A missing xxx makes QueryString return null, so ToString throws; a non-numeric
                // value makes ToInt32 throw. Both go to the catch, leaving onlinetext unset.
                int id = Convert.ToInt32(Clean.Encode(Request.QueryString["xxx"].ToString()));//接收参数
                onlinetitle.SelectedValue = id.ToString();//选择对应的级别
                db.Xiandatadr("select * from onlineset where id=" + id);
                if (db.dr.Read())
                {
                    this.online = db.dr["titlenub"].ToString();
                    // Pipe characters in info act as line breaks: "a|b" renders as "a<br>b".
                    if (db.dr["info"].ToString() == "")
                    {
                        onlinetext.Text = "请与我们联系";
                    }
                    else
                    {
                        onlinetext.Text = db.dr["info"].ToString().Replace("|", "<br>");
                    }
                    // The hidden field gets the value returned by Clean.Encodeurl, not the raw
                    // address.
                    email.Value = Clean.Encodeurl(db.dr["email"].ToString(), "YOUR_DES_KEY");
                }
                db.dr.Close();
                db.ConnClose();

            }
            catch
            {
                // Closes the reader and connection if they were created, so a failure partway
                // through does not leave them open.
                if (db.dr != null) db.dr.Close();
                if (db.conn != null) db.ConnClose();
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // A missing session code is handled like a wrong one; otherwise the typed text must equal
        // the stored code exactly.
        if (Session["chednum"] == null)
        {
            Jscript.Alert("验证码错");
            Jscript.Url("web-bbs.aspx?xxx=" + onlinetitle.SelectedValue.ToString() + "");
            return;
        }
        else
        {
            if (yan.Text != Session["chednum"].ToString())
            {
                Jscript.Alert("验证码错");
                Jscript.Url("web-bbs.aspx?xxx=" + onlinetitle.SelectedValue.ToString() + "");
                return;
            }
        }


        // Each field goes through Clean.Encode before it is stored and before it goes into the
        // email body.
        string stitle = Clean.Encode(bbstitle.Text.ToString());

        string stype = Clean.Encode(bbstype.SelectedValue.ToString());

        string suser = Clean.Encode(bbsuser.Text.ToString());

        string stel = Clean.Encode(bbstel.Text.ToString());

        string semail = Clean.Encode(bbsemail.Text.ToString());

        string stext = Clean.Encode(bbstext.Text.ToString());

        // Uses the selected item's text, not its value, so guestbook records the level title while
        // the email lookup below uses the id.
        string snum = Clean.Encode(onlinetitle.SelectedItem.Text.ToString());

        db.ConnOpen();
        // OleDb binds ? placeholders by position, so the AddWithValue order must match the column
        // list; the @ names are not used for matching.
        using (OleDbCommand icmd = new OleDbCommand("insert into guestbook(title,username,type,tel,eamil,bbstxt,onlinetitle)values(?,?,?,?,?,?,?)", db.conn))
        {
            icmd.Parameters.AddWithValue("@title", stitle);
            icmd.Parameters.AddWithValue("@username", suser);
            icmd.Parameters.AddWithValue("@type", stype);
            icmd.Parameters.AddWithValue("@tel", stel);
            icmd.Parameters.AddWithValue("@eamil", semail);
            icmd.Parameters.AddWithValue("@bbstxt", stext);
            icmd.Parameters.AddWithValue("@onlinetitle", snum);
            if (db.conn.State != ConnectionState.Open)
            {
                db.conn.Open();
            }
            icmd.ExecuteNonQuery();//留言入库
        }
        //收件地址取所选客服在onlineset中的邮箱
        OleDbCommand ecmd = new OleDbCommand("select email from onlineset where id=?", db.conn);
        // ExecuteScalar returns null when no row matches, and Convert.ToString turns that into an
        // empty string.
        ecmd.Parameters.AddWithValue("@id", onlinetitle.SelectedValue);
        string onlineemail = Convert.ToString(ecmd.ExecuteScalar());
        // The connection is closed here, before the mail is built and sent.
        db.conn.Close();

        //发送邮件
        System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(System.Web.HttpContext.Current.Request.ApplicationPath);

        System.Configuration.AppSettingsSection appconfig = config.AppSettings;

        // The sender address comes from the email app setting.
        string sendmail = appconfig.Settings["email"].Value;

        // With type "A" and title "B", the subject ends in "A:B".
        string emailtitle = "您好，有客户来电！客户主题:  " + stype + ":" + stitle;

        string emailtext = "";

        emailtext = emailtext + "您好，网站：" + appconfig.Settings["website"].Value + " 上留言给您！<br><br>";

        emailtext = emailtext + "客服主题： " + stype + ":" + stitle + "<br>";

        emailtext = emailtext + "客户姓名： " + suser + "<br>";

        emailtext = emailtext + "客户电话： " + stel + "<br>";

        emailtext = emailtext + "客户邮箱： " + semail + "<br>";

        emailtext = emailtext + "留言时间： " + stext + "<br><br>";

        string webname = "尊敬的客服：" + appconfig.Settings["website"].Value;

        string emailname = onlinetitle.SelectedItem.Text.ToString();

        Imail jxmail = new Imail();

        // Receives the configured sender, the looked-up recipient, the subject, the HTML body with
        // <br> breaks, and the webname and emailname strings.
        jxmail.sendemail(sendmail, onlineemail, emailtitle, emailtext, webname, emailname);

        Jscript.Alert("我们会尽快来电，请耐心等待！");

        Jscript.Url("web-bbs.aspx?xxx=" + onlinetitle.SelectedValue.ToString() + "");
    }
    /// <summary>
    /// Response.Redirect issues a fresh GET, so Page_Load runs its first-load branch again for the
    /// new level.
    /// </summary>
    protected void onlinetitle_SelectedIndexChanged(object sender, EventArgs e)
    {
        //点击切换客服重定向页面
        Response.Redirect("web-bbs.aspx?xxx=" + onlinetitle.SelectedValue.ToString() + "");
    }
}
