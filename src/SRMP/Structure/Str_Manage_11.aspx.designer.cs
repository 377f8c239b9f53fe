namespace SRMP.Structure
{
    public partial class Str_Manage_11
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtTeacherNo;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.TextBox txtTeacherName;
        protected global::System.Web.UI.WebControls.Button btnSelect;
        protected global::Telerik.Web.UI.RadGrid grdDataShow;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
    }
}
