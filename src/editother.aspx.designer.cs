public partial class admin_editother {

    protected global::System.Web.UI.WebControls.TextBox othertitle;

    protected global::System.Web.UI.WebControls.TextBox othertext;
}
