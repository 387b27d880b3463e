public partial class skin_black_ascx_listinfo {

    protected global::System.Web.UI.WebControls.Repeater Repeater1;

    protected global::System.Web.UI.WebControls.Label fenye;
}
