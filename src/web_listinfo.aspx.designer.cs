public partial class web_listinfo {

    protected global::System.Web.UI.WebControls.PlaceHolder Ph1;
}
