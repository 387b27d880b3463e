public partial class admin_editconfig {

    protected global::System.Web.UI.HtmlControls.HtmlInputText website;

    protected global::System.Web.UI.HtmlControls.HtmlInputText defaulttitle;

    protected global::System.Web.UI.HtmlControls.HtmlInputText defaultkeywords;

    protected global::System.Web.UI.HtmlControls.HtmlInputText defaultdescription;

    protected global::System.Web.UI.HtmlControls.HtmlInputText conn;

    protected global::System.Web.UI.WebControls.ListBox skin;

    protected global::System.Web.UI.WebControls.TextBox email;

    protected global::System.Web.UI.WebControls.Button Button1;
}
