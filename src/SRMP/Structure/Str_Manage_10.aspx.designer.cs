namespace SRMP.Structure
{
    public partial class Str_Manage_10
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::System.Web.UI.WebControls.DropDownList dropStrType;
        protected global::System.Web.UI.WebControls.TextBox txtAddJob;
        protected global::System.Web.UI.WebControls.Button btnAdd;
        protected global::System.Web.UI.WebControls.ListBox lstSelectedJob;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
    }
}
