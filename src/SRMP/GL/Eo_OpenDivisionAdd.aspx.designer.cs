namespace SRMP.GL
{
    public partial class Eo_OpenDivisionAdd
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;

        protected global::System.Web.UI.WebControls.Label lblOpenDivision;

        protected global::System.Web.UI.WebControls.TextBox txtOpenDivision;

        protected global::System.Web.UI.WebControls.Label lblTeacher;

        protected global::System.Web.UI.WebControls.DropDownList dropTeacher;

        protected global::System.Web.UI.WebControls.Label lblPlace;

        protected global::System.Web.UI.WebControls.TextBox txtPlace;

        protected global::System.Web.UI.WebControls.Label lblTrem;

        protected global::System.Web.UI.WebControls.DropDownList dropTerm;

        protected global::System.Web.UI.WebControls.Label lblType;

        protected global::System.Web.UI.WebControls.DropDownList dropType;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::Telerik.Web.UI.RadDatePicker dtpClassTime;

        protected global::System.Web.UI.WebControls.Label lblClassNum;

        protected global::System.Web.UI.WebControls.DropDownList dropClassNum;

        protected global::System.Web.UI.WebControls.Button btnAdd;

        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
