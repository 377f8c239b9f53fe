/*
 * Edits the enrolment area named by the IDD query value. The first load copies its name and remark
 * into the text boxes, and BtnConfirm_Click writes them back through Es_Area.Update. A save is
 * allowed only while a year is in the 激活 state. A renamed area must also belong to that year, and
 * its new name must not match another area of that year. Errors are logged to UserError.txt and
 * redirect to the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZendaVio.SRMP.EnrolStudents.BLL;
using System.IO;
using System.Text;

namespace SRMP.Enrol
{
    public class Eno_Base_61 : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox TxtAreaName;
        protected TextBox TxtNotes;
        protected Button BtnConfirm;
        protected Button BtnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Loading only on the first request keeps the user's edits from being overwritten
                // when the confirm button posts back.
                if (!IsPostBack)
                {
                    DataBound();
                }

            }
            catch (Exception ex)
            {
                //记录当前用户名
                string strpath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strpath, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }

        }

        /// <summary>
        /// 绑定数据到文本框
        /// </summary>
        private void DataBound()
        {
            try
            {
                // An IDD of 尚未添加 means the year has no area yet, so the page alerts and cancels
                // the dialog instead of querying.
                if (Convert.ToString(Request["IDD"]) == "尚未添加")
                {
                    Response.Write("<script>alert('该年度尚未添加区域信息！')</script>");
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                    return;
                }
                Es_Area lv_ar = new Es_Area();
                // Quotes in IDD are doubled before they go into the filter. If no row matches,
                // Rows[0] throws and the catch redirects to the error page.
                DataSet ds = lv_ar.GetList("St_AreaId='" + Convert.ToString(Request["IDD"]).Replace("'", "''") + "'");
                TxtAreaName.Text = ds.Tables[0].Rows[0]["St_AreaName"].ToString();
                TxtNotes.Text = ds.Tables[0].Rows[0]["St_AreaRemark"].ToString();
            }
            catch (Exception ex)
            {
                //记录当前用户名
                string strpath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strpath, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnTab1Confirm1_Click(object sender, EventArgs e)
        {
            try
            {
                // Posts back only to register the client-side CancelEdit; no data is saved.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
            }
            catch (Exception ex)
            {
                //记录当前用户名
                string strpath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strpath, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 修改数据,保存添加的数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                if (TxtAreaName.Text == "")
                {
                    Response.Write("<script>alert('区域名称不能为空！')</script>");
                    return;
                }
                //实例化当前年度
                Es_Year lv_Year = new Es_Year();
                // Only the first row returned by the active-year query is treated as the current
                // year below.
                DataSet ds = lv_Year.GetList("St_YearStates='激活'");
                Es_Area year = new Es_Area();
                //判断是否存在激活状态
                if (ds.Tables[0].Rows.Count != 0)
                {
                    // tas holds every area of the active year for the duplicate-name scan; lv_ar
                    // is the area being edited, read again by IDD.
                    DataSet tas = year.GetList("St_AreaYear='" + ds.Tables[0].Rows[0]["St_YearId"].ToString() + "'");
                    DataSet lv_ar = year.GetList("St_AreaId='" + Convert.ToString(Request["IDD"]).Replace("'", "''") + "'");
                    // The year and duplicate checks run only when the name has changed, so an edit
                    // to the remark alone saves even for an area of a non-active year.
                    if (TxtAreaName.Text != lv_ar.Tables[0].Rows[0]["St_AreaName"].ToString())//区域名称
                    {
                        if (lv_ar.Tables[0].Rows[0]["St_AreaYear"].ToString() != ds.Tables[0].Rows[0]["St_YearId"].ToString())//判断当前年度是否为非激活状态
                        {
                            Response.Write("<script>alert('该年度为非激活年度，不可更改该，如需更改请联系管理员！')</script>");
                            return;
                        }
                        // The scan is an exact string comparison against every area of the active
                        // year. The edited area's own row still carries its old name, so it never
                        // matches itself. Renaming to X when another area there is already named X
                        // stops with an alert.
                        for (int i = 0; i < tas.Tables[0].Rows.Count; i++)
                        {
                            if (tas.Tables[0].Rows[i]["St_AreaName"].ToString() == TxtAreaName.Text)
                            {
                                Response.Write("<script>alert('该区域名称已经存在，请检查！')</script>");
                                return;
                            }
                        }
                    }

                    ZendaVio.SRMP.EnrolStudents.Model.Es_Area model = new ZendaVio.SRMP.EnrolStudents.Model.Es_Area();//实体类
                    // The id and year come from the stored row, not from input, so a save never
                    // moves an area to another year; St_AreaTemp is set to null on every save.
                    model.St_AreaId = lv_ar.Tables[0].Rows[0]["St_AreaId"].ToString();//修改主键
                    model.St_AreaName = TxtAreaName.Text;//区域名称
                    model.St_AreaRemark = TxtNotes.Text;//备注
                    model.St_AreaTemp = null;
                    model.St_AreaYear = lv_ar.Tables[0].Rows[0]["St_AreaYear"].ToString();//年度编码
                    year.Update(model);
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
                }
                else
                {
                    // When no year is active, the edit is refused and the dialog is cancelled.
                    Response.Write("<script>alert('该年度为非激活年度，不可更改该，如需更改请联系管理员！')</script>");
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                    return;
                }
            }
            catch (Exception ex)
            {
                //记录当前用户名
                string strpath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strpath, true, Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
    }
}
