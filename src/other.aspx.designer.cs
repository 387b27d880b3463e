public partial class web_other {

    protected global::System.Web.UI.WebControls.PlaceHolder Ph1;
}
