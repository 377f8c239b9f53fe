namespace SRMP.YH
{
    public partial class User_UpPlanData
    {
        protected global::System.Web.UI.WebControls.Label lblId;
        protected global::System.Web.UI.WebControls.Label lblName;
        protected global::System.Web.UI.WebControls.FileUpload fileTeaPlan;
        protected global::System.Web.UI.WebControls.FileUpload fileClass;
        protected global::System.Web.UI.WebControls.Button btnConfirm;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
