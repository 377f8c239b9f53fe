/*
 * Edits one speciality-class record whose id arrives in the IDD request value. On the first
 * request, Page_Load calls DataBound, which copies the record's name and remarks into TxtSpsName
 * and TxtNotes. BtnConfirm_Click then checks the edited name against the currently active year and
 * writes it back through Es_SpecialityClass.Update. The cancel and success paths return control to
 * the host page by registering a client script, CancelEdit or CloseAndRebind, under the same key.
 * Each handler catches any exception, appends it to UserError.txt one folder up and redirects to
 * PageError.aspx with the message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZendaVio.SRMP.EnrolStudents.BLL;

namespace SRMP.Enrol
{
    public partial class Eno_Base_3 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Fields are filled only on the first request, because on postback view state
                // keeps the user's edits and reloading here would overwrite them before
                // BtnConfirm_Click reads the text boxes.
                if (!IsPostBack)
                {
                    DataBound();
                }

            }
            catch (Exception ex)
            {
                //保存错误日志文件
                string filePath = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(filePath, true, System.Text.Encoding.Unicode);

                // Each log entry holds the message, the full exception text, the Eo_UserLog
                // session value and the local time, followed by a separator line, and is appended
                // in Unicode.
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        private void DataBound()
        {
            try
            {
                // When the year has no classes, IDD carries a fixed marker string instead of an
                // id, so an alert is written and the dialog is cancelled before any lookup runs.
                if (Convert.ToString(Request["IDD"]) == "尚未添加")
                {
                    Response.Write("<script>alert('该年度尚未添加专业大类信息！')</script>");
                    //退出
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                    return;
                }
                Es_SpecialityClass us = new Es_SpecialityClass();
                // Single quotes in IDD are doubled so the value stays inside the quoted literal of
                // the filter string.
                DataSet dr37 = us.GetList("St_SpecialityClassId='" + Convert.ToString(Request["IDD"]).Replace("'", "''") + "'");

                // Rows[0] assumes the id matched a record, so an empty result throws here and ends
                // in the catch block, which logs and redirects.
                TxtSpsName.Text = dr37.Tables[0].Rows[0]["St_SpecialityClassName"].ToString();
                TxtNotes.Text = dr37.Tables[0].Rows[0]["St_SpecialityClassNameRemarks"].ToString();
            }
            catch (Exception ex)
            {
                //保存错误日志文件
                string filePath = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(filePath, true, System.Text.Encoding.Unicode);

                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        //取消

        protected void btnTab1Confirm1_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancel button: it only asks the browser to run CancelEdit and touches no data.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
            }
            catch (Exception ex)
            {
                //保存错误日志文件
                string filePath = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(filePath, true, System.Text.Encoding.Unicode);

                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }


        protected void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                //检查为空的情况
                if (TxtSpsName.Text == "")
                {
                    // Only an exactly empty name is rejected, so a name made of spaces passes.
                    Response.Write("<script>alert('专业名称不能为空！')</script>");
                    return;
                }

                Es_SpecialityClass ss = new Es_SpecialityClass();
                Es_Year qq = new Es_Year();
                // Loads every year whose status column holds the fixed active value; only the
                // first row returned is used below, so with several active years the first one
                // decides.
                DataSet dr = qq.GetList("St_YearStates='激活'");
                //判断激活年度数量不为0
                if (dr.Tables[0].Rows.Count != 0)
                {
                    //查询该年份下所有的专业大类信息
                    DataSet ds = ss.GetList("St_SpecialityClassYear='" + dr.Tables[0].Rows[0]["St_YearId"].ToString() + "'");

                    //查询原有的专业大类数据
                    DataSet dr37 = ss.GetList("St_SpecialityClassId='" + Convert.ToString(Request["IDD"]).Replace("'", "''") + "'");

                    //判断原有数据进行修改
                    if (TxtSpsName.Text != dr37.Tables[0].Rows[0]["St_SpecialityClassName"].ToString())
                    {
                        //判断原有数据的年度为非激活的时候，不允许修改
                        if (dr37.Tables[0].Rows[0]["St_SpecialityClassYear"].ToString() != dr.Tables[0].Rows[0]["St_YearId"].ToString())
                        {
                            // This runs only when the name changed, and renaming is refused if the
                            // record belongs to a year other than the active one; if only the
                            // remarks changed, these checks are skipped and the update proceeds
                            // whatever the record's year.
                            Response.Write("<script>alert('该年度为非激活年度，不可更改该，请联系管理员！')</script>");
                            return;
                        }
                        // Exact, case-sensitive comparison against every class name in the active
                        // year; for example, renaming to a name another class of that year already
                        // holds stops here without saving.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            if (ds.Tables[0].Rows[i]["St_SpecialityClassName"].ToString() == TxtSpsName.Text)
                            {
                                Response.Write("<script>alert('该专业大类名称已经存在，请检查！')</script>");
                                return;
                            }
                        }
                    }
                    //修改

                    //修改的时候不修改年份
                    ZendaVio.SRMP.EnrolStudents.Model.Es_SpecialityClass specclass = new ZendaVio.SRMP.EnrolStudents.Model.Es_SpecialityClass();
                    // Id and year come from the stored row, not from input, so the update changes
                    // only the name and remarks, and the temp field is cleared to null.
                    specclass.St_SpecialityClassId = dr37.Tables[0].Rows[0]["St_SpecialityClassId"].ToString();
                    specclass.St_SpecialityClassName = TxtSpsName.Text;
                    specclass.St_SpecialityClassNameRemarks = TxtNotes.Text;
                    specclass.St_SpecialityClassYear = dr37.Tables[0].Rows[0]["St_SpecialityClassYear"].ToString();
                    specclass.St_SpecialityClassTemp = null;
                    ss.Update(specclass);
                    // Tells the host page to close the dialog and reload its list, and is reached
                    // only after Update returns without throwing.
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
                }
                else
                {
                    // With no active year at all, nothing is saved and the dialog is cancelled.
                    Response.Write("<script>alert('该年度为非激活年度，不可更改该，如需更改请联系管理员！')</script>");

                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                    return;
                }
            }
            catch (Exception ex)
            {
                //保存错误日志文件
                string filePath = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(filePath, true, System.Text.Encoding.Unicode);

                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
    }
}
