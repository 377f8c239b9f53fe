/*
 * Creates a speciality-class record tied to the active enrol year (St_YearStates='激活'). On first
 * load, if no year is active, the page shows an alert and registers CancelEdit(). On confirm it
 * requires a name, looks up the active year again, rejects a name already used in that year, and
 * saves the new record with that year's St_YearId before registering CloseAndRebind(). Exceptions
 * in the button handlers are logged to UserError.txt and redirected to the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZendaVio.SRMP.EnrolStudents;
using BLL = ZendaVio.SRMP.EnrolStudents.BLL;
using Model = ZendaVio.SRMP.EnrolStudents.Model;
using ZendaVio.SRMP.EnrolStudents.BLL;
using ZendaVio.SRMP.EnrolStudents.Model;
using System.Text;
using System.IO;
namespace SRMP.Enrol
{
    public partial class Eno_Base_2 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //获取当前激活的年度

                BLL.Es_Year yearbll = new BLL.Es_Year();

                // Only the row count matters here; the active year is read again in
                // BtnConfirm_Click.
                DataSet yearDs = yearbll.GetList("St_YearStates='激活'");

                // The return only ends Page_Load; the page still renders, and the registered
                // CancelEdit() runs in the browser after the alert.
                if (yearDs.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>alert('目前招生系统没有激活的年度,请与管理员联系！')</script>");
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                    return; 
                }
            }  
        }
        protected void btnTab1Confirm1_Click(object sender, EventArgs e)
        {
            try
            {
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);

            }
            catch (Exception eMM)
            {
                string strFilePath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strFilePath, true, Encoding.Unicode);
                sw.WriteLine(eMM.Message.ToString() + eMM.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + eMM.Message.ToString()
                  + ",请与管理员联系！");
            }
        }

        protected void BtnConfirm_Click(object sender, EventArgs e)
        {
           try
           {
               // The only required field is the name; remarks may be empty.
               if (TxtSpsName.Text == "")
               {
                   Response.Write("<script>alert('专业名称不能为空！')</script>");
                   return;
               }
   
               BLL.Es_Year yearBll = new BLL.Es_Year();
               // When several years are active, the first returned row is used below. When none is
               // active, Rows[0] throws and the catch block handles it.
               DataSet yearDs = yearBll.GetList("St_YearStates='激活'");

               BLL.Es_SpecialityClass spsClBll = new BLL.Es_SpecialityClass();
               DataSet codeDs = yearBll.GetDescList("");
               //重复性验证
               DataSet spsClDs = spsClBll.GetList("St_SpecialityClassYear='" + yearDs.Tables[0].Rows[0]["St_YearId"].ToString() + "'");

               // The duplicate check covers only records of the active year, using an exact string
               // match, so the same name is allowed in a different year.
               for (int i = 0; i < spsClDs.Tables[0].Rows.Count; i++)
               {
                   if (spsClDs.Tables[0].Rows[i]["St_SpecialityClassName"].ToString() == TxtSpsName.Text)
                   {
                       Response.Write("<script>alert('该专业大类名称已经存在，请检查！')</script>");
                       return;
                   }
               }

               Model.Es_SpecialityClass spsClModel = new Model.Es_SpecialityClass();
               // The id comes from spsClBll.CreateId, and the record is tied to the same active
               // year used in the duplicate check.
               spsClModel.St_SpecialityClassId = spsClBll.CreateId();
               spsClModel.St_SpecialityClassName = TxtSpsName.Text; ;
               spsClModel.St_SpecialityClassNameRemarks = TxtNotes.Text;
               spsClModel.St_SpecialityClassYear = yearDs.Tables[0].Rows[0]["St_YearId"].ToString();
               spsClModel.St_SpecialityClassTemp = null;

               spsClBll.Add(spsClModel);

               // CloseAndRebind() is registered only after Add succeeds.
               ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
           }
           catch (Exception eMM)
           {
               string strFilePath = Server.MapPath("..\\UserError.txt");
               using StreamWriter sw = new StreamWriter(strFilePath, true, Encoding.Unicode);
               sw.WriteLine(eMM.Message.ToString() + eMM.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
               sw.WriteLine("---------------------------------------------------------------------------------------------------");
               sw.Close();
               Response.Redirect("../PageError.aspx?ErrorId=" + eMM.Message.ToString()
                 + ",请与管理员联系！");
           }
        }
    }
}
