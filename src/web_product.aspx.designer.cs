public partial class web_product {

    protected global::System.Web.UI.WebControls.PlaceHolder Ph1;

    protected global::System.Web.UI.WebControls.Label listproduct;
}
