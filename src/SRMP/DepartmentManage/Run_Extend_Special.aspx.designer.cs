namespace SRMP.DepartmentManage
{
    public partial class Run_Extend_Special
    {
        protected global::System.Web.UI.WebControls.TextBox TxtTeacherId;
        protected global::System.Web.UI.WebControls.TextBox TxtName;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::Telerik.Web.UI.RadGrid RgSpecialPeople;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button BtnCancel;
    }
}
