/*
 * Creates a new class record. On first load it fills DropClYear with a blank item followed by the
 * years from Es_Year.GetDescList. On confirm it requires a class name and year, rejects a name
 * equal to any existing class name, and saves an Es_Class marked "是" for the selected year. It
 * then registers the client call CloseAndRebind(), while the cancel button registers CancelEdit().
 * Every handler logs exceptions to UserError.txt and redirects to the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZendaVio.SRMP.EnrolStudents.Model;
using ZendaVio.SRMP.EnrolStudents.BLL;
using System.Text;
using System.IO;
namespace SRMP.Enrol
{
    public partial class Eno_Base_12 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!IsPostBack)
                {
                    // The list is filled only on the first GET, so postbacks do not add the same
                    // years again.
                    BoundData();
                }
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
        private void BoundData()
        {
            try
            {
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Year yearBll = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Year();

                DataSet yearDs = yearBll.GetDescList("");

                // The blank first item leaves no year chosen by default; BtnConfirm_Click rejects
                // it through the empty-text check.
                ListItem item = new ListItem();
                DropClYear.Items.Add(item);
                // Each year row becomes an item whose value is St_YearId and whose text is
                // St_YearName, in the order GetDescList returns them.
                for (int i = 0; i < yearDs.Tables[0].Rows.Count; i++)
                {
                    item = new ListItem();
                    item.Value = yearDs.Tables[0].Rows[i]["St_YearId"].ToString();
                    item.Text = yearDs.Tables[0].Rows[i]["St_YearName"].ToString();
                    DropClYear.Items.Add(item);
                }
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


        protected void btnTab1Confirm1_Click(object sender, EventArgs e)
        {
            try
            {
                // Registers the client call CancelEdit() to run when the page loads again in the
                // browser.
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
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Class Classbll = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Class();
                // Loads every class before validation, so the duplicate check below covers all
                // years.
                DataSet codeDs = Classbll.GetList("");

                // Choosing the blank first dropdown item gives empty SelectedItem.Text, which this
                // check rejects.
                if (TxtClassName.Text == "" || DropClYear.SelectedItem.Text == "")
                {
                  Response.Write("<script>alert('班级名称、招生年度不能为空！')</script>");
                  return;
                }

                // The comparison is exact and ignores the year. For example, an existing "一班" in
                // any year blocks a new "一班" for the selected year.
                for (int i = 0; i < codeDs.Tables[0].Rows.Count; i++)
                {
                  if (codeDs.Tables[0].Rows[i]["St_ClassName"].ToString() == TxtClassName.Text)
                  {
                      Response.Write("<script>alert('该班级名称已经存在，请检查！')</script>");
                      return;
                  }
                }

                ZendaVio.SRMP.EnrolStudents.Model.Es_Class classModel = new ZendaVio.SRMP.EnrolStudents.Model.Es_Class();
                // The id comes from Classbll.CreateId; the year stored is the dropdown value
                // (St_YearId), not its display text.
                classModel.St_ClassId = Classbll.CreateId();
                classModel.St_ClassName = TxtClassName.Text;
                classModel.St_ClassRemark = TxtNotes.Text;
                classModel.St_ClassState = "是";
                classModel.St_ClassTemp = null;
                classModel.St_ClassYear= DropClYear.SelectedValue;

                Classbll.Add(classModel);
                // CloseAndRebind() is registered only after Add returns; if Add throws, the catch
                // block redirects instead.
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
