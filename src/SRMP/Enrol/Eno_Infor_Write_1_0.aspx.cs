/*
 * Runs a data-entry page that enrols one student and records that student's first fee payment. On
 * the first request it fills a chain of dependent dropdowns. The year list drives the area list
 * and the two specialty-category lists. The category lists drive the two specialty lists, and the
 * area list drives the school list. Each fill method reads the selected value of the list above
 * it, so the calls must run in that order. The selection-change handlers re-run the same fill
 * methods on postback. The two submit buttons run nearly the same chain of checks and then call
 * AddStu, which builds a student record and a charge record, sets the payment state and saves
 * both. btnCom closes the dialog on the client, and btnNext reloads the page for another entry.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.IO;   
using ZendaVio.SRMP.EnrolStudents.BLL;

namespace SRMP.Enrol
{
    public partial class Eno_Infor_Write_1_0 : System.Web.UI.Page
    {
        #region 实体定义
        /// <summary>
        /// Business-layer objects held as fields. ASP.NET creates a new Page instance for each
        /// request, so every postback gets fresh instances. Nothing stored on them survives between
        /// requests.
        /// </summary>
        Es_Student bllStudent = new Es_Student();
        /// <summary>
        /// Despite its name, bllSpe reads specialty categories
        /// (St_SpecialityClassId/St_SpecialityClassName rows). qy uses it to fill both
        /// dropSpeciality1 and dropSpeciality2.
        /// </summary>
        Es_SpecialityClass bllSpe = new Es_SpecialityClass();
        /// <summary>
        /// bllSpe1 reads individual specialties filtered by category. Specialty fills
        /// dropSpecialty1 from it, and Specialty1 fills dropSpecialty2.
        /// </summary>
        Es_Speciality bllSpe1 = new Es_Speciality();
        /// <summary>
        /// bllYear supplies the full year list and, with the St_YearStates filter, the currently
        /// active year.
        /// </summary>
        Es_Year bllYear = new Es_Year();
        Es_Shool bllShool = new Es_Shool();
        /// <summary>
        /// bllArea supplies the areas of the selected year, which populate dropGraSchool. The
        /// selected area in turn filters the school list.
        /// </summary>
        Es_Area bllArea = new Es_Area();
        /// <summary>
        /// Consulted only in Loadrad. A return value of 1 locks the year dropdown to the active
        /// year; any other value lets the user pick a different year.
        /// </summary>
        Classtest test = new Classtest();
        /// <summary>
        /// bllCharge is used both to look for duplicate invoice numbers before saving and to insert
        /// the new charge row in AddStu.
        /// </summary>
        Es_Charge bllCharge = new Es_Charge();
        #endregion

        #region Page Load
        /// <summary>
        /// Sets defaults and fills every dropdown on the first request only. On postbacks the lists
        /// come back from view state, and the change handlers refill just the affected children.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Refilling on postback would clear Items before the button and change handlers run.
            // The user's selections would be lost, and the handlers would read the default
            // selections instead.
            if (!IsPostBack)
            {
                // Birth dates after today are rejected by the picker. The initial value is today
                // minus 15 years; for example, a form opened on 10 March shows 10 March fifteen
                // years earlier.
                dtpBirth.MaxDate = DateTime.Now;
                // The payment date defaults to the current time. AddStu later refuses to save if
                // the user clears it.
                dtpPayTime.DbSelectedDate = DateTime.Now.ToString();
                dtpBirth.DbSelectedDate = DateTime.Now.AddYears(-15);
                // Order matters below. Loadrad must set the year before qy filters areas and
                // categories by it. qy must fill dropGraSchool, dropSpeciality1 and
                // dropSpeciality2 before Specialty, Specialty1 and ASchool read their selections.
                LoadStu();
                Loadrad();
                qy();
                Specialty();
                Specialty1();
                ASchool();
            }
        }
        #endregion

        #region 年度加载
        /// <summary>
        /// Fills dropTheYear with every year and then applies the active-year rule. The outcome
        /// depends on whether a year marked active exists and on what test.test() returns.
        /// </summary>
        public void Loadrad()
        {
            DataSet dsStu = bllStudent.BaStuList("");
            DataSet dsYear = bllYear.GetList("St_YearStates='激活'");
            DataSet ds = bllYear.GetList("");
            dropTheYear.Items.Clear();
            ListItem aStu;
            // Walks the rows from last to first, so the dropdown shows them in reverse of the
            // order GetList returns. Rows A, B, C become items C, B, A.
            for (int i = ds.Tables[0].Rows.Count - 1; i >= 0; i--)
            {
                aStu = new ListItem();
                aStu.Value = ds.Tables[0].Rows[i]["St_YearId"].ToString();
                aStu.Text = ds.Tables[0].Rows[i]["St_YearName"].ToString();
                dropTheYear.Items.Add(aStu);
            }
            // With no active year the list stays enabled. The DropDownList then treats its first
            // item, which is the last row returned, as selected.
            if (dsYear.Tables[0].Rows.Count != 0)
            {

                // When test.test() is 1, the active year is selected and the list is disabled, so
                // every student entered gets that year.
                if (test.test() == 1)
                {
                    dropTheYear.SelectedValue = dsYear.Tables[0].Rows[0]["St_YearId"].ToString();
                    dropTheYear.Enabled = false;
                }
                else
                {
                    dropTheYear.Enabled = true;
                    // Otherwise the active year is selected and then removed, so only the other
                    // years remain. The DropDownList then reports its first remaining item as
                    // selected. For example, years Y1, Y2, Y3 with Y2 active give the list Y3, Y1,
                    // with Y3 selected.
                    dropTheYear.SelectedValue = dsYear.Tables[0].Rows[0]["St_YearId"].ToString();
                    dropTheYear.Items.Remove(dropTheYear.SelectedItem);
                }
            }
            else
            { dropTheYear.Enabled = true; }
        }
        #endregion

        #region 加载学生信息 u
        public void LoadStu()
        {
            DataSet dsStu = bllStudent.BaStuList("");
        }

        #endregion
        #region 初如化志愿一网站信息 u

        /// <summary>
        /// Fills the first-choice specialty list with the specialties whose category equals the
        /// selection in dropSpeciality1. When no category is selected, SelectedValue is empty and
        /// the filter matches only rows with an empty category.
        /// </summary>
        public void Specialty()
        {
            try
            {
                // GetList takes a raw filter fragment. Doubling single quotes keeps a value such
                // as O'Hara inside the quoted literal as O''Hara.
                DataSet dsspe = bllSpe1.GetList("St_SpecialityClass='" + dropSpeciality1.SelectedValue.Replace("'", "''") + "'");
                // Clearing first lets this method be called again after a category change without
                // duplicating or mixing old entries.
                dropSpecialty1.Items.Clear();
                ListItem aSpe;
                for (int i = 0; i < dsspe.Tables[0].Rows.Count; i++)
                {
                    aSpe = new ListItem();
                    aSpe.Value = dsspe.Tables[0].Rows[i]["St_SpecialityId"].ToString();
                    aSpe.Text = dsspe.Tables[0].Rows[i]["St_SpecialityName"].ToString();
                    dropSpecialty1.Items.Add(aSpe);
                }
            }
            catch (Exception ex)
            {
                // On failure, appends to UserError.txt in the folder one level above this page,
                // using UTF-16 (Encoding.Unicode). The append flag keeps earlier entries.
                string path = Server.MapPath("..\\" + "UserError.txt");
                using StreamWriter sw = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                // Each entry holds the message, the full exception text, the Eo_UserLog session
                // value (empty if absent, via Convert.ToString) and the timestamp. A dashed
                // separator line follows.
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                // Sends the user to the error page with the exception message in the query string.
                // Response.Redirect ends the current response, so nothing after this runs.
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        #endregion
        #region 初如化志愿信息 u
        /// <summary>
        /// Fills the area list and both specialty-category lists for the selected year. It runs
        /// inside the same logging and redirect handler as Specialty.
        /// </summary>
        public void qy()
        {
            try
            {
                // Areas are filtered by St_AreaYear matching the selected year id. With an empty
                // year selection, the filter compares against an empty string.
                DataSet dsarea = bllArea.GetList("St_AreaYear='" + dropTheYear.SelectedValue.Replace("'", "''") + "'");
                dropGraSchool.Items.Clear();
                ListItem aarea;
                for (int i = 0; i < dsarea.Tables[0].Rows.Count; i++)
                {
                    aarea = new ListItem();
                    aarea.Value = dsarea.Tables[0].Rows[i]["St_AreaId"].ToString();
                    aarea.Text = dsarea.Tables[0].Rows[i]["St_AreaName"].ToString();
                    dropGraSchool.Items.Add(aarea);
                }
                // One query feeds both category lists, so first and second choice always offer the
                // same categories for a year.
                DataSet dsspec = bllSpe.GetList("St_SpecialityClassYear='" + dropTheYear.SelectedValue.Replace("'", "''") + "'");
                dropSpeciality1.Items.Clear();
                for (int i = 0; i < dsspec.Tables[0].Rows.Count; i++)
                {
                    // Each list gets its own ListItem objects. Selection state lives on the
                    // ListItem, so sharing instances between dropSpeciality1 and dropSpeciality2
                    // would tie their selections together.
                    ListItem aspec = new ListItem();
                    aspec.Value = dsspec.Tables[0].Rows[i]["St_SpecialityClassId"].ToString();
                    aspec.Text = dsspec.Tables[0].Rows[i]["St_SpecialityClassName"].ToString();
                    dropSpeciality1.Items.Add(aspec);
                }
                dropSpeciality2.Items.Clear();
                for (int i = 0; i < dsspec.Tables[0].Rows.Count; i++)
                {
                    ListItem aspec = new ListItem();
                    aspec.Value = dsspec.Tables[0].Rows[i]["St_SpecialityClassId"].ToString();
                    aspec.Text = dsspec.Tables[0].Rows[i]["St_SpecialityClassName"].ToString();
                    dropSpeciality2.Items.Add(aspec);
                }
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\" + "UserError.txt");
                using StreamWriter sw = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        #endregion


        #region 初如化志愿二网站信息 u
        /// <summary>
        /// Fills the second-choice specialty list from the category selected in dropSpeciality2,
        /// using the same query shape as Specialty. It has no try/catch, so a failure here
        /// propagates to the caller.
        /// </summary>
        public void Specialty1()
        {
            DataSet dsspe = bllSpe1.GetList("St_SpecialityClass='" + dropSpeciality2.SelectedValue.Replace("'", "''") + "'");
            dropSpecialty2.Items.Clear();
            ListItem aSpe;
            for (int i = 0; i < dsspe.Tables[0].Rows.Count; i++)
            {
                aSpe = new ListItem();
                aSpe.Value = dsspe.Tables[0].Rows[i]["St_SpecialityId"].ToString();
                aSpe.Text = dsspe.Tables[0].Rows[i]["St_SpecialityName"].ToString();
                dropSpecialty2.Items.Add(aSpe);
            }
        }
        #endregion

        #region 学校函数 u
        /// <summary>
        /// Fills dropSchool with the schools whose St_SchoolPopedom equals the selected area id in
        /// dropGraSchool. An empty area selection leaves the list filled only with rows matching an
        /// empty value.
        /// </summary>
        public void ASchool()
        {
            DataSet ds = bllShool.GetList("St_SchoolPopedom='" + dropGraSchool.SelectedValue.Replace("'", "''") + "'");
            dropSchool.Items.Clear();
            ListItem aStu;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                aStu = new ListItem();
                aStu.Value = ds.Tables[0].Rows[i]["St_SchoolId"].ToString();
                aStu.Text = ds.Tables[0].Rows[i]["St_SchoolName"].ToString();
                dropSchool.Items.Add(aStu);
            }
        }
        #endregion

        #region 关闭页面
        /// <summary>
        /// Asks the browser to run a client-side function named CancelEdit after the page loads.
        /// Nothing is saved on the server.
        /// </summary>
        protected void Button3_Click1(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }
        #endregion

        #region 完成 u
        /// <summary>
        /// Validates the form in a fixed order, saves through AddStu, and on success tells the
        /// client page to close and rebind.
        /// </summary>
        protected void btnCom_Click(object sender, EventArgs e)
        {
            // Both duplicate lookups run before any field checks. With an empty invoice or exam
            // number they simply search for an empty value; the later empty-field checks still
            // report the missing field.
            DataSet dsCheShi = bllCharge.GetList("St_ChargeNum='" + txtPayNum.Text.ToString().Replace("'", "''") + "'");
            DataSet dsChe = bllStudent.GetList("St_Exam='" + txtExamNumber.Text.ToString().Replace("'", "''") + "'");

            // An if/else chain: only the first failing check writes its alert, and nothing is
            // saved. For example, a blank name with a blank address shows only the name message.
            if (txtStuName.Text.ToString().Trim() == "")
            {
                Response.Write("<script>window.alert('学生姓名不能为空！')</script>");
            }
            else
                if (txtExamNumber.Text.ToString().Trim() == "")
                {
                    Response.Write("<script>window.alert('准考证号不能为空！');</script>");
                }
                else
                    if (dsChe.Tables[0].Rows.Count > 0)
                    {
                        // An exam number already present on any student blocks the save, which
                        // keeps exam numbers unique. The charge row is linked to the student
                        // through this number.
                        Response.Write("<script>window.alert('此准考证号已存在，请重新输入')</script>");
                    }
                    else
                        if (dsCheShi.Tables[0].Rows.Count > 0)
                        {
                            // The invoice number must not match any existing charge row's
                            // St_ChargeNum.
                            Response.Write("<script>window.alert('发票号不能重复，请重新输入')</script>");
                        }
                        else
                            if (txtIDNumber.Text.ToString().Trim() == "")
                            {
                                Response.Write("<script>window.alert('身份证号不能为空！');</script>");
                            }
                                    else
                                        if (txtExamTotal.Text.ToString().Trim() == "")
                                        {
                                            Response.Write("<script>window.alert('中考成绩总分不能为空！');</script>");
                                        }
                                        else
                                            if (!Regex.IsMatch(txtExamTotal.Text.Trim(), @"^[0-9]*$"))
                                            {
                                                // The pattern ^[0-9]*$ accepts only digits after
                                                // trimming, so "85.5", "-1" and "8 5" are rejected.
                                                // An empty string also matches, which is why
                                                // required fields are checked for emptiness first.
                                                Response.Write("<script>window.alert('中考成绩总分只能为数字，请重新输入');</script>");
                                            }
                                            else
                                                if (txtAddress.Text.ToString().Trim() == "")
                                                {
                                                    Response.Write("<script>window.alert('家庭住址不能为空！');</script>");
                                                }
                                                else
                                                    if (txtPostcode.Text.ToString().Trim() == "")
                                                    {
                                                        Response.Write("<script>window.alert('邮政编码不能为空！');</script>");
                                                    }
                                                    else
                                                        if (txtTell.Text.ToString().Trim() == "")
                                                        {
                                                            Response.Write("<script>window.alert('联系电话不能为空！');</script>");
                                                        }
                                                        else
                                                            if (txtFeepayable.Text.ToString().Trim() == "")
                                                            {
                                                                Response.Write("<script>window.alert('应缴费用不能为空！');</script>");
                                                            }
                                                            else
                                                                if (dropTheYear.SelectedValue.ToString() == "")
                                                                {
                                                                    // The year must be chosen. It can be empty when the
                                                                    // year list has no rows.
                                                                    Response.Write("<script>window.alert('所属年度不能为空！');</script>");
                                                                }
                                                                else
                                                                    if (!Regex.IsMatch(txtFeepayable.Text.Trim(), @"^[0-9]*$"))
                                                                    {
                                                                        Response.Write("<script>window.alert('应缴费用只能为数字，请重新输入')</script>");
                                                                    }
                                                                    else
                                                                        if (!Regex.IsMatch(txtderate.Text.Trim(), @"^[0-9]*$"))
                                                                        {
                                                                            // The deduction field is optional. An empty value
                                                                            // passes the digit pattern, and AddStu stores it as
                                                                            // "0".
                                                                            Response.Write("<script>window.alert('减免费用只能为数字，请重新输入')</script>");
                                                                        }
                                                                        else
                                                                            if (txtPayName.Text.ToString().Trim() == "")
                                                                            {
                                                                                Response.Write("<script>window.alert('缴费名称不能为空！');</script>");
                                                                            }
                                                                            else
                                                                                if (txtPay.Text.ToString().Trim() == "")
                                                                                {
                                                                                    Response.Write("<script>window.alert('收费金额不能为空！');</script>");
                                                                                }
                                                                                else
                                                                                    if (!Regex.IsMatch(txtPay.Text.Trim(), @"^[0-9]*$"))
                                                                                    {
                                                                                        // Digits-only amounts reach Convert.ToInt32 in
                                                                                        // AddStu. A digit string above 2147483647 throws
                                                                                        // OverflowException there.
                                                                                        Response.Write("<script>window.alert('收费金额只能为数字，请重新输入');</script>");
                                                                                    }
                                                                                    else
                                                                                        if (txtPayNum.Text.ToString().Trim() == "")
                                                                                        {
                                                                                            Response.Write("<script>window.alert('收费发票号不能为空！');</script>");
                                                                                        }
                                                                                        else
                                                                                            if (dropSpeciality1.SelectedValue == "")
                                                                                            {
                                                                                                // The first-choice category and specialty are
                                                                                                // required. The second choice and the school are not
                                                                                                // checked, and AddStu stores whatever they hold,
                                                                                                // including empty values.
                                                                                                Response.Write("<script>window.alert('专业一大类没有选择，请选择专业一大类！');</script>");
                                                                                            }
                                                                                            else
                                                                                                if (dropSpecialty1.SelectedValue == "")
                                                                                                {
                                                                                                    Response.Write("<script>window.alert('专业一没有选择，请选择专业一！');</script>");
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    // The per-subject grades are optional and checked
                                                                                                    // only when non-empty. The first bad one writes an
                                                                                                    // alert and returns before anything is saved.
                                                                                                    if (txtExamC.Text != "")
                                                                                                    {
                                                                                                        if (!Regex.IsMatch(txtExamC.Text.Trim(), @"^[0-9]*$"))
                                                                                                        {
                                                                                                            Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>");return;
                                                                                                        }
                                                                                                    }
                                                                                                    if (txtExamCh .Text != "")
                                                                                                    {
                                                                                                        if (!Regex.IsMatch(txtExamCh .Text.Trim(), @"^[0-9]*$"))
                                                                                                        {
                                                                                                            Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>");return;
                                                                                                        }
                                                                                                    }
                                                                                                    if (txtExamAdd .Text != "")
                                                                                                    {
                                                                                                        if (!Regex.IsMatch(txtExamAdd .Text.Trim(), @"^[0-9]*$"))
                                                                                                        {
                                                                                                            Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>");return;
                                                                                                        }
                                                                                                    }
                                                                                                    if (txtExamE.Text != "")
                                                                                                    {
                                                                                                        if (!Regex.IsMatch(txtExamE .Text.Trim(), @"^[0-9]*$"))
                                                                                                        {
                                                                                                            Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>");return;
                                                                                                        }
                                                                                                    }
                                                                                                    if (txtExamH.Text != "")
                                                                                                    {
                                                                                                        if (!Regex.IsMatch(txtExamH.Text.Trim(), @"^[0-9]*$"))
                                                                                                        {
                                                                                                            Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>");return;
                                                                                                        }
                                                                                                    }
                                                                                                    if (txtExamM.Text != "")
                                                                                                    {
                                                                                                        if (!Regex.IsMatch(txtExamM.Text.Trim(), @"^[0-9]*$"))
                                                                                                        {
                                                                                                            Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>");return;
                                                                                                        }
                                                                                                    }
                                                                                                    if (txtExamP.Text != "")
                                                                                                    {
                                                                                                        if (!Regex.IsMatch(txtExamP.Text.Trim(), @"^[0-9]*$"))
                                                                                                        {
                                                                                                            Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>");return;
                                                                                                        }
                                                                                                    }
                                                                                                    if (txtExamPo.Text != "")
                                                                                                    {
                                                                                                        if (!Regex.IsMatch(txtExamPo.Text.Trim(), @"^[0-9]*$"))
                                                                                                        {
                                                                                                            Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>");return;
                                                                                                        }
                                                                                                    }
                                                                                                    // AddStu writes its own alert when it refuses to
                                                                                                    // save, so a false result just leaves the form open
                                                                                                    // with the user's input.
                                                                                                    if (!AddStu()) return;
                                                                                                    // The client function CloseAndRebind runs only after
                                                                                                    // both rows were added.
                                                                                                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
                                                                                                }
        }
        #endregion
        #region 添加学生 u
        /// <summary>
        /// Builds a student model and a charge model from the form, derives the payment state, and
        /// adds both rows. It returns false after writing an alert when the payment date is empty
        /// or the payment exceeds what is owed. Callers must run their own field checks first,
        /// because this method parses the fee fields with Convert.ToInt32.
        /// </summary>
        public bool AddStu()
        {
            if (dtpPayTime.SelectedDate == null)
            {
                Response.Write("<script>window.alert('缴费时间不能为空！');</script>");
                return false;
            }

            DataSet dsCheShi = bllCharge.GetList("");

            ZendaVio.SRMP.EnrolStudents.Model.Es_Student aStu = new ZendaVio.SRMP.EnrolStudents.Model.Es_Student();
            ZendaVio.SRMP.EnrolStudents.DAL.Es_Student bll = new ZendaVio.SRMP.EnrolStudents.DAL.Es_Student();
            ZendaVio.SRMP.EnrolStudents.Model.Es_Charge aCharge = new ZendaVio.SRMP.EnrolStudents.Model.Es_Charge();
            ZendaVio.SRMP.EnrolStudents.DAL.Es_Charge bllz = new ZendaVio.SRMP.EnrolStudents.DAL.Es_Charge();

            // The student id comes from the business-layer object and the charge id from the
            // data-layer Es_Charge object. Each is generated independently.
            aStu.St_StudentId = bllStudent.CreateId();
            aCharge.St_ChargeId = bllz.CreateId();
            // Every charge created by this page is stored with sort "1".
            aCharge.St_ChargeSort = "1";
            aStu.St_Name = txtStuName.Text.Trim();
            aStu.St_Sex = radSex.Text.Trim();
            aStu.St_Exam  = txtExamNumber.Text.Trim();
            // The charge carries the student's exam number, which ties the two rows together.
            aCharge.St_ChargeExam = aStu.St_Exam;
            aStu.St_IdentityCard = txtIDNumber.Text.Trim();
            // The birth date is stored as a yyyy-MM-dd string, or null when the picker is empty.
            // For example, 2009-06-01 with any time part becomes "2009-06-01".
            if (dtpBirth.SelectedDate == null)
            { aStu.St_Brith = null; }
            if (dtpBirth.SelectedDate != null)
            { aStu.St_Brith = dtpBirth.SelectedDate.Value.Date.ToString("yyyy-MM-dd"); }
            aStu.St_Live = radStay.Text.Trim();
            aStu.St_GoverFace = radAccFace.Text.Trim();
            aStu.St_GradeAll = txtExamTotal.Text.Trim();
            aStu.St_Address = txtAddress.Text.Trim();
            aStu.St_Code = txtPostcode.Text.Trim();
            aStu.St_Phone = txtTell.Text.Trim();
            // The payable fee is stored untrimmed; the digit check was applied to the trimmed
            // text.
            aStu.St_Charge_All = txtFeepayable.Text.ToString();
            aCharge.St_ChargeNames = txtPayName.Text.Trim();
            aCharge.St_Charge = txtPay.Text;
            // The full value from the picker is kept, including its time part.
            aCharge.St_ChargeTime = dtpPayTime.SelectedDate.Value;
            aCharge.St_ChargeNum = txtPayNum.Text.Trim();
            // Stores the ids selected in each dropdown, not their display text. Empty
            // second-choice or school selections are saved as empty strings.
            aStu.St_StudentYear = dropTheYear.SelectedValue;         
            aStu.St_Speciality = dropSpeciality1.SelectedValue;
            aStu.St_Specialitys = dropSpeciality2.SelectedValue;
            aStu.St_SpecialityLog = dropSpecialty1.SelectedValue;
            aStu.St_SpecialityLogs = dropSpecialty2.SelectedValue;
            aStu.St_School = dropSchool.SelectedValue;
            // The school's display name is stored next to its id. It becomes an empty string when
            // dropSchool has no items to select.
            aStu.St_SchoolLog = dropSchool.SelectedItem == null ? "" : dropSchool.SelectedItem.Text.ToString();
            aStu.St_GradeChinese = txtExamC.Text.Trim();
            aStu.St_GradeMath = txtExamM.Text.Trim();
            aStu.St_GradeEnglish = txtExamE.Text.Trim();
            aStu.St_GradePhysics = txtExamP.Text.Trim();
            aStu.St_GradeChymist = txtExamCh.Text.Trim();
            aStu.St_GradePolity = txtExamPo.Text.Trim();
            aStu.St_GradeHistroy = txtExamH.Text.Trim();
            aStu.St_GradeOther = txtExamAdd.Text.Trim();
            aStu.St_ParentAppellation = txtParentLitile1.Text.Trim();            
            aStu.St_ParentName = txtParentName1.Text.Trim();
            aStu.St_ParentWork = txtParentJop1.Text.Trim();
            aStu.St_ParentsAppellation = txtParentLitile2.Text.Trim();
            aStu.St_ParentsName = txtParentName2.Text.Trim();
            aStu.St_ParentsWork = txtParentJop2.Text.Trim();
            aStu.St_ParentPhone = txtParentTel1.Text.Trim();
            aStu.St_ParentsPhone = txtParentTel2.Text.Trim();
            aStu.St_School_Remarks = txtRemarks.Text.Trim();
            aStu.St_Long = txtStuForte.Text.Trim();
            // The amount actually paid is taken from the same field as the charge amount.
            aStu.St_Actual = txtPay.Text;
            if (txtderate .Text == "")
            {
                // An empty deduction becomes "0" so the arithmetic below can parse it.
                aStu.St_derate = "0";
            }
            else
            {
            aStu.St_derate = txtderate.Text;
            }
            // The enrolment date is today at midnight, with no time of day.
            aStu.St_Time = System.DateTime.Today;
            // The class is set to the literal four-character text "null", not a null reference.
            aStu.St_Student_Class = "null";
            aStu.St_State = "是";
            // Owed equals payable minus deduction. With payable 3000, deduction 500 and paid 2000,
            // owed is 2500 and exceeds the payment, so the state is "否" (not fully paid).
            if (Convert.ToInt32(txtFeepayable.Text) - Convert.ToInt32(aStu.St_derate) > (Convert.ToInt32(txtPay.Text)))
            {
                aStu.St_Charge_State = "否";
            }

            // Paying more than is owed aborts the save. With payable 3000, deduction 500 and paid
            // 2600, owed 2500 is less than 2600, so the alert is shown and false is returned.
            if (Convert.ToInt32(txtFeepayable.Text) - Convert.ToInt32(aStu.St_derate) < (Convert.ToInt32(txtPay.Text)))
            { 
                Response.Write("<script>window.alert('实际缴费已超出应缴费用，请重新核对数据！')</script>"); 
                return false;
            }

             // An exact payment marks the student as paid: 3000 - 500 = 2500 with 2500 paid gives
             // "是". Exactly one of these three comparisons holds for any parsed values.
             if (Convert.ToInt32(txtFeepayable.Text) - Convert.ToInt32(aStu.St_derate) == (Convert.ToInt32(txtPay.Text)))
            {
                aStu.St_Charge_State = "是";
            }
             // The student row is added before the charge row. Both use ids generated above.
             bllStudent.Add(aStu);
             bllCharge.Add(aCharge);
             return true;
        }
        #endregion

        /// <summary>
        /// Runs the same kind of checks as btnCom_Click, then saves and reloads the page blank for
        /// the next student. The chain has no selected-year check, and the deduction is checked
        /// only after the grades.
        /// </summary>
        protected void btnNext_Click(object sender, EventArgs e)
        {
            // As in btnCom_Click, both duplicate lookups run before the field checks.
            DataSet dsCheShi = bllCharge.GetList("St_ChargeNum='" + txtPayNum.Text.ToString().Replace("'", "''") + "'");
            DataSet dsChe = bllStudent.GetList("St_Exam='" + txtExamNumber.Text.ToString().Replace("'", "''") + "'");

            // Only the first failing check writes an alert; the rest are skipped and nothing is
            // saved.
            if (txtStuName.Text.ToString().Trim() == "")
            {
                Response.Write("<script>window.alert('学生姓名不能为空！')</script>");
            }
            else
                if (txtExamNumber.Text.ToString().Trim() == "")
                {
                    Response.Write("<script>window.alert('准考证号不能为空！');</script>");
                }
                else
                    if (dsChe.Tables[0].Rows.Count > 0)
                    {
                        Response.Write("<script>window.alert('此准考证号已存在，请重新输入')</script>");
                    }
                    else
                        if (dsCheShi.Tables[0].Rows.Count > 0)
                        {
                            Response.Write("<script>window.alert('发票号不能重复，请重新输入')</script>");
                        }
                        else
                            if (txtIDNumber.Text.ToString().Trim() == "")
                            {
                                Response.Write("<script>window.alert('身份证号不能为空！');</script>");
                            } 
                                    else
                                        if (txtExamTotal.Text.ToString().Trim() == "")
                                        {
                                            Response.Write("<script>window.alert('中考成绩总分不能为空！');</script>");
                                        }
                                        else
                                            if (!Regex.IsMatch(txtExamTotal.Text.Trim(), @"^[0-9]*$"))
                                            {
                                                Response.Write("<script>window.alert('中考成绩总分只能为数字，请重新输入');</script>");
                                            }
                                            else
                                                if (txtAddress.Text.ToString().Trim() == "")
                                                {
                                                    Response.Write("<script>window.alert('家庭住址不能为空！');</script>");
                                                }
                                                else
                                                    if (txtPostcode.Text.ToString().Trim() == "")
                                                    {
                                                        Response.Write("<script>window.alert('邮政编码不能为空！');</script>");
                                                    }
                                                    else
                                                        if (txtTell.Text.ToString().Trim() == "")
                                                        {
                                                            Response.Write("<script>window.alert('联系电话不能为空！');</script>");
                                                        }
                                                        else
                                                            if (txtFeepayable.Text.ToString().Trim() == "")
                                                            {
                                                                Response.Write("<script>window.alert('应缴费用不能为空！');</script>");
                                                            }
                                                            else
                                                                if (!Regex.IsMatch(txtFeepayable.Text.Trim(), @"^[0-9]*$"))
                                                                {
                                                                    Response.Write("<script>window.alert('应缴费用只能为数字，请重新输入')</script>");
                                                                }
                                                                else
                                                                    if (txtPayName.Text.ToString().Trim() == "")
                                                                    {
                                                                        Response.Write("<script>window.alert('缴费名称不能为空！');</script>");
                                                                    }
                                                                    else
                                                                        if (txtPay.Text.ToString().Trim() == "")
                                                                        {
                                                                            Response.Write("<script>window.alert('收费金额不能为空！');</script>");
                                                                        }
                                                                        else
                                                                            if (!Regex.IsMatch(txtPay.Text.Trim(), @"^[0-9]*$"))
                                                                            {
                                                                                // Amounts are limited to digits here because AddStu
                                                                                // parses them with Convert.ToInt32.
                                                                                Response.Write("<script>window.alert('收费金额只能为数字，请重新输入');</script>");
                                                                            }
                                                                            else
                                                                                if (txtPayNum.Text.ToString().Trim() == "")
                                                                                {
                                                                                    Response.Write("<script>window.alert('收费发票号不能为空！');</script>");
                                                                                }
                                                                                else
                                                                                    if (dropSpeciality1.SelectedValue == "")
                                                                                    {
                                                                                        Response.Write("<script>window.alert('专业一大类没有选择，请选择专业一大类！');</script>");
                                                                                    }
                                                                                    else
                                                                                        if (dropSpecialty1.SelectedValue == "")
                                                                                        {
                                                                                            // The first-choice category and specialty are
                                                                                            // required; the second choice and the school are
                                                                                            // optional.
                                                                                            Response.Write("<script>window.alert('专业一没有选择，请选择专业一！');</script>");
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            // The optional grade fields are checked only when
                                                                                            // non-empty. The first bad value writes an alert and
                                                                                            // returns.
                                                                                            if (txtExamC.Text != "")
                                                                                            {
                                                                                                if (!Regex.IsMatch(txtExamC.Text.Trim(), @"^[0-9]*$"))
                                                                                                {
                                                                                                    Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>"); return;
                                                                                                }
                                                                                            }
                                                                                            if (txtExamCh.Text != "")
                                                                                            {
                                                                                                if (!Regex.IsMatch(txtExamCh.Text.Trim(), @"^[0-9]*$"))
                                                                                                {
                                                                                                    Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>"); return;
                                                                                                }
                                                                                            }
                                                                                            if (txtExamAdd.Text != "")
                                                                                            {
                                                                                                if (!Regex.IsMatch(txtExamAdd.Text.Trim(), @"^[0-9]*$"))
                                                                                                {
                                                                                                    Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>"); return;
                                                                                                }
                                                                                            }
                                                                                            if (txtExamE.Text != "")
                                                                                            {
                                                                                                if (!Regex.IsMatch(txtExamE.Text.Trim(), @"^[0-9]*$"))
                                                                                                {
                                                                                                    Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>"); return;
                                                                                                }
                                                                                            }
                                                                                            if (txtExamH.Text != "")
                                                                                            {
                                                                                                if (!Regex.IsMatch(txtExamH.Text.Trim(), @"^[0-9]*$"))
                                                                                                {
                                                                                                    Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>"); return;
                                                                                                }
                                                                                            }
                                                                                            if (txtExamM.Text != "")
                                                                                            {
                                                                                                if (!Regex.IsMatch(txtExamM.Text.Trim(), @"^[0-9]*$"))
                                                                                                {
                                                                                                    Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>"); return;
                                                                                                }
                                                                                            }
                                                                                            if (txtExamP.Text != "")
                                                                                            {
                                                                                                if (!Regex.IsMatch(txtExamP.Text.Trim(), @"^[0-9]*$"))
                                                                                                {
                                                                                                    Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>"); return;
                                                                                                }
                                                                                            }
                                                                                            if (txtExamPo.Text != "")
                                                                                            {
                                                                                                if (!Regex.IsMatch(txtExamPo.Text.Trim(), @"^[0-9]*$"))
                                                                                                {
                                                                                                    Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>"); return;
                                                                                                }
                                                                                            }
                                                                                            // An empty deduction passes this pattern, and AddStu
                                                                                            // converts it to "0".
                                                                                            if (!Regex.IsMatch(txtderate.Text.Trim(), @"^[0-9]*$"))
                                                                                            {
                                                                                                Response.Write("<script>window.alert('减免费用只能为数字，请重新输入')</script>");
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (!AddStu()) return;
                                                                                                // Redirecting issues a fresh GET, so Page_Load's
                                                                                                // first-request branch runs again. That resets the
                                                                                                // dates and repopulates every dropdown for the next
                                                                                                // entry.
                                                                                                Response.Redirect("Eno_Infor_Write_1_0.aspx");
                                                                                            }
                                                                                        }

        }

        /// <summary>
        /// A new first-choice category refills only the first-choice specialty list.
        /// </summary>
        protected void dropSpeciality1_SelectedIndexChanged(object sender, EventArgs e)
        {
            Specialty();
        }
        /// <summary>
        /// A new second-choice category refills only the second-choice specialty list.
        /// </summary>
        protected void dropSpeciality2_SelectedIndexChanged(object sender, EventArgs e)
        {
            Specialty1();
        }
        /// <summary>
        /// A new area refills the school list.
        /// </summary>
        protected void dropGraSchool_SelectedIndexChanged(object sender, EventArgs e)
        {
            ASchool();
        }
        /// <summary>
        /// A year change cascades through every dependent list.
        /// </summary>
        protected void dropTheYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            // qy runs first because it refills the area and category lists. ASchool, Specialty and
            // Specialty1 then read their new default selections.
            qy();
            ASchool();
            Specialty();
            Specialty1();
        }
    }
}
