namespace SRMP.SystemManage
{
    public partial class Run_UserManage_Detail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblUserNo;
        protected global::System.Web.UI.WebControls.Label lblName;
        protected global::System.Web.UI.WebControls.Label lblStructureNameTit;
        protected global::System.Web.UI.WebControls.Label lblStructureName;
        protected global::System.Web.UI.WebControls.Label lblRoleTit;
        protected global::System.Web.UI.WebControls.Label lblRoleName;
        protected global::System.Web.UI.WebControls.TextBox txtPassWord;
        protected global::System.Web.UI.WebControls.ListBox lstUserRole;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnAdd;
        protected global::System.Web.UI.WebControls.ListBox lstSelectionRole;
        protected global::System.Web.UI.WebControls.Button btnSure;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
