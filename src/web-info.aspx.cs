/*
 * Shows one article chosen by the numeric id query parameter. On first load it reads the skin
 * setting and loads that id's row from article only when theme is 0. It adds one to that article's
 * hits and sets the title, breadcrumb, decoded body and class fields exposed as public properties.
 * It then appends links to other theme-0 articles of the same ClassID to the listnews label. The
 * skin's web-content.ascx control is added last, after the try, so it loads even when the lookup
 * fails.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.OleDb;

public class web_info : System.Web.UI.Page
{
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
    public string classname
    {
        get
        {
            return _classname;
        }
        set
        {
            _classname = value;
        }
    }
    public string infokeywords
    {
        get
        {
            return _infokeywords;
        }
        set
        {
            _infokeywords = value;
        }
    }
    public string infodescription
    {
        get
        {
            return _infodescription;
        }
        set
        {
            _infodescription = value;
        }
    }
    public string infotitle
    {
        get
        {
            return _infotitle;
        }
        set
        {
            _infotitle = value;
        }
    }
    public string classid
    {
        get
        {
            return _classid;
        }
        set
        {
            _classid = value;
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
    /// <summary>
    /// Article body after Clean.Decodehtml.
    /// </summary>
    public string infotext
    {
        get
        {
            return _infotext;
        }
        set
        {
            _infotext = value;
        }
    }
    /// <summary>
    /// Breadcrumb HTML: class name, title and publish date.
    /// </summary>
    public string infostitle
    {
        get
        {
            return _infostitle;
        }
        set
        {
            _infostitle = value;
        }
    }


    private string _skin = null;
    private string _classname = null;
    private string _infokeywords = null;
    private string _infodescription = null;
    private string _infotitle = null;
    private string _classid = null;
    private string _siteurl = null;
    private string _website = null;
    private string _infotext = null;
    private string _infostitle = null;

    /// <summary>
    /// Used for the article query, the hit update and the related-article query, all on its single
    /// conn.
    /// </summary>
    private Conn db = new Conn();//实例化conn

    protected PlaceHolder Ph1;
    protected Label listnews;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(System.Web.HttpContext.Current.Request.ApplicationPath);
            System.Configuration.AppSettingsSection appconfig = config.AppSettings;
            this.skin = appconfig.Settings["skin"].Value;
            this.siteurl = Request.Url.Host;
            this.website = Powered.website();
            try 
            {
            // A missing or non-numeric id goes to the catch, leaving all the properties null.
            int id = Convert.ToInt32(Clean.Encode(Request.QueryString["id"].ToString()));//接收参数
            db.Xiandatadr("select * from article where theme=0 and id="+id);//查询文章子文章中属性为0
            // The update filters on id alone and runs before Read. Hits therefore rise for any
            // existing id, even one whose theme is not 0 and so is not shown.
            OleDbCommand scmd = new OleDbCommand("update article set hits=hits+1 where id=" + id, db.conn);//更新文章的点击量+1
            scmd.ExecuteNonQuery();
                if(db.dr.Read()){
                    infotitle = db.dr["Title"].ToString();
                    // The date uses the server culture's short format. An empty UpdateTime makes
                    // ToDateTime throw, which goes to the catch.
                    this.infostitle = "当前位置：<a href='#'>首页</a>&gt;<a href='#'>" + db.dr["ClassName"].ToString() + "</a>&gt;<a href='#'>" + db.dr["Title"].ToString() + "</a>&nbsp;发布时间：" + Convert.ToDateTime(db.dr["UpdateTime"].ToString()).ToShortDateString();
                    infotext = Clean.Decodehtml(db.dr["contents"].ToString());
                    this.classname = db.dr["ClassName"].ToString();
                    this.classid = db.dr["ClassID"].ToString();
                    // Excludes the current id and sorts by id descending, so higher ids come
                    // first. classid is the string read from the row.
                    OleDbCommand cmd = new OleDbCommand("select Title,id from article where theme=0 and id<>" + id + " and ClassID=" + classid + " order by id desc", db.conn);//查询相关文章
                    OleDbDataAdapter da = new OleDbDataAdapter();
                    da.SelectCommand = cmd;
                    DataSet ds = new DataSet(); 
                    da.Fill(ds,"Orders");
                    // Nothing is appended when there are no related rows. Text is added with += to
                    // whatever the label already holds.
                    if (ds.Tables["Orders"].Rows.Count != 0) {
                        listnews.Text += "<div class='infobottum'>相关"+classname+"</div>";
                            listnews.Text +="<div class='inforonib'>";
                        for (int i = 0; i < ds.Tables["Orders"].Rows.Count; i++)
                        {
                            // Each link is an absolute http URL to web-info.aspx on the current
                            // request host, carrying the row's id.
                            listnews.Text += "<a href='http://" + HttpContext.Current.Request.Url.Host + "/web-info.aspx?id=" + ds.Tables["Orders"].Rows[i]["id"].ToString() + "' >· " + ds.Tables["Orders"].Rows[i]["Title"].ToString() + "</a>";
                        
                        }
                        listnews.Text  +=  "</div>";
                    }
                }
                db.dr.Close();
                db.ConnClose();
            }
            catch{
            if (db.dr != null) db.dr.Close();
            if (db.conn != null) db.ConnClose();
            }
            // Loaded after the properties are set, outside the try, so the template appears even
            // when no article was found.
            Ph1.Controls.Add(this.TemplateControl.LoadControl("~/" + skin + "/web-content.ascx"));//动态加载当前模板
        }
    }
}
