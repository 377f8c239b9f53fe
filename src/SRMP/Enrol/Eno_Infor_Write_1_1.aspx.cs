/*
 * Edits one enrolled student's record, chosen by the ID query value, together with that student's
 * payment rows. On first load it fills the cascading drop-down lists in a fixed order: year first,
 * then the areas and speciality classes for that year, then the specialities for each class and
 * the schools for the area. After that it copies the stored student into the form, and the
 * selection-changed handlers rerun the same fillers on postback. btnOk_Click validates the form,
 * rebuilds the paid total from the existing charge rows and sets the charge state by comparing
 * that total with the fee minus the reduction. It then writes the first charge row and updates the
 * student. The data methods log exceptions to UserError.txt and redirect to the error page.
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
using ZendaVio.SRMP.EnrolStudents.BLL;
using Model = ZendaVio.SRMP.EnrolStudents.Model;
using DAL = ZendaVio.SRMP.EnrolStudents.DAL;

namespace SRMP.Enrol
{
    public partial class Eno_Infor_Write_1_1 : System.Web.UI.Page
    {
        /// <summary>
        /// Business-layer objects used by the fill methods and by btnOk_Click. ASP.NET builds a new
        /// page object for each request, so these fields, and anything set on them, do not carry
        /// over between postbacks.
        /// </summary>
        Es_Student bllStudent = new Es_Student();
        Es_Charge bllCharge = new Es_Charge();
        Es_SpecialityClass bllSpe = new Es_SpecialityClass();
        Es_Speciality bllSpe1 = new Es_Speciality();
        Es_Year bllYear = new Es_Year();
        Es_Area bllArea = new Es_Area();
        Es_Shool bllShool = new Es_Shool();
        /// <summary>
        /// model is filled field by field in btnOk_Click, including St_StudentId taken from the ID
        /// query value, and is then passed to bllStudent.Update.
        /// </summary>
        Model.Es_Student model = new Model.Es_Student(); DAL.Es_Student dal = new DAL.Es_Student();

        /// <summary>
        /// MCharge first holds the values written to the first charge row. Each pass of the
        /// relinking loop in btnOk_Click then replaces it with a model loaded through
        /// bllCharge.GetModel.
        /// </summary>
        Model.Es_Charge MCharge = new Model.Es_Charge(); DAL.Es_Charge DCharge = new DAL.Es_Charge();
        /// <summary>
        /// Only Loadrad reads this field: the result of test.test() decides whether the year list
        /// is locked to the active year.
        /// </summary>
        Classtest test = new Classtest(); 
        protected void Page_Load(object sender, EventArgs e)
        {
            // The fillers run only on the first request; postbacks rely on the selection handlers
            // below. The order matters because each filler filters on a selection made by the one
            // before it. qy needs the year, Specialty and Specialty1 need the class lists that qy
            // builds, and ASchool needs the area list that qy builds.
            if (!IsPostBack)
            {
                Loadrad();//加载常规数据
                qy();//加载所在地区
                Specialty();//加载专业一班级
                Specialty1();//加载专业二班级
                ASchool();//加载录取学校
                // This datashow call comes after every dependent list has been filled, so the
                // stored selections are set against populated lists. Loadrad has already called it
                // once, before those lists existed.
                datashow();
            }
        }
        /// <summary>
        /// Fills the year list and picks the active year. dset holds only the rows whose
        /// St_YearStates carries the activated value; da holds every year row, because its filter
        /// is empty.
        /// </summary>
        public void Loadrad()
        {
            try
            {
                DataSet dset = bllYear.GetList("St_YearStates='激活'");
                DataSet da = bllYear.GetList("");

                //所属年级
                dropTheYear.Items.Clear();
                // Walks the rows from last to first, so the row GetList returns last is listed
                // first. For example, rows Y1, Y2 and Y3 appear as Y3, Y2, Y1.
                for (int i = da.Tables[0].Rows.Count - 1; i >= 0; i--)
                {
                    ListItem list = new ListItem();
                    list.Value = da.Tables[0].Rows[i]["St_YearId"].ToString();
                    list.Text = da.Tables[0].Rows[i]["St_YearName"].ToString();
                    dropTheYear.Items.Add(list);

                }

                // Only the first active row is used, even when several years carry the activated
                // state.
                if (dset.Tables[0].Rows.Count != 0)
                {
                    // When test.test() returns 1, the active year is selected and the list is
                    // disabled so it cannot change. Otherwise the list stays enabled, and the
                    // active year is selected only so that it can be removed through SelectedItem,
                    // leaving the other years as the choices.
                    if (test.test() == 1)
                    {
                        dropTheYear.SelectedValue = dset.Tables[0].Rows[0]["St_YearId"].ToString();
                        dropTheYear.Enabled = false;
                    }
                    else
                    {
                        dropTheYear.Enabled = true;
                        dropTheYear.SelectedValue = dset.Tables[0].Rows[0]["St_YearId"].ToString();
                        dropTheYear.Items.Remove(dropTheYear.SelectedItem);
                    }

                }
                else
                {
                    // With no active year, every year stays selectable and the list keeps its
                    // default selection.
                    dropTheYear.Enabled = true;
                }
                // This call runs before qy, Specialty, Specialty1 and ASchool have filled their
                // lists; Page_Load calls datashow again after them.
                datashow();
            }
            catch(Exception ex)
            {
                  //错误信息输出
                string ErrorFile = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(ErrorFile, true, System.Text.Encoding.Unicode);
                // Appends a Unicode entry holding the message, the full exception text, the user
                // from Session["Eo_UserLog"] and the current time, followed by a separator line.
                // The file lies one folder above this page, and each catch block in this class
                // writes to it the same way.
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                // The exception message goes to the error page in the ErrorId query value,
                // followed by a request to contact the administrator.
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");

            }
            
        }
        //所在地区
        public void qy()
        {
            try
            {
                // Both queries in qy filter on the year selected in dropTheYear, so Loadrad must
                // have filled and set that list first.
                DataSet aa = bllArea.GetList("St_AreaYear='" + dropTheYear.SelectedValue + "'");
                dropGraSchool.Items.Clear();
                for (int i = 0; i < aa.Tables[0].Rows.Count; i++)
                {
                    ListItem list = new ListItem();
                    list.Value = aa.Tables[0].Rows[i]["St_AreaId"].ToString();
                    list.Text = aa.Tables[0].Rows[i]["St_AreaName"].ToString();
                    dropGraSchool.Items.Add(list);

                }
                // One set of speciality-class rows feeds both dropSpeciality1 and dropSpeciality2,
                // so the two class lists offer the same items.
                DataSet ss = bllSpe.GetList("St_SpecialityClassYear='" + dropTheYear.SelectedValue + "'");
                dropSpeciality1.Items.Clear();
                for (int i = 0; i < ss.Tables[0].Rows.Count; i++)
                {
                    ListItem list = new ListItem();
                    list.Value = ss.Tables[0].Rows[i]["St_SpecialityClassId"].ToString();
                    list.Text = ss.Tables[0].Rows[i]["St_SpecialityClassName"].ToString();
                    dropSpeciality1.Items.Add(list);
                }
                dropSpeciality2.Items.Clear();
                for (int i = 0; i < ss.Tables[0].Rows.Count; i++)
                {
                    ListItem list = new ListItem();
                    list.Value = ss.Tables[0].Rows[i]["St_SpecialityClassId"].ToString();
                    list.Text = ss.Tables[0].Rows[i]["St_SpecialityClassName"].ToString();
                    dropSpeciality2.Items.Add(list);
                }

            }
            catch (Exception ex)
            {
                   //错误信息输出
                string ErrorFile = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(ErrorFile, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        public void Specialty()//专业一大类
        {//专业一
            try
            {
                // Lists the specialities whose St_SpecialityClass equals the class picked in
                // dropSpeciality1. Because dropSpecialty1 is cleared first, a second call after a
                // class change replaces the items instead of appending to them.
                DataSet ds = bllSpe1.GetList("St_SpecialityClass='" + dropSpeciality1.SelectedValue + "'");
                dropSpecialty1.Items.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ListItem list1 = new ListItem();
                    list1.Value = ds.Tables[0].Rows[i]["St_SpecialityId"].ToString();
                    list1.Text = ds.Tables[0].Rows[i]["St_SpecialityName"].ToString();
                    dropSpecialty1.Items.Add(list1);

                }
            }
            catch (Exception ex)
            {
                   //错误信息输出
                string ErrorFile = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(ErrorFile, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");



            }
            
        }
        public void Specialty1()//专业二大类
        {//专业二
            try
            {
                // Works like Specialty, but is driven by dropSpeciality2 and fills dropSpecialty2.
                DataSet ds = bllSpe1.GetList("St_SpecialityClass='" + dropSpeciality2.SelectedValue + "'");
                dropSpecialty2.Items.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ListItem list1 = new ListItem();
                    list1.Value = ds.Tables[0].Rows[i]["St_SpecialityId"].ToString();
                    list1.Text = ds.Tables[0].Rows[i]["St_SpecialityName"].ToString();
                    dropSpecialty2.Items.Add(list1);

                }
            }
            catch (Exception ex)
            {
                   //错误信息输出
                string ErrorFile = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(ErrorFile, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }


        public void ASchool()
        {//录取学校
            try
            {
                // Schools are filtered by the area chosen in dropGraSchool through
                // St_SchoolPopedom, so qy must have built that area list before this runs.
                DataSet ss = bllShool.GetList("St_SchoolPopedom='" + dropGraSchool.SelectedValue + "'");
                dropSchool.Items.Clear();
                for (int i = 0; i < ss.Tables[0].Rows.Count; i++)
                {
                    ListItem list = new ListItem();
                    list.Value = ss.Tables[0].Rows[i]["St_SchoolId"].ToString();
                    list.Text = ss.Tables[0].Rows[i]["St_SchoolName"].ToString();
                    dropSchool.Items.Add(list);
                }
            }
            catch (Exception ex)
            {
                   //错误信息输出
                string ErrorFile = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(ErrorFile, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        public void datashow()
        {//信息显示
            try
            {
                // Loads the student named by the ID query value; single quotes are doubled before
                // the value goes into the filter text.
                DataSet ds = bllStudent.BaStuList("St_StudentId='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");
                // Charge rows are matched by the exam number in the first student row, so a row
                // for ID must exist. Without one, this read throws and the catch block handles it
                // before the count check below is reached.
                DataSet dd = bllCharge.GetList("St_ChargeExam='" + ds.Tables[0].Rows[0]["St_Exam"].ToString().Replace("'", "''") + "'");
                if (ds.Tables[0].Rows.Count != 0)
                {//基本信息
                    txtStuName.Text = ds.Tables[0].Rows[0]["St_Name"].ToString();
                    // Setting Text on a RadioButtonList selects the item whose value equals the
                    // stored text.
                    radSex.Text = ds.Tables[0].Rows[0]["St_Sex"].ToString();
                    txtExamNumber.Text = ds.Tables[0].Rows[0]["St_Exam"].ToString();
                    txtIDNumber.Text = ds.Tables[0].Rows[0]["St_IdentityCard"].ToString();
                    // Convert.ToDateTime throws on a DBNull birth date, which ends in the catch
                    // block.
                    dtpBirth.SelectedDate = (Convert.ToDateTime(ds.Tables[0].Rows[0]["St_Brith"]));
                    radStay.Text =ds.Tables[0].Rows[0]["St_Live"].ToString();
                    radAccFace.Text = ds.Tables[0].Rows[0]["St_GoverFace"].ToString();
                    txtExamTotal.Text= ds.Tables[0].Rows[0]["St_GradeAll"].ToString();
                    txtAddress.Text=ds.Tables[0].Rows[0]["St_Address"].ToString();
                    txtPostcode.Text=ds.Tables[0].Rows[0]["St_Code"].ToString();
                    txtTell.Text=ds.Tables[0].Rows[0]["St_Phone"].ToString();
                    txtFeepayable.Text=ds.Tables[0].Rows[0]["St_Charge_All"].ToString();
                    txtPayName.Text=ds.Tables[0].Rows[0]["St_ChargeNames"].ToString();
                    txtPay.Text = ds.Tables[0].Rows[0]["St_Charge"].ToString();
                    txtderate.Text = ds.Tables[0].Rows[0]["St_derate"].ToString();
                    // The pay date comes from the first charge row only; with no charge row, the
                    // picker keeps its current value.
                    if (dd.Tables[0].Rows.Count != 0)
                    {
                        dtpPayTime.SelectedDate = (Convert.ToDateTime(dd.Tables[0].Rows[0]["St_ChargeTime"]));
                    }
                  
                    txtPayNum.Text=ds.Tables[0].Rows[0]["St_ChargeNum"].ToString();
                    //文化优势
                    dropTheYear.SelectedValue = ds.Tables[0].Rows[0]["St_StudentYear"].ToString();
                    // Only selections change for the year and class lists here. qy is not rerun,
                    // so the area and class lists still hold the items built for the year that
                    // Loadrad chose.
                    dropSpeciality1.SelectedValue=ds.Tables[0].Rows[0]["St_Speciality"].ToString();
                    dropSpeciality2.SelectedValue=ds.Tables[0].Rows[0]["St_Specialitys"].ToString();

                    // Specialty runs after the class value is set and before the stored speciality
                    // is selected, because it rebuilds dropSpecialty1 from that class. Reversing
                    // the order would select against the old items and then clear them.
                    Specialty();
                    dropSpecialty1.SelectedValue = ds.Tables[0].Rows[0]["St_SpecialityLog"].ToString();//专业一班级
                    Specialty1();
                    dropSpecialty2.SelectedValue = ds.Tables[0].Rows[0]["St_SpecialityLogs"].ToString();//专业二班级

                    // Schools follow the same order: the area is set first, then ASchool rebuilds
                    // dropSchool, and only then is the stored school selected.
                    dropGraSchool.SelectedValue = ds.Tables[0].Rows[0]["St_SchoolPopedom"].ToString();//学校地区
                    ASchool();
                    dropSchool.SelectedValue = ds.Tables[0].Rows[0]["St_School"].ToString();//录取学校
                    dropSchool.Text = ds.Tables[0].Rows[0]["St_SchoolLog"].ToString();
                    //优势信息
                    txtExamC.Text=ds.Tables[0].Rows[0]["St_GradeChinese"].ToString();
                    txtExamM.Text=ds.Tables[0].Rows[0]["St_GradeMath"].ToString();
                    txtExamE.Text=ds.Tables[0].Rows[0]["St_GradeEnglish"].ToString();
                    txtExamP.Text=ds.Tables[0].Rows[0]["St_GradePhysics"].ToString();
                    txtExamCh.Text=ds.Tables[0].Rows[0]["St_GradeChymist"].ToString();
                    txtExamPo.Text=ds.Tables[0].Rows[0]["St_GradePolity"].ToString();
                    txtExamH.Text=ds.Tables[0].Rows[0]["St_GradeHistroy"].ToString();
                    txtExamAdd.Text=ds.Tables[0].Rows[0]["St_GradeOther"].ToString();
                    //监护人信息
                    txtParentLitile1.Text=ds.Tables[0].Rows[0]["St_ParentAppellation"].ToString();
                    txtParentName1.Text=ds.Tables[0].Rows[0]["St_ParentName"].ToString();
                    txtParentJop1.Text=ds.Tables[0].Rows[0]["St_ParentWork"].ToString();
                    txtParentLitile2.Text=ds.Tables[0].Rows[0]["St_ParentsAppellation"].ToString();
                    txtParentName2.Text=ds.Tables[0].Rows[0]["St_ParentsName"].ToString();
                    txtParentJop2.Text=ds.Tables[0].Rows[0]["St_ParentsWork"].ToString();
                    txtParentTel1.Text=ds.Tables[0].Rows[0]["St_ParentPhone"].ToString();
                    txtParentTel2.Text=ds.Tables[0].Rows[0]["St_ParentsPhone"].ToString();
                    //其他
                    txtRemarks.Text=ds.Tables[0].Rows[0]["St_School_Remarks"].ToString();
                    txtStuForte.Text=ds.Tables[0].Rows[0]["St_Long"].ToString();

                    // An empty St_User shows the fixed fallback label text instead of a blank.
                    if (ds.Tables[0].Rows[0]["St_User"].ToString() == "")
                    {
                        Label2.Text = "相关人员";
                    }
                    else
                    {
                        Label2.Text = ds.Tables[0].Rows[0]["St_User"].ToString();
                    }
                    // Label3 shows St_Time1 as stored; btnOk_Click reads the same column back into
                    // St_Time.
                    Label3.Text = ds.Tables[0].Rows[0]["St_Time1"].ToString();
                    //状态
                    radEff.Text = ds.Tables[0].Rows[0]["St_State"].ToString();
                }
            }
            catch(Exception ex)
            {
                //错误信息输出
                string ErrorFile = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(ErrorFile, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void Button_Click(object sender, EventArgs e)
        {
            // Only emits a call to the client-side CancelEdit function when the page reloads;
            // nothing on the server is read or written.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true); //取消
        }
        protected void btnOk_Click(object sender, EventArgs e)
        {//保存按钮
            // btnOk_Click works in this order: it loads the current rows and validates each field,
            // where each failure writes an alert script and returns before any write. It then
            // copies the form into model, computes the paid total, sets or rejects the charge
            // state, writes the charge rows and finally updates the student.
            string st = "";
            string sh = "";
            // reString builds the paid total again while the charge rows are relinked; the result
            // becomes St_Actual.
            string reString = "";
            // shuzhi first takes the stored St_Actual but is overwritten with the entered amount
            // before it is used. It is the total compared with the fee minus the reduction.
            string shuzhi="";

            // These four lookups run before the try, so a failure here, such as an ID with no
            // student row, is not logged by this method's catch block. ds is the stored student
            // and dd its charge rows under the old exam number. ds2 holds any charge with the
            // entered invoice number, and ds1 any student with the entered exam number.
            DataSet ds = bllStudent.BaStuList("St_StudentId='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");
            DataSet dd = bllCharge.GetList("St_ChargeExam='" + ds.Tables[0].Rows[0]["St_Exam"].ToString().Replace("'", "''") + "'");
            DataSet ds2 = bllCharge.GetList("St_ChargeNum='" + txtPayNum.Text.ToString().Replace("'", "''") + "'");
            DataSet ds1 = bllStudent.GetList("St_Exam='" + txtExamNumber.Text.ToString().Replace("'", "''") + "'");
            try
            {
                //判断准考证号
                st = ds.Tables[0].Rows[0]["St_Exam"].ToString();
                sh = ds.Tables[0].Rows[0]["St_ChargeNum"].ToString();
                shuzhi = ds.Tables[0].Rows[0]["St_Actual"].ToString();
                if (txtStuName.Text.ToString().Trim() == "")
                {
                    Response.Write("<script>window.alert('学生姓名不能为空！')</script>");
                    return;
                }
                if (txtExamNumber.Text.ToString().Trim() == "")
                {
                    Response.Write("<script>window.alert('准考证号不能为空！');</script>");
                    return;
                }
                // The exam number is checked for duplicates only when it differs from the stored
                // one, so saving it unchanged does not clash with the student's own row.
                if (txtExamNumber.Text != st)
                {
                    if (ds1.Tables[0].Rows.Count != 0)
                    {
                        Response.Write("<script>window.alert('此准考证号已存在，请重新输入')</script>");
                        return;
                    }
                }
                // The invoice number follows the same rule: only a changed number is checked
                // against existing charge rows.
                if (txtPayNum.Text != sh)//发票
                {
                    if (ds2.Tables[0].Rows.Count != 0)
                    {
                        Response.Write("<script>window.alert('发票号不能重复，请重新输入')</script>");
                        return;
                    }
                }
                if (txtIDNumber.Text.ToString().Trim() == "")
                {
                    Response.Write("<script>window.alert('身份证号不能为空！');</script>");
                    return;
                }
                if (txtExamTotal.Text.ToString().Trim() == "")
                {
                    Response.Write("<script>window.alert('中考成绩总分不能为空！');</script>");
                    return;
                }
                // The pattern accepts digits only, so signs, decimal points and inner spaces fail.
                // For example, "560" passes and "560.5" does not.
                bool a = System.Text.RegularExpressions.Regex.IsMatch(txtExamTotal.Text.Trim(), @"^[0-9]*$");
                if (!a)
                {
                    Response.Write("<script>window.alert('中考成绩总分只能为数字，请重新输入');</script>");
                    return;
                }
                if (txtAddress.Text.ToString().Trim() == "")
                {
                    Response.Write("<script>window.alert('家庭住址不能为空！');</script>");
                    return;
                }
                if (txtPostcode.Text.ToString().Trim() == "")
                {
                    Response.Write("<script>window.alert('邮政编码不能为空！');</script>");
                    return;
                }

                if (txtTell.Text.ToString().Trim() == "")
                {
                    Response.Write("<script>window.alert('联系电话不能为空！');</script>");
                    return;
                }
                if (txtFeepayable.Text.ToString().Trim() == "")
                {
                    Response.Write("<script>window.alert('应缴费用不能为空！');</script>");
                    return;
                }
                // Digits only lets Convert.ToInt32 parse this fee further down. A value above
                // 2147483647 still passes here and throws there, which reaches the catch block.
                bool b = System.Text.RegularExpressions.Regex.IsMatch(txtFeepayable.Text.Trim(), @"^[0-9]*$");
                if (!b)
                {
                    Response.Write("<script>window.alert('应缴费用只能为数字，请重新输入')</script>");
                    return;
                }
                if (txtPayName.Text.ToString().Trim() == "")
                {
                    Response.Write("<script>window.alert('缴费名称不能为空！');</script>");
                    return;
                }
                if (txtPay.Text.ToString().Trim() == "")
                {
                    Response.Write("<script>window.alert('收费金额不能为空！');</script>");
                    return;
                }
                bool c = System.Text.RegularExpressions.Regex.IsMatch(txtPay.Text.Trim(), @"^[0-9]*$");
                if (!c)
                {
                    Response.Write("<script>window.alert('收费金额只能为数字，请重新输入');</script>");
                    return;
                }
                if (txtPayNum.Text.ToString().Trim() == "")
                {
                    Response.Write("<script>window.alert('收费发票号不能为空！');</script>");
                    return;
                }
                if (!dtpPayTime.SelectedDate.HasValue)
                {
                    Response.Write("<script>window.alert('缴费时间不能为空！');</script>");
                    return;
                }
                // The reduction may be left empty: the pattern matches an empty string, and an
                // empty field is stored as "0" further down.
                bool j = System.Text.RegularExpressions.Regex.IsMatch(txtderate.Text.Trim(), @"^[0-9]*$");
                if (!j)
                {
                    Response.Write("<script>window.alert('减免费用只能为数字，请重新输入')</script>");
                    return;
                }
                // Only the first class and speciality are required; the second pair may stay
                // unselected.
                if (dropSpeciality1.SelectedValue == "")
                {
                    Response.Write("<script>window.alert('专业一大类没有选择，请选择专业一大类！');</script>");
                    return;
                }
                if (dropSpecialty1.SelectedValue == "")
                {
                    Response.Write("<script>window.alert('专业一没有选择，请选择专业一！');</script>");
                    return;
                }
                // Subject scores are optional. A non-empty score must be digits after trimming, so
                // a field holding only spaces passes because it trims to an empty string.
                if (txtExamC.Text != "")
                {
                    bool x = System.Text.RegularExpressions.Regex.IsMatch(txtExamC.Text.Trim(), @"^[0-9]*$");
                    if (!x)
                    {
                        Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>");
                        return;
                    }
                }
                if (txtExamCh.Text != "")
                {
                    bool x = System.Text.RegularExpressions.Regex.IsMatch(txtExamCh.Text.Trim(), @"^[0-9]*$");
                    if (!x)
                    {
                        Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>");
                        return;
                    }
                }
                if (txtExamAdd.Text != "")
                {
                    bool x = System.Text.RegularExpressions.Regex.IsMatch(txtExamAdd.Text.Trim(), @"^[0-9]*$");
                    if (!x)
                    {
                        Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>");
                        return;
                    }
                }
                if (txtExamE.Text != "")
                {
                    bool x = System.Text.RegularExpressions.Regex.IsMatch(txtExamE.Text.Trim(), @"^[0-9]*$");
                    if (!x)
                    {
                        Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>");
                        return;
                    }
                }
                if (txtExamH.Text != "")
                {
                    bool x = System.Text.RegularExpressions.Regex.IsMatch(txtExamH.Text.Trim(), @"^[0-9]*$");
                    if (!x)
                    {
                        Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>");
                        return;
                    }
                }
                if (txtExamM.Text != "")
                {
                    bool x = System.Text.RegularExpressions.Regex.IsMatch(txtExamM.Text.Trim(), @"^[0-9]*$");
                    if (!x)
                    {
                        Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>");
                        return;
                    }
                }
                if (txtExamP.Text != "")
                {
                    bool x = System.Text.RegularExpressions.Regex.IsMatch(txtExamP.Text.Trim(), @"^[0-9]*$");
                    if (!x)
                    {
                        Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>");
                        return;
                    }
                }
                if (txtExamPo.Text != "")
                {
                    bool x = System.Text.RegularExpressions.Regex.IsMatch(txtExamPo.Text.Trim(), @"^[0-9]*$");
                    if (!x)
                    {
                        Response.Write("<script>window.alert('成绩输入有误，请重新输入')</script>");
                        return;
                    }
                }
                //学生姓名
                model.St_StudentId = Convert.ToString(Request["ID"]);
                model.St_Name = txtStuName.Text.Trim();
                //性别
                model.St_Sex = radSex.Text.Trim();
                //准考证号
                model.St_Exam = txtExamNumber.Text.Trim();
                //身份证号
                model.St_IdentityCard = txtIDNumber.Text.Trim();
                //出生日期
                model.St_Brith = dtpBirth.SelectedDate.Value.Date.ToString("yyyy-MM-dd");
                //住校情况
                model.St_Live = radStay.Text.Trim();
                model.St_GoverFace = radAccFace.Text.Trim();
                //中考成绩总分
                model.St_GradeAll = txtExamTotal.Text.Trim();
                //家庭住址
                model.St_Address = txtAddress.Text.Trim();
                //邮编
                model.St_Code = txtPostcode.Text.Trim();
                //联系电话
                model.St_Phone = txtTell.Text.Trim();
                model.St_Charge_All = txtFeepayable.Text.ToString();
                //学生年级
                model.St_StudentYear = dropTheYear.SelectedValue;
                //专业一大类
                model.St_Speciality = dropSpeciality1.SelectedValue;
                //专业二大类
                model.St_Specialitys = dropSpeciality2.SelectedValue;
                //专业一班级
                model.St_SpecialityLog = dropSpecialty1.SelectedValue;
                //专业二班级
                model.St_SpecialityLogs = dropSpecialty2.SelectedValue;
                //录取学校
                model.St_School = dropSchool.SelectedValue;
                // When dropSchool has no selected item, the school name is stored as an empty
                // string.
                model.St_SchoolLog = dropSchool.SelectedItem == null ? "" : dropSchool.SelectedItem.Text.ToString();
                //语文成绩
                model.St_GradeChinese = txtExamC.Text.Trim();
                //数学成绩
                model.St_GradeMath = txtExamM.Text.Trim();
                //英语成绩
                model.St_GradeEnglish = txtExamE.Text.Trim();
                //物理成绩
                model.St_GradePhysics = txtExamP.Text.Trim();
                //化学成绩
                model.St_GradeChymist = txtExamCh.Text.Trim();
                //政治成绩
                model.St_GradePolity = txtExamPo.Text.Trim();
                //历史成绩
                model.St_GradeHistroy = txtExamH.Text.Trim();
                //附加成绩
                model.St_GradeOther = txtExamAdd.Text.Trim();
                model.St_ParentAppellation = txtParentLitile1.Text.Trim();
                model.St_ParentName = txtParentName1.Text.Trim();
                model.St_ParentWork = txtParentJop1.Text.Trim();
                model.St_ParentsAppellation = txtParentLitile2.Text.Trim();
                model.St_ParentsName = txtParentName2.Text.Trim();
                model.St_ParentsWork = txtParentJop2.Text.Trim();
                model.St_ParentPhone = txtParentTel1.Text.Trim();
                model.St_ParentsPhone = txtParentTel2.Text.Trim();
                //备注
                model.St_School_Remarks = txtRemarks.Text.Trim();
                //学生特长
                model.St_Long = txtStuForte.Text.Trim();
                //状态
                model.St_State = radEff.Text.Trim();

                // The paid total starts from the amount entered now, which replaces the first
                // charge row's amount. The loop from index 1 then adds each later row. For
                // example, rows of 500, 300 and 200 with 600 entered give 600 + 300 + 200 = 1100.
                shuzhi = txtPay.Text;
                for (int i = 1; i < dd.Tables[0].Rows.Count; i++)
                {
                    shuzhi = Convert.ToString(Convert.ToInt32(shuzhi) + Convert.ToInt32(dd.Tables[0].Rows[i]["St_Charge"]));
                }

                // An empty reduction becomes "0", so the subtractions below always have a number
                // to work with.
                if (txtderate.Text =="")
                {
                    model.St_derate = "0";
                }
                else
                {
                    model.St_derate = txtderate.Text;
                }

                //新加班级字段传值
                model.St_Student_Class = ds.Tables[0].Rows[0]["St_Student_Class"].ToString();
                // St_Student_Class and St_Time are copied from the stored row rather than the
                // form, so the update keeps them as they were. St_Time1 must hold a value that
                // converts to a date.
                model.St_Time = Convert.ToDateTime(ds.Tables[0].Rows[0]["St_Time1"]);

                //收费状态
                if ((Convert.ToInt32(txtFeepayable.Text) - Convert.ToInt32(model.St_derate)) > Convert.ToInt32(shuzhi))
                {
                    // The amount due is the fee minus the reduction. With a fee of 3000 and a
                    // reduction of 500, the due is 2500: a paid total of 2000 sets 否, 2500 sets 是,
                    // and 2600 is rejected below.
                    model.St_Charge_State = "否";

                }
                // An overpayment ends the method with an alert before any charge or student row is
                // written.
                if ((Convert.ToInt32(txtFeepayable.Text) - Convert.ToInt32(model.St_derate)) < Convert.ToInt32(shuzhi))
                {
                    Response.Write("<script>window.alert('实际缴费已超出应缴费用，请重新核对数据！')</script>");
                    return;
                }
                if ((Convert.ToInt32(txtFeepayable.Text) - Convert.ToInt32(model.St_derate)) == Convert.ToInt32(shuzhi))
                {
                    model.St_Charge_State = "是";
                }
                //收费
                bool firstCharge = dd.Tables[0].Rows.Count == 0;//学生还没有缴费时新增第一笔
                //收费标准
                MCharge.St_ChargeId = firstCharge ? new ZendaVio.SRMP.EnrolStudents.DAL.Es_Charge().CreateId() : dd.Tables[0].Rows[0]["St_ChargeId"].ToString();
                // firstCharge is true when dd is empty, meaning no charge row exists under the
                // stored exam number; a new id and sort "1" are then used. Otherwise the first
                // row's id and sort are reused, so that row is overwritten with the form values.
                // The exam number set here is the new one, so an edited exam number carries the
                // row with it.
                MCharge.St_ChargeExam = model.St_Exam;
                //收费分类
                MCharge.St_ChargeSort = firstCharge ? "1" : dd.Tables[0].Rows[0]["St_ChargeSort"].ToString();
                //收费名称
                MCharge.St_ChargeNames = txtPayName.Text.Trim();
                //收费金额
                MCharge.St_Charge = txtPay.Text;
                //收费时间
                MCharge.St_ChargeTime = dtpPayTime.SelectedDate.Value;
                //发票号
                MCharge.St_ChargeNum = txtPayNum.Text.Trim();

                // With no charge row, the form values are added as the first row; otherwise the
                // first existing row is updated in place.
                if (firstCharge)
                    bllCharge.Add(MCharge);
                else
                    bllCharge.Update(MCharge);
                // For a first charge the loop below does not run, so St_Actual is the entered
                // amount alone.
                reString = firstCharge ? txtPay.Text : "0";
                // Each old charge row is reloaded and relinked to the current exam number, so rows
                // found under a changed exam number follow the student. The same pass rebuilds the
                // paid total: row 0 counts as the entered amount, and later rows add their stored
                // St_Charge. With rows of 500, 300 and 200 and 600 entered, reString goes 600,
                // 900, 1100, matching shuzhi.
                for (int i = 0; i < dd.Tables[0].Rows.Count; i++)
                {
                    // Row 0 is reloaded after the update above, so it already carries the form
                    // values when its exam number is set again.
                    MCharge = bllCharge.GetModel(dd.Tables[0].Rows[i]["St_ChargeId"].ToString() ?? "");
                    MCharge.St_ChargeExam = model.St_Exam;
                    bllCharge.Update(MCharge);
                    if (i == 0)
                    {
                        reString = txtPay.Text;
                    }
                    else
                    {
                        reString = Convert.ToString(Convert.ToInt32(reString) + Convert.ToInt32(dd.Tables[0].Rows[i]["St_Charge"]));
                    }
                 
                }
                model.St_Actual = reString;//实际收费
                // The student row is written last, after the charge rows, with St_Actual taken
                // from the rebuilt total.
                bllStudent.Update(model);
                // CloseAndRebind runs in the browser after the reply, and it is emitted only once
                // both writes have completed.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
            }
            catch (Exception ex)
            {
                   //错误信息输出
                string ErrorFile = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(ErrorFile, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }


        protected void dropSpeciality1_SelectedIndexChanged(object sender, EventArgs e)
        {//Ajax选中 专业一大类
            // Rebuilds dropSpecialty1 for the newly picked class.
            Specialty();
        }
        protected void dropSpeciality2_SelectedIndexChanged(object sender, EventArgs e)
        {//ajax选中 专业二大类
            // Rebuilds dropSpecialty2 for the newly picked class.
            Specialty1();
        }
        protected void dropGraSchool_SelectedIndexChanged1(object sender, EventArgs e)
        {//录取学校
            // Rebuilds the school list for the newly picked area.
            ASchool();
        }
        protected void dropTheYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            // qy runs first because ASchool, Specialty and Specialty1 each filter on a list that
            // qy rebuilds. After qy, the area and class lists hold the new year's items, and the
            // dependent lists are refilled from their current selections.
            qy();
            ASchool();
            Specialty();
            Specialty1();
        }
    }
}
