public partial class admin_login {

    protected global::System.Web.UI.WebControls.TextBox adminuser;

    protected global::System.Web.UI.WebControls.TextBox adminpass;

    protected global::System.Web.UI.WebControls.Label yanlabel;

    protected global::System.Web.UI.WebControls.TextBox yan;
}
