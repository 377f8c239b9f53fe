namespace SRMP.Enrol
{
    public partial class Eno_Original_Upload
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox TxtName;
        protected global::System.Web.UI.WebControls.FileUpload FileUdOriginal;
        protected global::System.Web.UI.WebControls.TextBox TextBox2;
        protected global::System.Web.UI.WebControls.Button BtnOk;
        protected global::System.Web.UI.WebControls.Button BtnCancel;
    }
}
