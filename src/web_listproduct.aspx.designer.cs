public partial class web_listproduct {

    protected global::System.Web.UI.WebControls.PlaceHolder Ph1;
}
