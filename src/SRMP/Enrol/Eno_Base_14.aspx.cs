/*
 * Page code-behind whose load handler is empty, so the page runs no server logic of its own.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZendaVio.SRMP.EnrolStudents.BLL;

namespace SRMP.Enrol
{
    public partial class Eno_Base_14 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
