/*
 * Rolls the enrolment base data of the year listed first by GetDescList forward into a new year,
 * and closes or cancels the editing window through client-side script. The confirm handler first
 * validates the form and rejects a duplicate year name. It then builds the new year record and
 * copies that year's areas, schools, speciality classes and specialities under the new year id.
 * Once the new year row is saved, it reloads the years and repoints each copied school to the
 * new-year area, and each copied speciality to the new-year class, with the same name as its old
 * parent. Both handlers append any exception to a text file and redirect to an error page.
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
using ZendaVio.SRMP.EnrolStudents.Model;
using ZendaVio.SRMP.EnrolStudents.BLL;


namespace SRMP.Enrol
{
    public partial class Eno_Base_10 : System.Web.UI.Page
    {
        /// <summary>
        /// Nothing is prepared on load; both handlers read the controls straight from the postback.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 取消编辑
        /// </summary>
        protected void btnTab1Confirm1_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancel only asks the browser to run CancelEdit after the page loads; nothing is
                // read or saved.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
            }
            catch (Exception ex)
            {
                // Errors go to UserError.txt in the folder above this page, resolved to a physical
                // path on the server.
                string strConn = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strConn, true, System.Text.Encoding.Unicode);
                // Each entry holds the message, the full exception text, the user stored in
                // session under Eo_UserLog and the current time. Convert.ToString gives an empty
                // string when that session value is missing, and the file is opened for appending
                // in UTF-16.
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                // A dashed line separates one entry from the next.
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                // The exception message travels to the error page as the ErrorId query value,
                // followed by a request to contact the administrator.
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 结转当前年份数据到新年份
        /// </summary>
        protected void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Year Bll_Year = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Year();
                // The code treats row 0 of this list as the year to copy from. After the new year
                // is added, it finds that same year at row 1.
                DataSet DS_Year = Bll_Year.GetDescList("");//年份信息集

                // SelectedDate is nullable, so an empty picker is caught here before its .Value is
                // read further down.
                if (TxtYearName.Text == "" || RadDateStart.SelectedDate==null || RadDateEnd.SelectedDate==null)
                {
                    // A validation failure shows a browser alert and stops before anything is
                    // written.
                    Response.Write("<script>alert('年度名称、开始时间、结束时间不能为空!')</script>");
                    return;
                }
                // Compares the name exactly, case included, against every existing year; any match
                // stops the whole rollover.
                for (int a = 0; a < DS_Year.Tables[0].Rows.Count; a++)
                {
                    if (DS_Year.Tables[0].Rows[a]["St_YearName"].ToString() == TxtYearName.Text)
                    {
                        //已存在
                        Response.Write("<script>alert('该年度名称已经存在，请检查！')</script>");
                        return;
                    }
                }

                ZendaVio.SRMP.EnrolStudents.Model.Es_Year Model_Year = new ZendaVio.SRMP.EnrolStudents.Model.Es_Year();
                // The id comes from the year BLL, and the new year starts closed for entry and not
                // activated.
                Model_Year.St_YearId = Bll_Year.CreateId().ToString();
                Model_Year.St_YearName = TxtYearName.Text;
                Model_Year.St_YearTimeStart = RadDateStart.SelectedDate.Value;
                Model_Year.St_YearTimeEnd = RadDateEnd.SelectedDate.Value;
                Model_Year.St_YearUserStates = "不可录入";
                Model_Year.St_YearStates = "没激活";

                // Sort order continues from the first listed year. If its St_YearSort is "3", the
                // new year gets "4"; with no years at all it starts at "1". A value that does not
                // parse as an int ends in the catch block.
                if (DS_Year.Tables[0].Rows.Count == 0)
                {
                    Model_Year.St_YearSort = "1";
                }
                else
                {
                    Model_Year.St_YearSort = (int.Parse(DS_Year.Tables[0].Rows[0]["St_YearSort"].ToString()) + 1).ToString();
                }
                Model_Year.St_Change = "招生人员";
                Model_Year.St_YearRemark = TxtNotes.Text;

                // With no earlier year there is nothing to copy, so the year is saved on its own
                // and the user returns to Eno_Base_1.
                if (DS_Year.Tables[0].Rows.Count == 0)
                {
                    Bll_Year.Add(Model_Year);

                    // Passing false leaves the response running, which is why the explicit return
                    // follows.
                    Response.Redirect("Eno_Base_1.aspx", false);
                    return;
                }

                //校区信息集赋值
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Area Bll_Area = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Area();
                // One model object serves every copied row; each field is reassigned per row, so
                // no value carries over between rows.
                ZendaVio.SRMP.EnrolStudents.Model.Es_Area Model_Area = new ZendaVio.SRMP.EnrolStudents.Model.Es_Area();
                // Children are read from the first listed year by a text filter passed to GetList.
                DataSet DS_Area = Bll_Area.GetList("St_AreaYear='" + DS_Year.Tables[0].Rows[0]["St_YearId"].ToString() + "'");
                for (int i = 0; i < DS_Area.Tables[0].Rows.Count; i++)
                {
                    // Each copy gets a fresh id and a link to the new year; the other columns are
                    // copied as strings.
                    Model_Area.St_AreaId = Bll_Area.CreateId();
                    Model_Area.St_AreaName = DS_Area.Tables[0].Rows[i]["St_AreaName"].ToString();
                    Model_Area.St_AreaRemark = DS_Area.Tables[0].Rows[i]["St_AreaRemark"].ToString();
                    Model_Area.St_AreaTemp = DS_Area.Tables[0].Rows[i]["St_AreaTemp"].ToString();
                    Model_Area.St_AreaYear = Model_Year.St_YearId;
                    Bll_Area.Add(Model_Area);
                }

                //学校信息集赋值
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Shool Bll_School = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Shool();
                ZendaVio.SRMP.EnrolStudents.Model.Es_Shool Model_School = new ZendaVio.SRMP.EnrolStudents.Model.Es_Shool();
                DataSet DS_School = Bll_School.GetList("St_SchoolYear='" + DS_Year.Tables[0].Rows[0]["St_YearId"].ToString() + "'");
                for (int i = 0; i < DS_School.Tables[0].Rows.Count; i++)
                {
                    Model_School.St_SchoolId = Bll_School.CreateId();
                    Model_School.St_SchoolName = DS_School.Tables[0].Rows[i]["St_SchoolName"].ToString();
                    // At this point St_SchoolPopedom still holds an area id of the old year; the
                    // relinking pass below replaces it.
                    Model_School.St_SchoolPopedom = DS_School.Tables[0].Rows[i]["St_SchoolPopedom"].ToString();
                    Model_School.St_SchoolTemp = DS_School.Tables[0].Rows[i]["St_SchoolTemp"].ToString();
                    Model_School.St_SpecialityRemarks = DS_School.Tables[0].Rows[i]["St_SpecialityRemarks"].ToString();
                    Model_School.St_SchoolYear = Model_Year.St_YearId;
                    Bll_School.Add(Model_School);
                }

                //专业类信息集赋值
                ZendaVio.SRMP.EnrolStudents.BLL.Es_SpecialityClass Bll_SpecialityClass = new ZendaVio.SRMP.EnrolStudents.BLL.Es_SpecialityClass();
                ZendaVio.SRMP.EnrolStudents.Model.Es_SpecialityClass Model_SpecialityClass = new ZendaVio.SRMP.EnrolStudents.Model.Es_SpecialityClass();
                DataSet DS_SpecialityClass = Bll_SpecialityClass.GetList("St_SpecialityClassYear='" + DS_Year.Tables[0].Rows[0]["St_YearId"].ToString() + "'");
                for (int i = 0; i < DS_SpecialityClass.Tables[0].Rows.Count; i++)
                {
                    Model_SpecialityClass.St_SpecialityClassId = Bll_SpecialityClass.CreateId();
                    Model_SpecialityClass.St_SpecialityClassName = DS_SpecialityClass.Tables[0].Rows[i]["St_SpecialityClassName"].ToString();
                    Model_SpecialityClass.St_SpecialityClassNameRemarks = DS_SpecialityClass.Tables[0].Rows[i]["St_SpecialityClassNameRemarks"].ToString();
                    Model_SpecialityClass.St_SpecialityClassTemp = DS_SpecialityClass.Tables[0].Rows[i]["St_SpecialityClassTemp"].ToString();
                    Model_SpecialityClass.St_SpecialityClassYear = Model_Year.St_YearId;
                    Bll_SpecialityClass.Add(Model_SpecialityClass);
                }

                //专业信息集赋值
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Speciality Bll_Speciality = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Speciality();
                ZendaVio.SRMP.EnrolStudents.Model.Es_Speciality Model_Speciality = new ZendaVio.SRMP.EnrolStudents.Model.Es_Speciality();
                DataSet DS_Speciality = Bll_Speciality.GetList("St_SpecialityYear='" + DS_Year.Tables[0].Rows[0]["St_YearId"].ToString() + "'");
                for (int i = 0; i < DS_Speciality.Tables[0].Rows.Count; i++)
                {
                    Model_Speciality.St_SpecialityId = Bll_Speciality.CreateId();
                    // St_SpecialityClass still holds an old-year class id here; the relinking pass
                    // below replaces it.
                    Model_Speciality.St_SpecialityClass = DS_Speciality.Tables[0].Rows[i]["St_SpecialityClass"].ToString();
                    Model_Speciality.St_SpecialityName = DS_Speciality.Tables[0].Rows[i]["St_SpecialityName"].ToString();
                    Model_Speciality.St_SpecialityRemarks = DS_Speciality.Tables[0].Rows[i]["St_SpecialityRemarks"].ToString();
                    Model_Speciality.St_SpecialityTemp = DS_Speciality.Tables[0].Rows[i]["St_SpecialityTemp"].ToString();
                    Model_Speciality.St_SpecialityYear = Model_Year.St_YearId;
                    Bll_Speciality.Add(Model_Speciality);
                }

                // The new year row is added only after all children are copied. The reload below
                // expects it first and the source year second.
                Bll_Year.Add(Model_Year);

                //新年份学校关联到新年份的校区
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Year Bll_YearNew = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Year();
                // Row 0 of the reloaded list supplies the new year id and row 1 the source year id
                // for both relinking loops.
                DataSet DS_YearNew = Bll_YearNew.GetDescList("");
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Shool Bll_SchoolUpdate = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Shool();
                ZendaVio.SRMP.EnrolStudents.Model.Es_Shool Model_SchoolUpdate = new ZendaVio.SRMP.EnrolStudents.Model.Es_Shool();
                // Runs once per copied school. It pairs the i-th school of the new year with the
                // i-th school of the source year by position, and re-queries both lists on every
                // pass.
                for (int i = 0; i < DS_School.Tables[0].Rows.Count; i++)
                {
                    DataSet DS_NewSchool = Bll_School.GetList("St_SchoolYear='" + DS_YearNew.Tables[0].Rows[0]["St_YearId"].ToString() + "'");
                    DataSet DS_OldSchool = Bll_School.GetList("St_SchoolYear='" + DS_YearNew.Tables[0].Rows[1]["St_YearId"].ToString() + "'");
                    // Looks up the old area the old school pointed at, then the new-year area with
                    // the same name, doubling any quotes in the embedded values. For example, an
                    // old school under an area named North moves to the new-year area named North.
                    DataSet DS_OldArea = Bll_Area.GetList("St_AreaYear='" + DS_YearNew.Tables[0].Rows[1]["St_YearId"].ToString() + "' and St_AreaId ='" + DS_OldSchool.Tables[0].Rows[i]["St_SchoolPopedom"].ToString().Replace("'", "''") + "'");
                    DataSet DS_NewArea = Bll_Area.GetList("St_AreaYear='" + DS_YearNew.Tables[0].Rows[0]["St_YearId"].ToString() + "' and St_AreaName ='" + DS_OldArea.Tables[0].Rows[0]["St_AreaName"].ToString().Replace("'", "''") + "' ");
                    Model_SchoolUpdate.St_SchoolId = DS_NewSchool.Tables[0].Rows[i]["St_SchoolId"].ToString();
                    Model_SchoolUpdate.St_SchoolName = DS_NewSchool.Tables[0].Rows[i]["St_SchoolName"].ToString();
                    Model_SchoolUpdate.St_SpecialityRemarks = DS_NewSchool.Tables[0].Rows[i]["St_SpecialityRemarks"].ToString();
                    Model_SchoolUpdate.St_SchoolYear = DS_NewSchool.Tables[0].Rows[i]["St_SchoolYear"].ToString();
                    Model_SchoolUpdate.St_SchoolTemp = DS_NewSchool.Tables[0].Rows[i]["St_SchoolTemp"].ToString();
                    // Only the area link changes; the other fields are written back as read, so
                    // Update keeps them.
                    Model_SchoolUpdate.St_SchoolPopedom = DS_NewArea.Tables[0].Rows[0]["St_AreaId"].ToString();
                    Bll_SchoolUpdate.Update(Model_SchoolUpdate);
                }

                //新年份专业关联到新年份的专业类
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Speciality Bll_SpecialityUpdate = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Speciality();
                ZendaVio.SRMP.EnrolStudents.Model.Es_Speciality Model_SpecialityUpdate = new ZendaVio.SRMP.EnrolStudents.Model.Es_Speciality();
                // Mirrors the school pass. The i-th new speciality is paired by position with the
                // i-th old one, and its class is matched by name across the two years.
                for (int i = 0; i < DS_Speciality.Tables[0].Rows.Count; i++)
                {
                    DataSet DS_NewSpeciality = Bll_SpecialityUpdate.GetList("St_SpecialityYear='" + DS_YearNew.Tables[0].Rows[0]["St_YearId"].ToString() + "'");
                    DataSet DS_OldSpeciality = Bll_Speciality.GetList("St_SpecialityYear='" + DS_YearNew.Tables[0].Rows[1]["St_YearId"].ToString() + "'");
                    DataSet DS_OldSpecialityClass = Bll_SpecialityClass.GetList("St_SpecialityClassYear='" + DS_YearNew.Tables[0].Rows[1]["St_YearId"].ToString() + "' and St_SpecialityClassId ='" + DS_OldSpeciality.Tables[0].Rows[i]["St_SpecialityClass"].ToString().Replace("'", "''") + "'");
                    DataSet DS_NewSpecialityClass = Bll_SpecialityClass.GetList("St_SpecialityClassYear='" + DS_YearNew.Tables[0].Rows[0]["St_YearId"].ToString() + "' and St_SpecialityClassName ='" + DS_OldSpecialityClass.Tables[0].Rows[0]["St_SpecialityClassName"].ToString().Replace("'", "''") + "' ");
                    Model_SpecialityUpdate.St_SpecialityId = DS_NewSpeciality.Tables[0].Rows[i]["St_SpecialityId"].ToString();
                    Model_SpecialityUpdate.St_SpecialityName = DS_NewSpeciality.Tables[0].Rows[i]["St_SpecialityName"].ToString();
                    Model_SpecialityUpdate.St_SpecialityRemarks = DS_NewSpeciality.Tables[0].Rows[i]["St_SpecialityRemarks"].ToString();
                    Model_SpecialityUpdate.St_SpecialityYear = DS_NewSpeciality.Tables[0].Rows[i]["St_SpecialityYear"].ToString();
                    Model_SpecialityUpdate.St_SpecialityTemp = DS_NewSpeciality.Tables[0].Rows[i]["St_SpecialityTemp"].ToString();
                    // The new-year class id replaces the old-year class id copied earlier.
                    Model_SpecialityUpdate.St_SpecialityClass = DS_NewSpecialityClass.Tables[0].Rows[0]["St_SpecialityClassId"].ToString();
                    Bll_SpecialityUpdate.Update(Model_SpecialityUpdate);
                }

                // On success the client runs CloseAndRebind, under the same script key the cancel
                // handler uses.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
            }
            catch (Exception ex)
            {
                // Failures are logged the same way as in the cancel handler, then the user is sent
                // to the error page.
                string strConn = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strConn, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
    }
}
