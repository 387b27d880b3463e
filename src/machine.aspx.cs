/*
 * Shows one product page. The id from the query string loads the product row, adds one to its view
 * count and fills the public properties that the skin's template reads. It also builds a list of
 * links to other products in the same class. The template from the skin folder named in web.config
 * is loaded whether or not the lookup succeeds.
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
using System.Web.Configuration;

public partial class web_machine : System.Web.UI.Page
{
    public string skin
    { get; set; }
    public string classname
    { get; set; }
    public string infokeywords
    { get; set; }
    public string infodescription
    { get; set; }
    public string infotitle
    { get; set; }
    public string classid
    { get; set; }
    public string siteurl
    { get; set; }
    public string website
    { get; set; }
    public string infotext
    { get; set; }
    public string infostitle
    { get; set; }

    /// <summary>
    /// One Conn per page request; its dr and conn members carry the reader and the connection
    /// through the query, the update and the close calls below.
    /// </summary>
    Conn conn = new Conn();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            Configuration config = WebConfigurationManager.OpenWebConfiguration(System.Web.HttpContext.Current.Request.ApplicationPath);
            AppSettingsSection app = config.AppSettings;
            // A missing skin key makes Value throw here, outside the try, so the page fails
            // instead of falling back to a default skin.
            this.skin = app.Settings["skin"].Value;
            siteurl = Request.Url.Host;
            website = Powered.website();

            try
            {
                // A missing id makes ToString throw and a non-numeric id makes Convert.ToInt32
                // throw; both go to the catch, so the properties stay null and the template still
                // loads.
                int id = Convert.ToInt32(Clean.Encode(Request.QueryString["id"].ToString()));
                conn.Xiandatadr("select* from products where id=" + id);
                // The view counter samount is raised before the reader is advanced, and it runs
                // whether or not a row with this id exists.
                OleDbCommand su = new OleDbCommand("update products set samount=samount+1 where id=" + id, conn.conn);
                su.ExecuteNonQuery();
                if (conn.dr.Read())
                {
                    infotitle = conn.dr["title"].ToString();
                    // For classname Pumps, model X1 and keywords k, this gives "[Pumps]", then the
                    // fixed text, X1, a full-width comma and k.
                    infostitle = "[" + conn.dr["classname"].ToString() + "]致力于为广大民众收集最优化的" + conn.dr["model"].ToString() + "，" + conn.dr["keywords"].ToString();
                    infotext = Clean.Decodehtml(conn.dr["content"].ToString());
                    classname = conn.dr["classname"].ToString();
                    classid = conn.dr["classid"].ToString();
                    // Related items share the current classid, exclude the current id and come
                    // newest first; classid goes into the SQL unquoted, exactly as it was read
                    // from the row.
                    OleDbCommand cmda = new OleDbCommand("select * from products where id<>" + id + " and classid=" + classid + " order by id desc", conn.conn);
                    OleDbDataAdapter da = new OleDbDataAdapter();
                    da.SelectCommand = cmda;
                    DataSet ds = new DataSet();
                    da.Fill(ds, "ds");
                    // The heading and wrapper div are written only when at least one other product
                    // exists, so listproduct stays empty otherwise.
                    if (ds.Tables["ds"].Rows.Count != 0)
                    {
                        listproduct.Text += "<h3 class=\"sider_t text_left\">[热门" + classname + "]</h3>";
                        listproduct.Text += "  <div id=\"recentpcontent\">";
                        for (int i = 0; i < ds.Tables["ds"].Rows.Count; i++)
                        {
                            listproduct.Text = listproduct.Text + "<a  href=\"http://" + System.Web.HttpContext.Current.Request.Url.Host + "/machines/" + ds.Tables["ds"].Rows[i]["id"].ToString() + "/" + ds.Tables["ds"].Rows[i]["id"].ToString() + ".html\">" + ds.Tables["ds"].Rows[i]["title"].ToString() + "</a>";
                        }
                        listproduct.Text += "</div>";
                    }

                }
                conn.dr.Close();
                conn.ConnClose();
            }
            catch
            {
                // The null checks cover a throw that happens before the reader or connection
                // exists, so cleanup runs only for what was opened.
                if (conn.dr != null) conn.dr.Close();
                if (conn.conn != null) conn.ConnClose();

            }
            Ph1.Controls.Add(LoadControl("/templates/" + skin + "/machine_content.ascx"));
        }
    }
}
