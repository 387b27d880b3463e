/*
 * Produces a thumbnail of a site image at the requested width and height using
 * Publicconfig.CreateThumbnailb.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class web_vpic : System.Web.UI.Page
{
    Publicconfig pc = new Publicconfig();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            if (Request.QueryString["vpv"] == null)
            {
                Jscript.Url("/default.aspx");
                return;
            }
            string imgurl = Clean.Encode(Request.QueryString["vpv"].ToString().Replace("@", ",").Replace("$", "/").Replace("#", ""));

            // w and h are required; if either is missing or not numeric, this throws and nothing
            // here catches it.
            int w = Convert.ToInt32(Clean.Encode(Request.QueryString["w"].ToString()));
            int h = Convert.ToInt32(Clean.Encode(Request.QueryString["h"].ToString()));
            pc.CreateThumbnailb(w, h, Server.MapPath("/" + imgurl), "3");

        }
    }
}
