public partial class admin_addclass {

    protected global::System.Web.UI.WebControls.DropDownList classid;

    protected global::System.Web.UI.WebControls.DropDownList classfather;

    protected global::System.Web.UI.HtmlControls.HtmlInputText classname;

    protected global::System.Web.UI.HtmlControls.HtmlInputText classkeywords;

    protected global::System.Web.UI.HtmlControls.HtmlInputText classdescription;
}
