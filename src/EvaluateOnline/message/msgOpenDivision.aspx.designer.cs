namespace EvaluateOnline.message
{
    public partial class msgOpenDivision
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
