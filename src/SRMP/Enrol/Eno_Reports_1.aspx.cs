/*
 * Builds the filter controls of an enrolment report page: five year drop-downs, each driving its
 * own set of dependent lists and date pickers. The lists are filled from business-layer objects
 * that take a where-clause string and return a DataSet whose first table is read. On the first
 * request the page wires each confirm button to a client script and fills every year list, then
 * derives the dependent lists and date ranges from the first year. Later, each
 * SelectedIndexChanged handler rebuilds only the lists tied to the control that changed, falling
 * back to a year filter when "全部" is chosen. Every method catches its own exceptions, appends them
 * to a shared log file and redirects to an error page.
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
using Telerik.Web.UI;
using ZendaVio.SRMP.EnrolStudents.BLL;

namespace SRMP.Enrol
{
    public partial class Eno_Reports_1 : System.Web.UI.Page
    {
        //实例化部分业务逻辑类
        Es_Year year = new Es_Year();
        /// <summary>
        /// Feeds all three region lists (DropRegional, DropRegional1, DropRegional2); its GetList
        /// is given a full comparison such as St_AreaYear ='5', not a bare ID.
        /// </summary>
        Es_Area area = new Es_Area();
        /// <summary>
        /// Feeds DropSchool and DropSchool1. They are filtered either by the school's year column
        /// or, once a specific region is picked, by St_SchoolPopedom.
        /// </summary>
        Es_Shool shool = new Es_Shool();
        /// <summary>
        /// Feeds the two speciality lists, filtered by St_SpecialityYear or, after a category is
        /// chosen, by St_SpecialityClass.
        /// </summary>
        Es_Speciality spe = new Es_Speciality();
        /// <summary>
        /// Feeds the two category lists. A category's St_SpecialityClassId later becomes the
        /// St_SpecialityClass value that narrows specialities.
        /// </summary>
        Es_SpecialityClass speclass = new Es_SpecialityClass();
        /// <summary>
        /// Feeds only DropClass, whose filter comes from DropYear0 alone.
        /// </summary>
        Es_Class clas = new Es_Class();
        Es_Student student = new Es_Student();
        Es_Charge charge = new Es_Charge();
        /// <summary>
        /// Scratch value shared by the load path and every handler. It holds the escaped selected
        /// value (a year, region or category ID) just before it is spliced into a filter. Each
        /// handler overwrites it before use, and since a Page object is created per request,
        /// nothing in it survives between postbacks.
        /// </summary>
        public string ID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Lists are built only on the first request. dropyear clears and refills DropYear,
                // so running it on a postback would discard the selection that the change handlers
                // read.
                if (!IsPostBack)
                {
                    //设置查询按钮的onclick事件
                    btnTab1Confirm.Attributes["onclick"] = "openShowDetailWin1(); return false;";
                    btnTab5Confirm.Attributes["onclick"] = "openShowDetailWin2(); return false;";
                    btnTab2Confirm.Attributes["onclick"] = "openShowDetailWin3(); return false;";
                    btnTab3Confirm.Attributes["onclick"] = "openShowDetailWin4(); return false;";
                    btnTab4Confirm.Attributes["onclick"] = "openShowDetailWin5(); return false;";
                    lbtnSelectclass.Attributes["onclick"] = "openShowDetailWin6(); return false;";
                    datashow();//页面数据加载
                }
            }
            catch (Exception ex)
            {
                // Shared error path, repeated in every method. It appends to UserError.txt in the
                // folder above this page; the true argument makes StreamWriter append rather than
                // overwrite, and Encoding.Unicode writes UTF-16.
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                // One entry holds the message, the full exception text, the Session["Eo_UserLog"]
                // value and the current time. Convert.ToString turns a missing session value into
                // an empty string, so logging still works with no session entry.
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                // Close flushes the entry before Redirect ends the response. The using declaration
                // disposes the writer again afterwards, which StreamWriter tolerates.
                strWriter1.Close();
                // The exception message is placed in the ErrorId query value, followed by a note
                // asking the user to contact the administrator. Redirect(string) ends the current
                // response, so nothing after this runs for the request.
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 转义查询条件中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles every single quote, so a'b becomes a''b and stays inside the '...' literal
            // that callers wrap around it. Null is returned unchanged and concatenates as an empty
            // string.
            return value == null ? value : value.Replace("'", "''");
        }
        /// <summary>
        /// 页面数据加载
        /// </summary>
        public void datashow()
        {
            try
            {
                // All first-load binding flows through dropyear, which fills the year lists and
                // then every list and picker that depends on them.
                dropyear();//绑定年份信息
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 绑定年份信息
        /// </summary>
        protected void dropyear()
        {
            try
            {
                // Only DropYear is cleared here; DropYear0 to DropYear3 are only appended to. That
                // holds because this runs once, on the first non-postback request.
                DropYear.Items.Clear();
                string _where = "";
                // An empty filter is passed to GetDescList. Each returned row yields one entry,
                // with St_YearId as the value and St_YearName as the text.
                DataSet ds_year = year.GetDescList(_where);
                ListItem item = new ListItem();
                for (int i = 0; i < ds_year.Tables[0].Rows.Count; i++)
                {
                    item = new ListItem();
                    item.Value = ds_year.Tables[0].Rows[i]["St_YearId"].ToString();
                    item.Text = ds_year.Tables[0].Rows[i]["St_YearName"].ToString();
                    DropYear.Items.Add(item);
                    // The same ListItem object is added to all five year lists, so every panel
                    // offers the same years in the same order.
                    DropYear0.Items.Add(item);
                    DropYear1.Items.Add(item);
                    DropYear2.Items.Add(item);
                    DropYear3.Items.Add(item);
                }

                // With no explicit selection, a DropDownList reports its first item, so Text is
                // the first row's St_YearId. Every panel's dependent lists therefore start on the
                // year its own year list shows. With no year rows, ID is empty.
                ID = EscapeSql(DropYear.Text.ToString());
                // Each binder receives a complete comparison whose column name depends on the
                // table. For example, year ID 12 yields St_AreaYear ='12' for regions and
                // St_ClassYear='12' for classes.
                BindArea("St_AreaYear ='" + ID + "'");
                BindSchool("St_SchoolYear ='" + ID + "'");
                BindSpecialityClass("St_SpecialityClassYear='" + ID + "'");
                BindSpeciality("St_SpecialityYear ='" + ID + "'");
                BindClass("St_ClassYear='" + ID + "'");

                // The regions and schools here belong to the DropYear1 panel, and the categories
                // and specialities below belong to the DropYear2 panel. Both year lists start on
                // the same first year.
                BindArea1("St_AreaYear ='" + ID + "'");
                BindSchool1("St_SchoolYear ='" + ID + "'");
                BindSpecialityClass1("St_SpecialityClassYear ='" + ID + "'");
                BindSpeciality1("St_SpecialityYear ='" + ID + "'");
 
                // DropRegional2 is the only list tied to DropYear3.
                BindArea2("St_AreaYear ='" + ID + "'");

                // All four picker pairs get the raw year ID. A pair is enabled only when this year
                // is the active one (see BindDates).
                BindDates(ID);
                BindDates1(ID);
                BindDates2(ID);
                BindDates3(ID);
               
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }

        }
        
        /// <summary>
        /// 绑定招生区域信息
        /// </summary>
        /// <param name="ID">年份ID</param>
        private void BindArea(string ID)
        {
            try
            {
                // Despite the parameter note, the argument is a full filter string. Here it is
                // always a St_AreaYear comparison, coming from dropyear or
                // DropYear_SelectedIndexChanged.
                DataSet ds_area = area.GetList(ID);
                ListItem item = new ListItem();
                // An empty result yields a single placeholder, "尚未添加", whose value equals its
                // text, so the drop-down is never left empty.
                if (ds_area.Tables[0].Rows.Count == 0)
                {
                    DropRegional.Items.Clear();
                    item.Value = "尚未添加";
                    item.Text = "尚未添加";
                    DropRegional.Items.Add(item);
                }
                else
                {
                    DropRegional.Items.Clear();
                    // When rows exist, "全部" goes first. The change handlers compare SelectedValue
                    // with this exact string to tell "all" from a real ID, so changing it here
                    // means changing them too.
                    item.Value = "全部";
                    item.Text = "全部";
                    DropRegional.Items.Add(item);
                    for (int i = 0; i < ds_area.Tables[0].Rows.Count; i++)
                    {
                        // A fresh ListItem per row is required. Adding one reused object
                        // repeatedly would make every entry show the last row's values.
                        item = new ListItem();
                        item.Value = ds_area.Tables[0].Rows[i]["St_AreaId"].ToString();
                        item.Text = ds_area.Tables[0].Rows[i]["St_AreaName"].ToString();
                        DropRegional.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                // If the area query fails, the request ends at the error page before the school
                // and later lists in dropyear are bound.
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 绑定招生区域信息
        /// </summary>
        /// <param name="ID">年份ID</param>
        private void BindArea1(string ID)
        {
            try
            {
                // Same shape as BindArea, but it fills DropRegional1 for the DropYear1 panel. It
                // is called from dropyear and DropYear1_SelectedIndexChanged.
                DataSet ds_area = area.GetList(ID);
                ListItem item = new ListItem();
                if (ds_area.Tables[0].Rows.Count == 0)
                {
                    DropRegional1.Items.Clear();
                    item.Value = "尚未添加";
                    item.Text = "尚未添加";
                    DropRegional1.Items.Add(item);
                }
                else
                {
                    DropRegional1.Items.Clear();
                    item.Value = "全部";
                    item.Text = "全部";
                    DropRegional1.Items.Add(item);
                    for (int i = 0; i < ds_area.Tables[0].Rows.Count; i++)
                    {
                        item = new ListItem();
                        item.Value = ds_area.Tables[0].Rows[i]["St_AreaId"].ToString();
                        item.Text = ds_area.Tables[0].Rows[i]["St_AreaName"].ToString();
                        DropRegional1.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        
        /// <summary>
        /// 绑定招生区域信息
        /// </summary>
        /// <param name="ID">年份ID</param>
        private void BindArea2(string ID)
        {
            try
            {
                // Fills DropRegional2 for the DropYear3 panel. Nothing in this class narrows
                // another list from it, so it changes only when DropYear3 does.
                DataSet ds_area = area.GetList(ID);
                ListItem item = new ListItem();
                if (ds_area.Tables[0].Rows.Count == 0)
                {
                    DropRegional2.Items.Clear();
                    item.Value = "尚未添加";
                    item.Text = "尚未添加";
                    DropRegional2.Items.Add(item);
                }
                else
                {
                    DropRegional2.Items.Clear();
                    item.Value = "全部";
                    item.Text = "全部";
                    DropRegional2.Items.Add(item);
                    for (int i = 0; i < ds_area.Tables[0].Rows.Count; i++)
                    {
                        item = new ListItem();
                        item.Value = ds_area.Tables[0].Rows[i]["St_AreaId"].ToString();
                        item.Text = ds_area.Tables[0].Rows[i]["St_AreaName"].ToString();
                        DropRegional2.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 绑定招生学校信息
        /// </summary>
        /// <param name="ID">招生区域ID</param>
        private void BindSchool(string ID)
        {
            try
            {
                // Receives one of two forms: St_SchoolYear ='<year>' from the load, a year change
                // or "全部", or St_SchoolPopedom='<region>' when a specific region is picked. The
                // parameter note's region ID covers only the second form.
                DataSet ds_shool = shool.GetList(ID);
                ListItem item = new ListItem();
                if (ds_shool.Tables[0].Rows.Count == 0)
                {
                    DropSchool.Items.Clear();
                    item.Value = "尚未添加";
                    item.Text = "尚未添加";
                    DropSchool.Items.Add(item);
                }
                else
                {
                    DropSchool.Items.Clear();
                    item.Value = "全部";
                    item.Text = "全部";
                    DropSchool.Items.Add(item);
                    for (int i = 0; i < ds_shool.Tables[0].Rows.Count; i++)
                    {
                        item = new ListItem();
                        item.Value = ds_shool.Tables[0].Rows[i]["St_SchoolId"].ToString();
                        item.Text = ds_shool.Tables[0].Rows[i]["St_SchoolName"].ToString();
                        DropSchool.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 绑定招生学校信息
        /// </summary>
        /// <param name="ID">招生区域ID</param>
        private void BindSchool1(string ID)
        {
            try
            {
                // Mirror of BindSchool for DropSchool1. Its filters come from DropYear1 and
                // DropRegional1.
                DataSet ds_shool = shool.GetList(ID);
                ListItem item = new ListItem();
                if (ds_shool.Tables[0].Rows.Count == 0)
                {
                    DropSchool1.Items.Clear();
                    item.Value = "尚未添加";
                    item.Text = "尚未添加";
                    DropSchool1.Items.Add(item);
                }
                else
                {
                    DropSchool1.Items.Clear();
                    item.Value = "全部";
                    item.Text = "全部";
                    DropSchool1.Items.Add(item);
                    for(int i=0;i<ds_shool.Tables[0].Rows.Count;i++)
                    {
                        item = new ListItem();
                        item.Value = ds_shool.Tables[0].Rows[i]["St_SchoolId"].ToString();
                        item.Text = ds_shool.Tables[0].Rows[i]["St_SchoolName"].ToString();
                        DropSchool1.Items.Add(item);
                    }
                }
            }
            catch(Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 绑定专业类别信息
        /// </summary>
        /// <param name="ID">年份ID</param>
        private void BindSpecialityClass(string ID)
        {
            try
            {
                 // The filter is always a St_SpecialityClassYear comparison. The IDs listed here
                 // are what DropProCategories_SelectedIndexChanged passes on as
                 // St_SpecialityClass.
                 DataSet ds_spe = speclass.GetList(ID);
                 ListItem item = new ListItem();
                 if (ds_spe.Tables[0].Rows.Count == 0)
                 {
                     DropProCategories.Items.Clear();
                     item.Value = "尚未添加";
                     item.Text = "尚未添加";
                     DropProCategories.Items.Add(item);
                 }
                 else
                 {
                     DropProCategories.Items.Clear();
                     item.Value = "全部";
                     item.Text = "全部";
                     DropProCategories.Items.Add(item);
                     for (int i = 0; i < ds_spe.Tables[0].Rows.Count; i++)
                     {
                         item = new ListItem();
                         item.Value = ds_spe.Tables[0].Rows[i]["St_SpecialityClassId"].ToString();
                         item.Text = ds_spe.Tables[0].Rows[i]["St_SpecialityClassName"].ToString();
                         DropProCategories.Items.Add(item);
                     }
                 }
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 绑定专业类别信息
        /// </summary>
        /// <param name="ID">年份ID</param>
        private void BindSpecialityClass1(string ID)
        {
            try
            {
                // Fills DropProCategories1 for the DropYear2 panel; its selection drives
                // DropProCategories1_SelectedIndexChanged.
                DataSet ds_spe = speclass.GetList(ID);
                ListItem item = new ListItem();
                if (ds_spe.Tables[0].Rows.Count == 0)
                {
                    DropProCategories1.Items.Clear();
                    item.Value = "尚未添加";
                    item.Text = "尚未添加";
                    DropProCategories1.Items.Add(item);
                }
                else
                {
                    DropProCategories1.Items.Clear();
                    item.Value = "全部";
                    item.Text = "全部";
                    DropProCategories1.Items.Add(item);
                    for (int i = 0; i < ds_spe.Tables[0].Rows.Count; i++)
                    {
                        item = new ListItem();
                        item.Value = ds_spe.Tables[0].Rows[i]["St_SpecialityClassId"].ToString();
                        item.Text = ds_spe.Tables[0].Rows[i]["St_SpecialityClassName"].ToString();
                        DropProCategories1.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 绑定专业信息
        /// </summary>
        /// <param name="ID">年份ID</param>
        private void BindSpeciality(string ID)
        {
            try
            {
                // The filter is St_SpecialityYear when no specific category is selected, or
                // St_SpecialityClass='<category ID>' when one is.
                DataSet ds_spe = spe.GetList(ID);
                ListItem item = new ListItem();
                if (ds_spe.Tables[0].Rows.Count == 0)
                {
                    DropProfessiona.Items.Clear();
                    item.Value = "尚未添加";
                    item.Text = "尚未添加";
                    DropProfessiona.Items.Add(item);
                }
                else
                {
                    DropProfessiona.Items.Clear();
                    item.Value = "全部";
                    item.Text = "全部";
                    DropProfessiona.Items.Add(item);
                    for (int i = 0; i < ds_spe.Tables[0].Rows.Count; i++)
                    {
                        item = new ListItem();
                        item.Value = ds_spe.Tables[0].Rows[i]["St_SpecialityId"].ToString();
                        item.Text = ds_spe.Tables[0].Rows[i]["St_SpecialityName"].ToString();
                        DropProfessiona.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 绑定专业信息
        /// </summary>
        /// <param name="ID">年份ID</param>
        private void BindSpeciality1(string ID)
        {
            try
            {
                // Mirror of BindSpeciality for DropProfessiona1, with filters coming from
                // DropYear2 and DropProCategories1.
                DataSet ds_spe = spe.GetList(ID);
                ListItem item = new ListItem();
                if (ds_spe.Tables[0].Rows.Count == 0)
                {
                    DropProfessiona1.Items.Clear();
                    item.Value = "尚未添加";
                    item.Text = "尚未添加";
                    DropProfessiona1.Items.Add(item);
                }
                else
                {
                    DropProfessiona1.Items.Clear();
                    item.Value = "全部";
                    item.Text = "全部";
                    DropProfessiona1.Items.Add(item);
                    for (int i = 0; i < ds_spe.Tables[0].Rows.Count; i++)
                    {
                        item = new ListItem();
                        item.Value = ds_spe.Tables[0].Rows[i]["St_SpecialityId"].ToString();
                        item.Text = ds_spe.Tables[0].Rows[i]["St_SpecialityName"].ToString();
                        DropProfessiona1.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 绑定班级信息
        /// </summary>
        /// <param name="ID">年份ID</param>
        private void BindClass(string ID)
        {
            try
            {
                // Classes are scoped only by year: St_ClassYear comes from the load or from
                // DropYear0, and no other list narrows them.
                DataSet ds_spe = clas.GetList(ID);
                ListItem item = new ListItem();
                if (ds_spe.Tables[0].Rows.Count == 0)
                {
                    DropClass.Items.Clear();
                    item.Value = "尚未添加";
                    item.Text = "尚未添加";
                    DropClass.Items.Add(item);
                }
                else
                {
                    DropClass.Items.Clear();
                    item.Value = "全部";
                    item.Text = "全部";
                    DropClass.Items.Add(item);
                    for (int i = 0; i < ds_spe.Tables[0].Rows.Count; i++)
                    {
                        item = new ListItem();
                        item.Value = ds_spe.Tables[0].Rows[i]["St_ClassId"].ToString();
                        item.Text = ds_spe.Tables[0].Rows[i]["St_ClassName"].ToString();
                        DropClass.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 绑定查询开始时间与结束时间
        /// </summary>
        private void BindDates(string ID)
        {
            try
            {
                string a = "";
                // The ID argument plays no part in the query. Years in the '激活' state are fetched,
                // and only the first returned row is used, so if several rows match, the result
                // depends on their order.
                DataSet ds_year = year.GetList("St_YearStates='激活'");
                if (ds_year.Tables[0].Rows.Count == 0)
                {
                    // With no active year, both pickers are disabled and their dates cleared,
                    // whatever year is selected.
                    DtpDataStart.Enabled = false;
                    DtpDateEnd.Enabled = false;
                    DtpDataStart.DbSelectedDate = "";
                    DtpDateEnd.DbSelectedDate = "";
                }
                else
                {
                    a = ds_year.Tables[0].Rows[0]["St_YearId"].ToString();
                    // Ordinal string comparison of the selected year ID with the active year's
                    // St_YearId. With active year 7, selecting 7 enables the pickers; selecting 6
                    // disables and clears them.
                    if (ID == a)
                    {
                        DtpDataStart.Enabled = true;
                        DtpDateEnd.Enabled = true;
                        // The start date comes from the active year's St_YearTimeStart. A DBNull
                        // there makes Convert.ToDateTime throw InvalidCastException, which ends in
                        // the catch below.
                        DtpDataStart.DbSelectedDate = Convert.ToDateTime(ds_year.Tables[0].Rows[0]["St_YearTimeStart"]);
                        // The end date is one day after the current moment. For example, a load at
                        // 09:30 sets it to 09:30 on the next day.
                        DtpDateEnd.DbSelectedDate = DateTime.Now.AddDays(1);
                    }
                    else
                    {
                        DtpDataStart.Enabled = false;
                        DtpDateEnd.Enabled = false;
                        DtpDataStart.DbSelectedDate = "";
                        DtpDateEnd.DbSelectedDate = "";
                    }
                }
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 绑定查询开始时间与结束时间
        /// </summary>
        private void BindDates1(string ID)
        {
            try
            {
                string a = "";
                // Same active-year rule as BindDates, applied to the DropYear1 panel's pickers.
                // Each BindDates variant runs its own query, so the first load issues four
                // identical year lookups.
                DataSet ds_year = year.GetList("St_YearStates='激活'");
                if (ds_year.Tables[0].Rows.Count == 0)
                {
                    DtpDataStart1.Enabled = false;
                    DtpDateEnd1.Enabled = false;
                    DtpDataStart1.DbSelectedDate = "";
                    DtpDateEnd1.DbSelectedDate = "";
                }
                else
                {
                    a = ds_year.Tables[0].Rows[0]["St_YearId"].ToString();
                    if (ID == a)
                    {
                        DtpDataStart1.Enabled = true;
                        DtpDateEnd1.Enabled = true;
                        DtpDataStart1.DbSelectedDate = Convert.ToDateTime(ds_year.Tables[0].Rows[0]["St_YearTimeStart"]);
                        DtpDateEnd1.DbSelectedDate = DateTime.Now.AddDays(1);
                    }
                    else
                    {
                        DtpDataStart1.Enabled = false;
                        DtpDateEnd1.Enabled = false;
                        DtpDataStart1.DbSelectedDate = "";
                        DtpDateEnd1.DbSelectedDate = "";
                    }
                }
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 绑定查询开始时间与结束时间
        /// </summary>
        private void BindDates2(string ID)
        {
            try
            {
                string a = "";
                // Active-year rule for the DropYear2 panel's pickers; this is refreshed from
                // dropyear and DropYear2_SelectedIndexChanged.
                DataSet ds_year = year.GetList("St_YearStates='激活'");
                if (ds_year.Tables[0].Rows.Count == 0)
                {
                    DtpDataStart2.Enabled = false;
                    DtpDateEnd2.Enabled = false;
                    DtpDataStart2.DbSelectedDate = "";
                    DtpDateEnd2.DbSelectedDate = "";
                }
                else
                {
                    a = ds_year.Tables[0].Rows[0]["St_YearId"].ToString();
                    if (ID == a)
                    {
                        DtpDataStart2.Enabled = true;
                        DtpDateEnd2.Enabled = true;
                        DtpDataStart2.DbSelectedDate = Convert.ToDateTime(ds_year.Tables[0].Rows[0]["St_YearTimeStart"]);
                        DtpDateEnd2.DbSelectedDate = DateTime.Now.AddDays(1);
                    }
                    else
                    {
                        DtpDataStart2.Enabled = false;
                        DtpDateEnd2.Enabled = false;
                        DtpDataStart2.DbSelectedDate = "";
                        DtpDateEnd2.DbSelectedDate = "";
                    }
                }
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 绑定查询开始时间与结束时间
        /// </summary>
        private void BindDates3(string ID)
        {
            try
            {
                string a = "";
                // Active-year rule for the DropYear3 panel's pickers; this is refreshed from
                // dropyear and DropYear3_SelectedIndexChanged.
                DataSet ds_year = year.GetList("St_YearStates='激活'");
                if (ds_year.Tables[0].Rows.Count == 0)
                {
                    DtpDataStart3.Enabled = false;
                    DtpDateEnd3.Enabled = false;
                    DtpDataStart3.DbSelectedDate = "";
                    DtpDateEnd3.DbSelectedDate = "";
                }
                else
                {
                    a = ds_year.Tables[0].Rows[0]["St_YearId"].ToString();
                    if (ID == a)
                    {
                        DtpDataStart3.Enabled = true;
                        DtpDateEnd3.Enabled = true;
                        DtpDataStart3.DbSelectedDate = Convert.ToDateTime(ds_year.Tables[0].Rows[0]["St_YearTimeStart"]);
                        DtpDateEnd3.DbSelectedDate = DateTime.Now.AddDays(1);
                    }
                    else
                    {
                        DtpDataStart3.Enabled = false;
                        DtpDateEnd3.Enabled = false;
                        DtpDataStart3.DbSelectedDate = "";
                        DtpDateEnd3.DbSelectedDate = "";
                    }
                }
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 招生年份的下拉选择
        /// </summary>
        protected void DropYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedValue is the posted year ID. Rebuilding from it clears the four
                // dependent lists, so any region, school, category or speciality picked earlier
                // goes back to "全部" or the placeholder.
                ID = EscapeSql(DropYear.SelectedValue);
                BindArea("St_AreaYear ='" + ID + "'");
                BindSchool("St_SchoolYear ='" + ID + "'");
                BindSpecialityClass("St_SpecialityClassYear='" + ID + "'");
                BindSpeciality("St_SpecialityYear ='" + ID + "'");
                // DropClass is not touched here; it follows DropYear0 only.
                BindDates(ID);
            }
            catch (Exception ex)
            {
                // A failure while rebinding ends the request at the error page, so the partly
                // rebuilt lists are never rendered.
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 招生区域的下拉选择 学校>=1
        /// </summary>
        protected void DropRegional_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // ID now holds the escaped region ID. For a real region, schools are narrowed
                // through St_SchoolPopedom; a region ID of 3 gives St_SchoolPopedom='3'.
                ID = EscapeSql(DropRegional.SelectedValue);
                if (DropRegional.SelectedValue != "全部")
                {
                    BindSchool("St_SchoolPopedom='" + ID + "'");
                }
                else
                {
                    // For "全部", ID is reassigned from DropYear, so schools revert to every school
                    // of the panel's year rather than being filtered by the literal "全部".
                    ID = EscapeSql(DropYear.SelectedValue);
                    BindSchool("St_SchoolYear ='" + ID + "'");
                }
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 专业类别的下拉选择 专业>=1
        /// </summary>
        protected void DropProCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // ID holds the escaped category ID, which becomes St_SpecialityClass='<ID>' when a
                // specific category is chosen.
                ID = EscapeSql(DropProCategories.SelectedValue);
                if (DropProCategories.SelectedValue != "全部")
                {
                    BindSpeciality("St_SpecialityClass='" + ID + "'");
                }
                else
                {
                    // "全部" falls back to the panel's year through DropYear, listing every
                    // speciality of that year.
                    ID = EscapeSql(DropYear.SelectedValue);
                    BindSpeciality("St_SpecialityYear ='" + ID + "'");
                }
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 招生年份的下拉选择
        /// </summary>
        protected void DropYear0_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Classes depend only on this year list; no region, category or date control is
                // involved.
                ID = EscapeSql(DropYear0.SelectedValue);

                BindClass("St_ClassYear='" + ID + "'");
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 招生年份的下拉选择
        /// </summary>
        protected void DropYear1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Rebuilds the DropYear1 panel: regions, schools and its date pair. Any earlier
                // region choice is lost because BindArea1 clears DropRegional1.
                ID = EscapeSql(DropYear1.SelectedValue);  
                BindArea1("St_AreaYear ='" + ID + "'");
                BindSchool1("St_SchoolYear ='" + ID + "'");
                BindDates1(ID);
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 招生区域的下拉选择 学校>=1
        /// </summary>
        protected void DropRegional1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ID = EscapeSql(DropRegional1.SelectedValue);
                // Same region-or-all branching as DropRegional_SelectedIndexChanged, applied to
                // DropSchool1.
                if (DropRegional1.SelectedValue != "全部")
                {
                    BindSchool1("St_SchoolPopedom='" + ID + "'");
                }
                else
                {
                    // The fallback reads DropYear1, the year list that owns DropRegional1, not
                    // DropYear.
                    ID = EscapeSql(DropYear1.SelectedValue);
                    BindSchool1("St_SchoolYear ='" + ID + "'");
                }
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 招生年份选择
        /// </summary>
        protected void DropYear2_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Rebuilds the DropYear2 panel: categories, specialities and its date pair.
                ID = EscapeSql(DropYear2.SelectedValue);
                BindSpecialityClass1("St_SpecialityClassYear ='" + ID + "'");
                BindSpeciality1("St_SpecialityYear ='" + ID + "'");
                BindDates2(ID);
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        ///  专业类别的下拉选择 专业>=1
        /// </summary>
        protected void DropProCategories1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ID = EscapeSql(DropProCategories1.SelectedValue);
                // Same category-or-all branching as DropProCategories_SelectedIndexChanged,
                // applied to DropProfessiona1.
                if (DropProCategories1.SelectedValue != "全部")
                {
                    BindSpeciality1("St_SpecialityClass='" + ID + "'");
                }
                else
                {
                    // The fallback reads DropYear2, the year list that owns DropProCategories1.
                    ID = EscapeSql(DropYear2.SelectedValue);
                    BindSpeciality1("St_SpecialityYear ='" + ID + "'");
                }
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 招生年份的下拉选择
        /// </summary>
        protected void DropYear3_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The DropYear3 panel has only a region list and a date pair, so these two calls
                // rebuild all of it.
                ID = EscapeSql(DropYear3.SelectedValue);
                BindArea2("St_AreaYear ='" + ID + "'");
                BindDates3(ID);
            }
            catch (Exception ex)
            {
                string path = Server.MapPath("..\\UserError.txt");
                using StreamWriter strWriter1 = new StreamWriter(path, true, System.Text.Encoding.Unicode);
                strWriter1.WriteLine(ex.Message.ToString() + "  " + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                strWriter1.WriteLine("---------------------------------------------------------------------------------------------------");
                strWriter1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        
       


    }
}
