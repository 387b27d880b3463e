/*
 * Streams a product thumbnail. The product row whose id column equals the id query value gives the
 * stored picture name in picrul. That name is resolved under /config/upload/ and passed to
 * CreateThumbnail together with the requested width and height and the "image/gif" type.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
public partial class web_spic : System.Web.UI.Page
{
    Conn Conn = new Conn();
    /// <summary>
    /// Supplies CreateThumbnail, the only use of this field.
    /// </summary>
    Publicconfig publicconfig = new Publicconfig();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            if (Request.QueryString["id"] == null)
            {
                // Without an id the request is sent to /default.aspx and no picture is produced.
                Jscript.Url("/default.aspx");
            }
            else
            {
                int id = Convert.ToInt32(Clean.Encode(Request.QueryString["id"].ToString()));
                // Width and height are required as well; a missing or non-numeric value throws
                // here, outside any try.
                int width = Convert.ToInt32(Clean.Encode(Request.QueryString["width"].ToString()));
                int height = Convert.ToInt32(Clean.Encode(Request.QueryString["height"].ToString()));
                string imageurl = "";
                // This query matches the id column, not src as on the product page.
                Conn.Xiandatadr("select top 1 * from SKPz_Product where id = "+id);
                try
                {
                    // If no row matches, imageurl stays as initialised.
                    if (Conn.dr.Read())
                    {
                        imageurl = Conn.dr["picrul"].ToString();
                    }
                    Conn.dr.Close();
                    Conn.ConnClose();
                }
                catch
                {
                    // The catch only closes the reader and connection; the thumbnail call below
                    // still runs.
                    Conn.dr.Close();
                    Conn.ConnClose();
                }
                publicconfig.CreateThumbnail(width, height, Server.MapPath("/config/upload/"+imageurl), "image/gif");
            }
        }
    }
}
