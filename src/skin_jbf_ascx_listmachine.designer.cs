public partial class skin_jbf_ascx_listmachine {

    protected global::System.Web.UI.WebControls.Repeater Repeater1;

    protected global::System.Web.UI.WebControls.Label fenye;
}
