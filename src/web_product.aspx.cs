/*
 * Shows one product page. The product row whose src equals the id query value fills the title,
 * text and category properties, and its Integral column is raised by one on every first load.
 * Using the product's category (ssort), a second query finds the nearest earlier product in that
 * category and writes it as a link block into the listproduct control. Reader and connection are
 * closed on both paths before the skin's product control is added to Ph1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Web.Configuration;
using System.Web.SessionState;
using System.Data.OleDb;

public partial class web_product : System.Web.UI.Page
{
    public string skin { get; set; }
    public string classname { get; set; }
    public string infokeywords { get; set; }
    public string infodescription { get; set; }
    public string infotitle { get; set; }
    public string classid { get; set; }
    public string siteurl { get; set; }
    public string website { get; set; }
    public string infotext { get; set; }
    public string infostitle { get; set; }
    Conn Conn = new Conn();
    
    //加载
    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            System.Configuration.Configuration rootWebConfig = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(System.Web.HttpContext.Current.Request.ApplicationPath);
            System.Configuration.AppSettingsSection app = (System.Configuration.AppSettingsSection)rootWebConfig.GetSection("appSettings");
            skin = app.Settings["skin"].Value;//皮肤
            siteurl = Request.Url.Host;//URL
            website = Powered.website();//网站名称
            try
            {
                // A missing or non-numeric id throws here; the catch leaves the fields empty.
                int id = Convert.ToInt32(Clean.Encode(Request.QueryString["id"].ToString()));
                // Opens the reader on Conn.conn; the UPDATE below runs on that same open
                // connection.
                Conn.Xiandatadr("select * from SKPz_Product where src = " + id);
                //更新点击数
                OleDbCommand cmd3 = new OleDbCommand("UPDATE SKPz_Product SET Integral = Integral + 1 Where src=" + id, Conn.conn);
                cmd3.ExecuteNonQuery();
                // Only the first row is used; src is taken to identify a single product.
                if (Conn.dr.Read())
                {
                    infotitle = Conn.dr["Name"].ToString();
                    // The stored title joins three columns with "--", for example "Lamp--A12--35".
                    infostitle = Conn.dr["Name"] + "--" + Conn.dr["productcode"] + "--" + Conn.dr["price"];
                    // The explain column is stored encoded and is decoded back to HTML for
                    // display.
                    infotext = Clean.Decodehtml(Conn.dr["explain"].ToString());
                    classname = Conn.dr["Name"].ToString();
                    // ssort holds the product's category and is reused as the parameter of the
                    // related-product query.
                    classid = Conn.dr["ssort"].ToString();

                    //下方关联产品--产品
                    OleDbCommand cmd2 = new OleDbCommand("select * from SKPz_Product where src =(select max(src) from SKPz_Product where src < " + id + " AND ssort = ?)", Conn.conn);
                    // Only the category goes through the OleDb parameter; id is already an int and
                    // is joined into the text.
                    cmd2.Parameters.AddWithValue("?", classid);
                    OleDbDataAdapter myadapter2 = new OleDbDataAdapter();
                    myadapter2.SelectCommand = cmd2;
                    DataSet myset2 = new DataSet();
                    // The subquery picks the largest src below the current one within the
                    // category: with products 3, 7 and 12 in the category and current src 10, it
                    // returns product 7.
                    myadapter2.Fill(myset2, "ds_table");
                    // With no earlier product in the category the whole related block is left out.
                    if (myset2.Tables["ds_table"].Rows.Count != 0)
                    {
                        listproduct.Text += "<div class='xgph n'><div class='title'><span>" + classname + "关联产品</span></div>";
                        listproduct.Text += "<ul class='spannew'>";
                        for (int j = 0; j < myset2.Tables["ds_table"].Rows.Count; j++)
                        {
                            // Each link points back to this page on the current host, passing the
                            // row's src as id and its id column as classid.
                            listproduct.Text += "<li><a href='http://" + System.Web.HttpContext.Current.Request.Url.Host + "/web_product.aspx?id=" + myset2.Tables["ds_table"].Rows[j]["src"].ToString() + "&classid=" + myset2.Tables["ds_table"].Rows[j]["id"].ToString() + "'>" + myset2.Tables["ds_table"].Rows[j]["Name"].ToString() + "</a></li>";
                        }
                        listproduct.Text += "</ul></div>";
                    }
                }
                // Reached only when every step succeeded; any exception skips to the catch.
                Conn.dr.Close();
                Conn.ConnClose();
            }
            catch
            {
                // Guards allow cleanup when the id parse failed before any reader was opened.
                if (Conn.dr != null) Conn.dr.Close();
                if (Conn.conn != null) Conn.ConnClose();
            }
            // The skin control is added whether the product was found or not.
            Ph1.Controls.Add(LoadControl("/skins/" + skin + "/web_product.ascx"));
        }
    }
}
