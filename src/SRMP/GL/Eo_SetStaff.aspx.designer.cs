namespace SRMP.GL
{
    public partial class Eo_SetStaff
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;

        protected global::System.Web.UI.WebControls.Label lblDepartment;

        protected global::System.Web.UI.WebControls.DropDownList dropDepartment;

        protected global::System.Web.UI.WebControls.Label lblTeaching;

        protected global::System.Web.UI.WebControls.DropDownList dropTeaching;

        protected global::System.Web.UI.WebControls.Label lblStaySelect;

        protected global::System.Web.UI.WebControls.ListBox lstStaySelect;

        protected global::System.Web.UI.WebControls.Button btnAdd;

        protected global::System.Web.UI.WebControls.Label lblAlreadySelect;

        protected global::System.Web.UI.WebControls.ListBox lstAlreadySelect;

        protected global::System.Web.UI.WebControls.Button btnDelete;

        protected global::System.Web.UI.WebControls.Button btnCanCel;

        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
    }
}
