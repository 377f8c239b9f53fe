namespace SRMP.Enrol
{
    public partial class Eno_Reports_4
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;

        protected global::System.Web.UI.WebControls.Label lalname;

        protected global::Telerik.Web.UI.RadGrid grdDataShow;

        protected global::System.Web.UI.WebControls.Button btnTabExport;

        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
