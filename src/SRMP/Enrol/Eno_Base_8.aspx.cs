/*
 * Edits one school record whose id arrives in the ID request value. On the first request,
 * Page_Load fills DropArea with the areas of the school's own year through BoundDropArea, and only
 * then loads the school's fields through databind, because selecting the stored area needs the
 * list filled first. BtnConfirm_Click checks the edited name and area against the currently active
 * year, writes the record back through Es_Shool.Update and registers CloseAndRebind for the host
 * page. Each handler logs any exception to UserError.txt one folder up and redirects to
 * PageError.aspx with its message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using ZendaVio.SRMP.EnrolStudents.BLL;
using System.Data.SqlClient;

namespace SRMP.Enrol
{
    public partial class Eno_Base_8 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Binding runs only on the first request, and on postback the list and text boxes
                // keep the user's choices through view state.
                if (!IsPostBack)
                {
                    BoundDropArea();

                    databind();
                }
            }
            catch (Exception ex)
            {
                //保存错误日志文件
                string filePath = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(filePath, true, System.Text.Encoding.Unicode);

                // Same log format as the other handlers: message, full exception, Eo_UserLog
                // session value and local time, appended in Unicode.
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        //绑定所属区域

        private void BoundDropArea()
        {
            try
            {
                Es_Year us = new Es_Year();
                ListItem li = new ListItem();
                Es_Area qu = new Es_Area();
                // GetSYAList returns the school's joined school, year and area data, and its first
                // row supplies the year that limits the area list; quotes in ID are doubled to
                // keep it inside the filter literal.
                DataSet dr2 = qu.GetSYAList("St_SchoolId='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");
                DataSet ds = qu.GetList("St_AreaYear='" + dr2.Tables[0].Rows[0]["St_YearId"] + "'");

                ListItem li1 = new ListItem();
                // Clearing first keeps entries from being added twice if the method runs again.
                DropArea.Items.Clear();

                //绑定所属区域
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    li1 = new ListItem();
                    // Each entry shows the area name and carries the area id as its value, which
                    // BtnConfirm_Click later stores as St_SchoolPopedom.
                    li1.Value = ds.Tables[0].Rows[i]["St_AreaId"].ToString();
                    li1.Text = ds.Tables[0].Rows[i]["St_AreaName"].ToString();
                    DropArea.Items.Add(li1);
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

        //绑定数据

        private void databind()
        {
            try
            {
                //年度区域表
                Es_Area dr = new Es_Area();
                // Reads the same joined row as BoundDropArea, so a missing school makes Rows[0]
                // throw and the catch block logs and redirects.
                DataSet dr1 = dr.GetSYAList("St_SchoolId='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");

                TxtSName.Text = dr1.Tables[0].Rows[0]["St_SchoolName"].ToString();
                // Selects the stored area by id; if that id is not among the bound entries, the
                // drop-down throws and the catch block handles it.
                DropArea.SelectedValue = dr1.Tables[0].Rows[0]["St_AreaId"].ToString();
                // The year is shown only as a label and cannot be edited on this page.
                LblYear.Text = dr1.Tables[0].Rows[0]["St_YearName"].ToString();
                TxtNotes.Text = dr1.Tables[0].Rows[0]["St_SpecialityRemarks"].ToString();
                DropArea.Items.Remove(dr1.Tables[0].Rows[0]["St_AreaName"].ToString());
                DropArea.SelectedItem.Text = dr1.Tables[0].Rows[0]["St_AreaName"].ToString();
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
                // Cancel button: it only registers CancelEdit, and nothing is saved.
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
        //保存

        protected void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                //检查区域为空的情况
                if (TxtSName.Text == "" || DropArea.SelectedItem.ToString() == "")
                {
                    // The name must not be exactly empty and the selected area's text must not be
                    // empty; with an empty list, SelectedItem is null and the check throws into
                    // the catch block.
                    Response.Write("<script>alert('学校名称、所属区域不能为空！')</script>");
                    return;
                }

                //年度表

                Es_Year qq = new Es_Year();
                // Only the first active year returned is used in the checks below.
                DataSet dr = qq.GetList("St_YearStates='激活'");

                //判断激活年度数量不为0

                if (dr.Tables[0].Rows.Count != 0)
                {
                    Es_Shool sa = new Es_Shool();
                    // Loads the schools of the active year in the selected area, so the duplicate
                    // check covers only that area and the same name in another area does not block
                    // the save.
                    DataSet ds = sa.GetList("St_SchoolYear = '" + dr.Tables[0].Rows[0]["St_YearId"].ToString() + "' and St_SchoolPopedom='" + DropArea.SelectedValue.Replace("'", "''") + "'");
                    Es_Area as1 = new Es_Area();
                    // Reloads the stored school to compare against the form, since its name, area
                    // name and year decide which checks apply.
                    DataSet dr2 = as1.GetSYAList("St_SchoolId='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");


                    //判断原有数据进行修改
                    if (TxtSName.Text != dr2.Tables[0].Rows[0]["St_SchoolName"].ToString() || DropArea.SelectedItem.Text != dr2.Tables[0].Rows[0]["St_AreaName"].ToString())
                    {
                        //判断原有数据的年度为非激活的时候，不允许修改
                        if (dr2.Tables[0].Rows[0]["St_SchoolYear"].ToString() != dr.Tables[0].Rows[0]["St_YearId"].ToString())
                        {
                            // This runs when the name or the area text changed, and a school whose
                            // year is not the active one cannot be renamed or moved; if only the
                            // remarks changed, the save proceeds whatever the year.
                            Response.Write("<script>alert('该年度为非激活年度，不可更改该，如需更改请联系管理员！')</script>");
                            return;
                        }
                        // Exact string comparison: for example, moving school A into an area that
                        // already has a school named A stops here, while moving it to an area
                        // without one passes.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            if (ds.Tables[0].Rows[i]["St_SchoolName"].ToString() == TxtSName.Text)
                            {
                                Response.Write("<script>alert('该区域名称已经存在，请检查！')</script>");
                                return;
                            }
                        }
                    }
                    //修改

                    //修改前台修改不用年份
                    ZendaVio.SRMP.EnrolStudents.Model.Es_Shool sch = new ZendaVio.SRMP.EnrolStudents.Model.Es_Shool();
                    // Id and year come from the stored row, so only the name, area and remarks
                    // come from the form, and the temp field is cleared to null.
                    sch.St_SchoolId = dr2.Tables[0].Rows[0]["St_SchoolId"].ToString();
                    sch.St_SchoolName = TxtSName.Text;
                    // The selected drop-down value, an area id, becomes the school's area link.
                    sch.St_SchoolPopedom = DropArea.SelectedValue;
                    sch.St_SchoolTemp = null;
                    sch.St_SchoolYear = dr2.Tables[0].Rows[0]["St_SchoolYear"].ToString();
                    sch.St_SpecialityRemarks = TxtNotes.Text;
                    sa.Update(sch);

                    // Closes the dialog and reloads the host list once Update has returned.
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
                }
                else
                {
                    // With no active year, nothing is saved and the dialog is cancelled.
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
