namespace SRMP.GL
{
    public partial class Run_deparentment_auditViewDetails
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager2;
        protected global::System.Web.UI.WebControls.TextBox TxtUserLog;
        protected global::System.Web.UI.WebControls.TextBox TxtUserName;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::Telerik.Web.UI.RadGrid RgDeparentmentDetail;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
    }
}
