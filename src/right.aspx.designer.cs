public partial class admin_right {

    protected global::System.Web.UI.WebControls.Label infocount;

    protected global::System.Web.UI.WebControls.Label todayinfo;

    protected global::System.Web.UI.WebControls.Label productcount;

    protected global::System.Web.UI.WebControls.Label todayproduct;

    protected global::System.Web.UI.WebControls.Label machinecount;

    protected global::System.Web.UI.WebControls.Label todaymachine;

    protected global::System.Web.UI.WebControls.Label message;
}
