public partial class admin_editpass {

    protected global::System.Web.UI.WebControls.TextBox adminpass;
}
