namespace SRMP.GL
{
    public partial class Eo_OpenDivisionUpdate
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Label lblOpenDivision;
        protected global::System.Web.UI.WebControls.TextBox txtOpenDivision;
        protected global::System.Web.UI.WebControls.Label lblTeacher;
        protected global::System.Web.UI.WebControls.DropDownList dropTeacher;
        protected global::System.Web.UI.WebControls.Label lblPlace;
        protected global::System.Web.UI.WebControls.TextBox txtPlace;
        protected global::System.Web.UI.WebControls.DropDownList dropType;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::Telerik.Web.UI.RadDatePicker dtpClassTime;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.DropDownList dropClassNum;
        protected global::System.Web.UI.WebControls.Label lblPeople;
        protected global::System.Web.UI.WebControls.Label lblTake;
        protected global::System.Web.UI.WebControls.Button btnSelect;
        protected global::System.Web.UI.WebControls.Button btnSure;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
    }
}
