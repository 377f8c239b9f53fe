namespace SRMP
{
    public partial class PageError
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
