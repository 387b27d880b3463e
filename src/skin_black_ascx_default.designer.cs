public partial class skin_black_ascx_default {

    protected global::System.Web.UI.WebControls.Label listinfo;

    protected global::System.Web.UI.WebControls.Label listnews;

    protected global::System.Web.UI.WebControls.Label listbbs;

    protected global::System.Web.UI.WebControls.Label link;
}
