namespace SRMP.Structure
{
    public partial class PersonnelManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadStyleSheetManager RadStyleSheetManager1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::System.Web.UI.WebControls.TextBox txtLog;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.DropDownList drpStructure;
        protected global::System.Web.UI.WebControls.DropDownList drpXStructure;
        protected global::System.Web.UI.WebControls.DropDownList drpState;
        protected global::System.Web.UI.WebControls.DropDownList drpZState;
        protected global::System.Web.UI.WebControls.Button btnTabConfirm;
        protected global::Telerik.Web.UI.RadGrid grdDataShow;
        protected global::System.Web.UI.WebControls.HyperLink lnkTabFiles;
        protected global::System.Web.UI.WebControls.FileUpload inptFlie;
        protected global::System.Web.UI.WebControls.Button btnTabFormFile;
        protected global::System.Web.UI.WebControls.Button btnTabExportData;
        protected global::System.Web.UI.WebControls.Button btnTabTeachersDetail;
        protected global::System.Web.UI.WebControls.Button btnTabTransferDetail;
        protected global::System.Web.UI.WebControls.Button btnAddTeacher;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
    }
}
