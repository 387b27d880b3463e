public partial class admin_addother {

    protected global::System.Web.UI.WebControls.TextBox othertitle;

    protected global::System.Web.UI.WebControls.TextBox othertext;
}
