public partial class web_machine {

    protected global::System.Web.UI.WebControls.PlaceHolder Ph1;

    protected global::System.Web.UI.WebControls.Label listproduct;
}
