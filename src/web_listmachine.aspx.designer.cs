public partial class web_listmachine {

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.PlaceHolder Ph1;
}
