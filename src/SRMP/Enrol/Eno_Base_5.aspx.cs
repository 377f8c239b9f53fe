/*
 * Edits one speciality record, chosen by the ID request parameter, inside an editor closed through
 * client scripts. On the first request BoundDropSpsYear fills the class list with every class of
 * the speciality's own year, and databind then fills the name, year, remarks and selected class
 * from the same record. BtnConfirm_Click requires a name, a class and an active (激活) year. When
 * the name or class text has changed, it also requires the record to belong to that active year
 * and the name to be unused in the chosen class before it saves.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZendaVio.SRMP.EnrolStudents.BLL;
using System.Data;
namespace SRMP.Enrol
{
    public partial class Eno_Base_5 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!IsPostBack)
                {
                    // The list must be filled before databind, because databind selects the
                    // record's class among these items.
                    BoundDropSpsYear();
                    databind();
                }
            }
            catch (Exception ex)
            {
                String fileName = Server.MapPath(@"..\UserError.txt");
                using System.IO.StreamWriter PageError = new System.IO.StreamWriter(fileName, true, System.Text.UnicodeEncoding.Unicode);
                PageError.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                PageError.WriteLine("---------------------------------------------------------------------------------------------------");
                PageError.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 编辑取消（取消编辑）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnTab1Confirm1_Click(object sender, EventArgs e)
        {
            try
            {
                // Only closes the editor on the client through CancelEdit; nothing is saved.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
            }
            catch (Exception ex)
            {
                String fileName = Server.MapPath(@"..\UserError.txt");
                using System.IO.StreamWriter PageError = new System.IO.StreamWriter(fileName, true, System.Text.UnicodeEncoding.Unicode);
                PageError.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                PageError.WriteLine("---------------------------------------------------------------------------------------------------");
                PageError.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 绑定招生年度
        /// </summary>
        private void BoundDropSpsYear()
        {
            try
            {
                Es_Year Year = new Es_Year();
                Es_Speciality bll = new Es_Speciality();
                // GetSpYear returns the speciality's row with its year id, year name and class
                // columns, as read here and in databind; quotes in ID are doubled so the value
                // stays inside the filter.
                DataSet ds_sp = bll.GetSpYear("St_SpecialityId='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");
                ListItem li_year = new ListItem();
                Es_SpecialityClass Class = new Es_SpecialityClass();
                // Classes come from the speciality's own year, not from the active year. Only
                // Rows[0] is read, so an ID that matches nothing raises an index error that the
                // catch block logs.
                DataSet dsClass = Class.GetList("St_SpecialityClassYear='" + ds_sp.Tables[0].Rows[0]["St_SpecialityYear"] + "'");
                ListItem li = new ListItem();
                // Cleared first so the list holds only this year's classes, each with the class id
                // as value and the class name as text.
                this.DropSpecialtys.Items.Clear();
                for (int i = 0; i < dsClass.Tables[0].Rows.Count; i++)
                {
                    // A fresh ListItem is created for each row, since each Add keeps the item it
                    // is given.
                    li = new ListItem();
                    li.Value = dsClass.Tables[0].Rows[i]["St_SpecialityClassId"].ToString();
                    li.Text = dsClass.Tables[0].Rows[i]["St_SpecialityClassName"].ToString();
                    this.DropSpecialtys.Items.Add(li);
                }
            }
            catch (Exception ex)
            {
                String fileName = Server.MapPath(@"..\UserError.txt");
                using System.IO.StreamWriter PageError = new System.IO.StreamWriter(fileName, true, System.Text.UnicodeEncoding.Unicode);
                PageError.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                PageError.WriteLine("---------------------------------------------------------------------------------------------------");
                PageError.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }


        /// <summary>
        /// 绑定数据
        /// </summary>
        private void databind()
        {
            try
            {
                Es_Speciality spec = new Es_Speciality();

                DataSet dss = spec.GetSpYear("St_SpecialityId='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");
                this.TxtSpName.Text = dss.Tables[0].Rows[0]["St_SpecialityName"].ToString();
                // The record's class id must be among the items loaded by BoundDropSpsYear;
                // otherwise the setter throws and the catch block logs it.
                this.DropSpecialtys.SelectedValue = dss.Tables[0].Rows[0]["St_SpecialityClassId"].ToString();
                this.LblYear.Text = dss.Tables[0].Rows[0]["St_YearName"].ToString();
                this.TxtNotes.Text = dss.Tables[0].Rows[0]["St_SpecialityRemarks"].ToString();
                DropSpecialtys.Items.Remove(dss.Tables[0].Rows[0]["St_SpecialityClassName"].ToString());
                // The selected item's displayed text is then set to the record's class name.
                DropSpecialtys.SelectedItem.Text = dss.Tables[0].Rows[0]["St_SpecialityClassName"].ToString();
            }
            catch (Exception ex)
            {
                String fileName = Server.MapPath(@"..\UserError.txt");
                using System.IO.StreamWriter PageError = new System.IO.StreamWriter(fileName, true, System.Text.UnicodeEncoding.Unicode);
                PageError.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                PageError.WriteLine("---------------------------------------------------------------------------------------------------");
                PageError.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        protected void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem.ToString gives the item's text; an empty list leaves SelectedItem
                // null, which throws into the catch block.
                if (this.TxtSpName.Text == "" || DropSpecialtys.SelectedItem.ToString() == "")
                {
                    Response.Write("<script>alert('专业名称、所属大类不能为空!')</script>");
                    return;
                }
                Es_Year Year = new Es_Year();
                Es_Speciality bll = new Es_Speciality();
                // Finds years whose St_YearStates is 激活; only the first such row is used below.
                DataSet ds_year = Year.GetList("St_YearStates='激活'");
                if (ds_year.Tables[0].Rows.Count != 0)
                {
                    // ds holds the specialities of the active year in the chosen class, for the
                    // duplicate-name check; dss is the record being edited.
                    DataSet ds = bll.GetList("St_SpecialityYear='" + ds_year.Tables[0].Rows[0]["St_YearId"].ToString() + "' and St_SpecialityClass = '" + DropSpecialtys.SelectedValue.Replace("'", "''") + "'");
                    DataSet dss = bll.GetSpYear("St_SpecialityId='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");
                    // The year and duplicate checks run only when the name or class text differs
                    // from the stored record; an edit to the remarks alone skips them but still
                    // needs an active year.
                    if (TxtSpName.Text != dss.Tables[0].Rows[0]["St_SpecialityName"].ToString() || DropSpecialtys.SelectedItem.Text != dss.Tables[0].Rows[0]["St_SpecialityClassName"].ToString())
                    {
                        // A record from another year cannot be renamed or moved unless that year
                        // is the active one.
                        if (dss.Tables[0].Rows[0]["St_SpecialityYear"].ToString() != ds_year.Tables[0].Rows[0]["St_YearId"].ToString())
                        {
                            Response.Write("<script>alert('该年度为非激活年度，不可更改该，请联系管理员！')</script>");
                            return;
                        }
                        // Names are compared exactly, so e.g. Math and math count as different
                        // names; the first match stops the save.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            if (ds.Tables[0].Rows[i]["St_SpecialityName"].ToString() == this.TxtSpName.Text)
                            {
                                Response.Write("<script>alert('该专业名称已经存在，请检查！')</script>");
                                return;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }
                    ZendaVio.SRMP.EnrolStudents.Model.Es_Speciality model = new ZendaVio.SRMP.EnrolStudents.Model.Es_Speciality();
                    // The id and year come from the stored record, while the name, remarks and
                    // class come from the form; St_SpecialityTemp is always saved as null.
                    model.St_SpecialityId = dss.Tables[0].Rows[0]["St_SpecialityId"].ToString();
                    model.St_SpecialityName = this.TxtSpName.Text;
                    model.St_SpecialityRemarks = this.TxtNotes.Text;
                    model.St_SpecialityTemp = null;
                    model.St_SpecialityYear = dss.Tables[0].Rows[0]["St_SpecialityYear"].ToString();
                    model.St_SpecialityClass = DropSpecialtys.SelectedValue;
                    bll.Update(model);
                    // The client CloseAndRebind script is registered only after Update returns.
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
                }
                else
                {
                    // With no active year nothing is saved, and the editor is closed through
                    // CancelEdit.
                    Response.Write("<script>alert('该年度为非激活年度，不可更改该，如需更改请联系管理员！')</script>");
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                    return;
                }
            }
            catch (Exception ex)
            {
                String fileName = Server.MapPath(@"..\UserError.txt");
                using System.IO.StreamWriter PageError = new System.IO.StreamWriter(fileName, true, System.Text.UnicodeEncoding.Unicode);
                PageError.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                PageError.WriteLine("---------------------------------------------------------------------------------------------------");
                PageError.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
    }
}
