namespace SRMP.CX
{
    public partial class Select_PrizeExtend
    {
        protected global::System.Web.UI.WebControls.DropDownList DropYear;
        protected global::System.Web.UI.WebControls.DropDownList dropMonth;
        protected global::System.Web.UI.WebControls.DropDownList dropPrizeType;
        protected global::System.Web.UI.WebControls.Button btnSure;
        protected global::System.Web.UI.WebControls.Button btnDetail;
        protected global::Telerik.Web.UI.RadGrid grdDataShow;
    }
}
