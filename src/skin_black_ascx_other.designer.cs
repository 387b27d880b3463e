public partial class skin_black_ascx_other {

    protected global::System.Web.UI.WebControls.Label listtree;
}
