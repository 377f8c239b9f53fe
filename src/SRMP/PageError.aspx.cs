/*
 * Writes one message to the response: the HTML-encoded ErrorId query value when one is given,
 * otherwise a fixed notice that the user lacks permission.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace SRMP
{
    public partial class PageError : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["ErrorId"] != null)
            {
                Response.Write(Server.HtmlEncode(Request["ErrorId"]));
            }
            else
            {
                Response.Write("您没有此模块的使用权限，如有疑问，请与管理员联系！");
            }
        }
    }
}
