namespace SRMP.SystemManage
{
    public partial class TeacherDetail
    {
        protected global::System.Web.UI.WebControls.Label lblTeacherNoTit;
        protected global::System.Web.UI.WebControls.Label lblTeacherNo;
        protected global::System.Web.UI.WebControls.Label lblTeacherNameTit;
        protected global::System.Web.UI.WebControls.Label lblTeacherName;
        protected global::System.Web.UI.WebControls.Label lblStructureNameTit;
        protected global::System.Web.UI.WebControls.Label lblStructureName;
        protected global::System.Web.UI.WebControls.Label lblRoleTit;
        protected global::System.Web.UI.WebControls.Label lblRoleName;
    }
}
