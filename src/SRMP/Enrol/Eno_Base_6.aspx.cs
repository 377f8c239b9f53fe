/*
 * Adds a named area under the enrolment year whose state is "激活". The first request warns and
 * closes the dialog when no such year exists. BtnConfirm_Click requires a name, refuses one
 * already used in that year, then stores the new area and asks the browser to close and refresh.
 * Both handlers log failures to UserError.txt and redirect to the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;
using ZendaVio.SRMP.EnrolStudents.BLL;

namespace SRMP.Enrol
{
    public partial class Eno_Base_6 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request checks for an active year, so a year turned off later is not
            // caught here.
            if (!IsPostBack)
            {
                Es_Year es_YearBLL = new Es_Year();
                DataSet yearDs = es_YearBLL.GetList("St_YearStates='激活'");
                if (yearDs.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>alert('目前招生系统没有激活的年度,请与管理员联系！')</script>");
                    // CancelEdit is registered right after the alert, so the dialog closes as soon
                    // as the user dismisses it.
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                }
            }
            
        }

        protected void btnTab1Confirm1_Click(object sender, EventArgs e)
        {
            try
            {
                // Only closes the dialog; nothing is saved.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
            }
            catch (Exception ex)
            {
                string errorPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter ErrorWrite = new StreamWriter(errorPath, true, Encoding.Unicode);
                ErrorWrite.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                ErrorWrite.WriteLine("---------------------------------------------------------------------------------------------------");
                ErrorWrite.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // Only a fully empty name is refused; a name of spaces passes.
                if (TxtAreaName.Text == "") { Response.Write("<script>alert('区域名称不能为空！')</script>"); return; }
                Es_Year es_YearBLL = new Es_Year();
                DataSet yearDs = es_YearBLL.GetDescList("");
                DataSet yearDs1 = es_YearBLL.GetList("St_YearStates='激活'");
                //判断是否输入了重复的区域名称
                Es_Area areaBLL = new Es_Area();
                // Rows[0] needs an active year; with none it throws and the error is logged.
                DataSet areaDs = areaBLL.GetList("St_AreaYear='" + yearDs1.Tables[0].Rows[0]["St_YearId"].ToString() + "'");
                for (int i = 0; i < areaDs.Tables[0].Rows.Count; i++)
                {
                    // The comparison is exact, with no trim and case-sensitive, so " North" and
                    // "North" count as different names.
                    if (areaDs.Tables[0].Rows[i]["St_AreaName"].ToString() == TxtAreaName.Text)
                    {
                        Response.Write("<script>alert('该区域名称已经存在，请检查！')</script>");
                        return;
                    }
                }
                ZendaVio.SRMP.EnrolStudents.Model.Es_Area model = new ZendaVio.SRMP.EnrolStudents.Model.Es_Area();
                // The area is stored under the active year's ID, and the Temp field is set to
                // null.
                model.St_AreaId = areaBLL.CreateId();
                model.St_AreaName = TxtAreaName.Text;
                model.St_AreaRemark = TxtNotes.Text;
                model.St_AreaTemp = null;
                model.St_AreaYear = yearDs1.Tables[0].Rows[0]["St_YearId"].ToString();
                areaBLL.Add(model);
                // The dialog closes and its caller refreshes only after Add returns without an
                // exception.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
            }
            catch (Exception ex)
            {
                string errorPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter ErrorWrite = new StreamWriter(errorPath, true, Encoding.Unicode);
                ErrorWrite.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                ErrorWrite.WriteLine("---------------------------------------------------------------------------------------------------");
                ErrorWrite.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
    }
}
