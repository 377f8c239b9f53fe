namespace SRMP.Enrol
{
    public partial class Eno_Raw
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
