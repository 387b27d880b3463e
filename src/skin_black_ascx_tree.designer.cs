public partial class skin_black_ascx_tree {

    protected global::System.Web.UI.WebControls.Label listtree;
}
