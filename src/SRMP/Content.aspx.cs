/*
 * Serves as the personal home page. Page_Load does nothing, and each image button's click handler
 * sends the browser to one fixed page elsewhere in the site through Response.Redirect.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
//命名空间Button别名
using MyButton = System.Web.UI.WebControls.ImageButton;
namespace SRMP
{
    /// <summary>
    /// 方法说明：个人首页操作页面。
    /// </summary>
    public partial class Content : System.Web.UI.Page
    {
        /// <summary>
        /// 方法说明：页面初始化。
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// The paths carry no leading slash, so the browser resolves them against this page's URL,
        /// into subfolders such as CX, YH or GL beside Content.aspx.
        /// </summary>
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            Response.Redirect("CX/Select_Evaluatel.aspx");
        }
        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            Response.Redirect("CX/Select_Query.aspx");
        }
        protected void ImageButton8_Click(object sender, ImageClickEventArgs e)
        {
            Response.Redirect("Structure/Per_Manage_1.aspx");
        }
        protected void ImageButton7_Click(object sender, ImageClickEventArgs e)
        {
           Response.Redirect("DepartmentManage/Run_deparentment_audit.aspx");
        }
        protected void ImageButton6_Click(object sender, ImageClickEventArgs e)
        {
            Response.Redirect("GL/Run_Term.aspx");
        }
        protected void ImageButton9_Click(object sender, ImageClickEventArgs e)
        {
            // Goes to the welfare card page under FinanceManage.
            Response.Redirect("FinanceManage/Run_PrizeCard.aspx");
        }
        protected void ImageButton10_Click(object sender, ImageClickEventArgs e)
        {
            Response.Redirect("SystemManage/Run_UserManage.aspx");
        }
        protected void ImageButton3_Click(object sender, ImageClickEventArgs e)
        {
            Response.Redirect("YH/Eo_Evaluate.aspx");
        }
        protected void ImageButton4_Click(object sender, ImageClickEventArgs e)
        {
            Response.Redirect("YH/User_UpPlan.aspx");

        }
        protected void ImageButton5_Click(object sender, ImageClickEventArgs e)
        {
            // Opens the audited prize distribution query, which runs its own login and permission
            // checks before showing anything.
            Response.Redirect("CX/Select_PrizeExtend.aspx");
        }
    }
}
