public partial class admin_addpic {

    protected global::System.Web.UI.HtmlControls.HtmlInputFile File1;

    protected global::System.Web.UI.HtmlControls.HtmlTextArea jscode;

    protected global::System.Web.UI.WebControls.ListBox ListBox1;
}
