/*
 * Two Telerik grids show enrolment data: one lists students' basic details and the other lists
 * their charges, each filtered by its own dropdowns and text boxes. On first load the page stops
 * with an error redirect if there are no year records. Otherwise it builds both grids' columns,
 * fills the year and class dropdowns, and sets the date range. Each grid then gets a first binding
 * with an empty filter, followed by a filtered binding. sqlcl builds a filter string in
 * queryString and binds grdBaseInfor through datashow, and sqlcl1 does the same for grdChargeInfor
 * through queryString1 and datashow1. The query buttons, paging, sorting, grouping, deletes and an
 * AJAX "Rebind" request all rerun these builders, and every catch block logs the exception to a
 * text file and redirects to an error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using System.Text;
using System.IO;
using ZendaVio.SRMP.EnrolStudents.Model;
using ZendaVio.SRMP.EnrolStudents.BLL;



namespace SRMP.Enrol
{
    public partial class Eno_InforWrite_1 : System.Web.UI.Page
    {
        /// <summary>
        /// Filter text passed to BaStuList1 by datashow. sqlcl fills it and resets it to "" right
        /// after binding, so datashow in Page_Load, which runs before sqlcl, passes an empty
        /// string.
        /// </summary>
        string queryString = "";
        /// <summary>
        /// Same role as queryString, but for the charge grid: sqlcl1 fills it, datashow1 passes it
        /// to StuCharge, and sqlcl1 then resets it.
        /// </summary>
        string queryString1 = "";
        /// <summary>
        /// Only test.test() is used. When it returns 1, the year dropdowns are locked to the active
        /// year; any other value leaves them selectable.
        /// </summary>
        Classtest test = new Classtest();
        /// <summary>
        /// Year lookups back the empty-data check, both year dropdowns and the date range in
        /// dtpTime.
        /// </summary>
        ZendaVio.SRMP.EnrolStudents.BLL.Es_Year bllYear = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Year();
        ZendaVio.SRMP.EnrolStudents.BLL.Es_Class bllClass = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Class();
        ZendaVio.SRMP.EnrolStudents.BLL.Es_Charge bllCharge = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Charge();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Setting onclick with "return false" makes each button run the named client
                // function and cancels the postback, so no server click handler runs for these
                // three buttons.
                btnAddStuInf.Attributes["onclick"] = "openShowDetailWin(); return false;";
                btnInfor1.Attributes["onclick"] = "openShowDetailWin2(); return false;";
                btnInfor2.Attributes["onclick"] = "openShowDetailWin3(); return false;";
                // An empty filter fetches every year. If there are none, the redirect ends the
                // response before any control is bound.
                DataSet ds = bllYear.GetList("");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    Response.Redirect("../PageError.aspx?ErrorId=目前招生系统没有资料,请与管理员联系！");
                }
                
                // The order matters: columns must exist before the grids bind, and DropAdmYear1
                // must run before dtpTime because dtpTime reads DropAdmYear.SelectedValue.
                BoundColumn();
                BoundCol();
                DropAdmYear1();
                DropTheYear1();
                dtpTime();
                // These two calls bind with empty filters. The sqlcl and sqlcl1 calls below then
                // rebind with filters built from the defaults just set. DropClass1 must run before
                // sqlcl1 because sqlcl1 reads DropClass.
                datashow();
                datashow1();
                DropClass1();
                sqlcl();
                sqlcl1();

            }
        }
        //转义单引号，使输入的文本不能破坏拼接的查询条件
        private static string SqlEscape(string text)
        {
            // Doubles each single quote so typed text stays inside its quoted literal: a'b becomes
            // a''b. null becomes "". It is applied only to the free-text name and number boxes.
            return text == null ? "" : text.Replace("'", "''");
        }
        //绑定了 年度到开始时间和结束时间的值
        public void dtpTime()
        {
            try
            {
                // Looks up the year chosen in DropAdmYear. If that year's status is active, the
                // pickers are enabled and prefilled; for any other status, or when no row matches,
                // both pickers are cleared and disabled.
                DataSet dt = bllYear.GetList("St_YearId='" + DropAdmYear.SelectedValue + "'");
                if (dt.Tables[0].Rows.Count != 0)
                {
                    // Exact string match on the stored status; any other status text counts as
                    // inactive.
                    if (Convert.ToString(dt.Tables[0].Rows[0]["St_YearStates"]) == "激活")
                    {
                        dtpStarTime.Enabled = true;//设置可用
                        dtpEndTime.Enabled = true;//设置可用
                        dtpStarTime.DbSelectedDate = Convert.ToDateTime(dt.Tables[0].Rows[0]["St_YearTimeStart"]); //可用时，弹出式，默认为年度下的开始时间
                        // The end defaults to tomorrow because sqlcl compares against a yyyy-MM-dd
                        // date with <=. Charges recorded today after midnight are later than
                        // today's date but still not later than tomorrow's, so they pass.
                        dtpEndTime.DbSelectedDate = System.DateTime.Now.AddDays(1);//可用时,弹出式,默认为当天时间加一天
                    }
                    else
                    {
                        // Clearing leaves SelectedDate null, whose ToString() is "". sqlcl checks
                        // for that and drops both date conditions.
                        dtpStarTime.Clear();
                        dtpEndTime.Clear();
                        dtpStarTime.Enabled = false;//设置不可用
                        dtpEndTime.Enabled = false;//设置不可用
                    }
                }
                else
                {
                    dtpStarTime.Clear();
                    dtpEndTime.Clear();
                    dtpStarTime.Enabled = false;//设置不可用
                    dtpEndTime.Enabled = false;//设置不可用
                }
            }
            catch (Exception err)
            {
                //异常处理
                string strPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strPath, true, System.Text.Encoding.Unicode);
                // Appends one Unicode entry to UserError.txt one folder up: the message, the full
                // exception text, the Eo_UserLog session value and the current time, then a
                // separator line. Every catch in this class does the same.
                sw.WriteLine(err.Message.ToString() + err.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                // The exception message is put in the ErrorId query string for PageError.aspx.
                // Response.Redirect ends the current response.
                Response.Redirect("../PageError.aspx?ErrorId=" + err.Message.ToString() + ",请与管理员联系！");
            }
        }
        //绑定班级
        public void DropClass1()
        {
            try
            {
                // Classes are filtered by the year selected in DropTheYear, so this must run after
                // DropTheYear1 and again whenever that year changes.
                DataSet dt = bllClass.GetList("St_ClassYear='" + DropTheYear.SelectedValue + "'"); //查看对应的班级
                if (dt.Tables[0].Rows.Count != 0)
                {
                    DropClass.Items.Clear();//绑定班级前把里面原来存在的绑定清除
                    // The first item has value and text "全部". sqlcl1 compares SelectedValue to it
                    // and, on a match, adds no class condition.
                    ListItem list = new ListItem();
                    list.Value = "全部";
                    list.Text = "全部";
                    DropClass.Items.Add(list); //往DropClass下拉列表中添加一个文件“全部”
                    for (int i = 0; i < dt.Tables[0].Rows.Count; i++)
                    {
                        list = new ListItem();
                        list.Value = dt.Tables[0].Rows[i]["St_ClassId"].ToString();
                        list.Text = dt.Tables[0].Rows[i]["St_ClassName"].ToString();
                        DropClass.Items.Add(list);

                    }
                }
                else
                {
                    // With no classes the list is empty and SelectedValue is "". That differs from
                    // "全部", so sqlcl1 adds a class condition with an empty id.
                    DropClass.Items.Clear();//为空的化则清除里面数据
                }
            }
            catch (Exception err)
            {
                //异常处理
                string strPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strPath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(err.Message.ToString() + err.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + err.Message.ToString() + ",请与管理员联系！");
            }
        }
        //绑定年度信息
        public void DropTheYear1()
        {
            try
            {
                DropTheYear.Items.Clear();//绑定到年度前把里面原来存储的数据全部清除
                // Two queries: every year fills the list, and only the active years decide what is
                // selected.
                DataSet ds = bllYear.GetList("");
                DataSet dt = bllYear.GetList("St_YearStates='激活'");
                // Walks the rows backwards, so the items appear in the reverse of the order
                // GetList returns. With three rows A, B and C, the list reads C, B, A.
                for (int i = ds.Tables[0].Rows.Count - 1; i >= 0; i--)
                {
                    ListItem list = new ListItem();
                    list.Value = ds.Tables[0].Rows[i]["St_YearId"].ToString();
                    list.Text = ds.Tables[0].Rows[i]["St_YearName"].ToString();
                    DropTheYear.Items.Add(list);
                }
                if (dt.Tables[0].Rows.Count != 0)
                {
                    // Only the first active row is used, even if several years are active.
                    if (test.test() == 1)
                    {
                        DropTheYear.SelectedValue = dt.Tables[0].Rows[0]["St_YearId"].ToString();//设置年度显示的值
                        DropTheYear.Enabled = false;//设置其上下文列表的选项不可用
                    }
                    else
                    {
                        DropTheYear.Enabled = true;//设置其上下文列表的选项可用
                        DropTheYear.SelectedValue = dt.Tables[0].Rows[0]["St_YearId"].ToString();//设置年度显示的值
                        // The active year is selected and then removed, so in this case the list
                        // offers only the years that are not active.
                        DropTheYear.Items.Remove(DropTheYear.SelectedItem);//移除选中的值
                    }
                }
                else
                {
                    if (test.test() == 1)
                    {
                        // With no active year and test.test() returning 1, the list is emptied.
                        // sqlcl1 and DropClass1 then see an empty SelectedValue, adding entries is
                        // blocked, and LblTip explains why.
                        DropTheYear.Items.Clear();//清除其中所有的数据
                        DropTheYear.Enabled = false;//设置其上下文列表的选项不可用
                        btnAddStuInf.Enabled = false;//设置添加按钮不可用
                        LblTip.Text = "没有激活的年度，招生人员不可以录入学生信息，请联系管理员！";
                    }
                    else
                    {
                        DropTheYear.Enabled = true;//设置其上下文列表的选项可用
                    }
                }
            }
            catch (Exception err)
            {
                //异常处理
                string strPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strPath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(err.Message.ToString() + err.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + err.Message.ToString() + ",请与管理员联系！");
            }
        }
        //绑定招生的年份
        public void DropAdmYear1()
        {
            try
            {
                DropAdmYear.Items.Clear(); //绑定数据前将其中的数据全部清除
                DataSet ds = bllYear.GetList("");
                // Same steps as DropTheYear1, applied to the admission-year list that sqlcl and
                // dtpTime read; it sets no button or tip.
                DataSet dt = bllYear.GetList("St_YearStates='激活'");
                for (int i = ds.Tables[0].Rows.Count - 1; i >= 0; i--)
                {
                    ListItem list = new ListItem();
                    list.Value = ds.Tables[0].Rows[i]["St_YearId"].ToString();
                    list.Text = ds.Tables[0].Rows[i]["St_YearName"].ToString();
                    DropAdmYear.Items.Add(list);
                }
                if (dt.Tables[0].Rows.Count != 0)
                {
                    if (test.test() == 1)
                    {
                        DropAdmYear.SelectedValue = dt.Tables[0].Rows[0]["St_YearId"].ToString(); //激活年度的第一个值为控件中显示的值
                        DropAdmYear.Enabled = false;//设置使DropDownList不可用
                    }
                    else
                    {
                        DropAdmYear.Enabled = true;//设置使DropDownList可用
                        DropAdmYear.SelectedValue = dt.Tables[0].Rows[0]["St_YearId"].ToString();//激活年度的第一个值为控件中显示的值
                        // Removing the active year leaves only the other years on offer, as in
                        // DropTheYear1.
                        DropAdmYear.Items.Remove(DropAdmYear.SelectedItem);//移除DropDownList选中的条目
                    }
                }
                else
                {
                    if (test.test() == 1)
                    {
                        // An emptied list gives SelectedValue "", which sends sqlcl to its
                        // fallback filter and makes dtpTime disable the pickers.
                        DropAdmYear.Items.Clear();//清除控件中的全部数据
                        DropAdmYear.Enabled = false;//设置使DropDownList不可用
                    }
                    else
                    {
                        DropAdmYear.Enabled = true;//设置使DropDownList可用
                    }
                }
            }
            catch (Exception err)
            {
                //异常处理
                string strPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strPath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(err.Message.ToString() + err.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + err.Message.ToString() + ",请与管理员联系！");
            }
        }
        //将基本信息的列名绑定到grd
        public void BoundColumn()
        {
            // Clearing first keeps the columns from being added twice. Each column is added to
            // MasterTableView before its properties are set, which RadGrid needs for dynamically
            // created columns to keep their settings in ViewState.
            grdBaseInfor.Columns.Clear();
            GridBoundColumn gridColumn = new GridBoundColumn();
            this.grdBaseInfor.MasterTableView.Columns.Add(gridColumn);
            gridColumn.UniqueName = "St_Exam";
            gridColumn.DataField = "St_Exam";
            gridColumn.HeaderText = "准考证号";

            gridColumn = new GridBoundColumn();
            this.grdBaseInfor.MasterTableView.Columns.Add(gridColumn);
            gridColumn.UniqueName = "St_Name";
            gridColumn.DataField = "St_Name";
            gridColumn.HeaderText = "姓名";

            gridColumn = new GridBoundColumn();
            this.grdBaseInfor.MasterTableView.Columns.Add(gridColumn);
            gridColumn.UniqueName = "St_Sex";
            gridColumn.DataField = "St_Sex";
            gridColumn.HeaderText = "性别";

            gridColumn = new GridBoundColumn();
            this.grdBaseInfor.MasterTableView.Columns.Add(gridColumn);
            gridColumn.UniqueName = "St_AreaName";
            gridColumn.DataField = "St_AreaName";
            gridColumn.HeaderText = "所属区域";

            gridColumn = new GridBoundColumn();
            this.grdBaseInfor.MasterTableView.Columns.Add(gridColumn);
            gridColumn.UniqueName = "St_SchoolLog";
            gridColumn.DataField = "St_SchoolLog";
            gridColumn.HeaderText = "毕业学校";

            gridColumn = new GridBoundColumn();
            this.grdBaseInfor.MasterTableView.Columns.Add(gridColumn);
            gridColumn.UniqueName = "St_SpecialityClassName";
            gridColumn.DataField = "St_SpecialityClassName";
            gridColumn.HeaderText = "专业大类";

            gridColumn = new GridBoundColumn();
            this.grdBaseInfor.MasterTableView.Columns.Add(gridColumn);
            gridColumn.UniqueName = "St_SpecialityName";
            gridColumn.DataField = "St_SpecialityName";
            gridColumn.HeaderText = "所选专业";

            gridColumn = new GridBoundColumn();
            this.grdBaseInfor.MasterTableView.Columns.Add(gridColumn);
            gridColumn.UniqueName = "St_Phone";
            gridColumn.DataField = "St_Phone";
            gridColumn.HeaderText = "联系电话";


            gridColumn = new GridBoundColumn();
            this.grdBaseInfor.MasterTableView.Columns.Add(gridColumn);
            gridColumn.UniqueName = "St_Live";
            gridColumn.DataField = "St_Live";
            gridColumn.HeaderText = "是否住宿";

            GridButtonColumn gbc = new GridButtonColumn();
            // The image-button column goes last. Its "Delete" command raises
            // grdBaseInfor_DeleteCommand after a RadWindow confirmation, and the St_StudentId data
            // key set below is what that handler reads to pick the row.
            grdBaseInfor.MasterTableView.Columns.AddAt(grdBaseInfor.Columns.Count, gbc);

            //ButtonType
            gbc.ButtonType = GridButtonColumnType.ImageButton;
            //CommandName
            gbc.CommandName = "Delete";
            // The header and confirmation texts are display-only; they do not affect which command
            // fires.
            gbc.HeaderText = "删除";

            //ConfirmDialogType
            gbc.ConfirmDialogType = GridConfirmDialogType.RadWindow;
            //ConfirmText
            gbc.ConfirmText = "您是否真的要进行删除？";
            //ConfirmTitle
            gbc.ConfirmTitle = "删除成功";
            //UniqueName
            gbc.UniqueName = "Delete";
            //DataKeyNames
            grdBaseInfor.MasterTableView.DataKeyNames = new string[] { "St_StudentId" };
        }
        //将费用列名绑定到grd中的列
        public void BoundCol()
        {
            // Charge grid columns are built in the same add-then-configure order. This grid has no
            // delete column and no data key.
            grdChargeInfor.Columns.Clear();
            GridBoundColumn gridColumn = new GridBoundColumn();
            this.grdChargeInfor.MasterTableView.Columns.Add(gridColumn);
            gridColumn.UniqueName = "St_Exam";
            gridColumn.DataField = "St_Exam";
            gridColumn.HeaderText = "准考证号";
           

            gridColumn = new GridBoundColumn();
            this.grdChargeInfor.MasterTableView.Columns.Add(gridColumn);
            gridColumn.UniqueName = "St_Name";
            gridColumn.DataField = "St_Name";
            gridColumn.HeaderText = "学生姓名";
            
            gridColumn = new GridBoundColumn();
            this.grdChargeInfor.MasterTableView.Columns.Add(gridColumn);
            gridColumn.UniqueName = "St_Charge_All";
            gridColumn.DataField = "St_Charge_All";
            gridColumn.HeaderText = "应收费用";
           

            gridColumn = new GridBoundColumn();
            this.grdChargeInfor.MasterTableView.Columns.Add(gridColumn);
            gridColumn.UniqueName = "St_derate";
            gridColumn.DataField = "St_derate";
            gridColumn.HeaderText = "减免费用";


            gridColumn = new GridBoundColumn();
            this.grdChargeInfor.MasterTableView.Columns.Add(gridColumn);
            gridColumn.UniqueName = "St_Actual";
            gridColumn.DataField = "St_Actual";
            gridColumn.HeaderText = "已收费用";

            gridColumn = new GridBoundColumn();
            this.grdChargeInfor.MasterTableView.Columns.Add(gridColumn);
            gridColumn.UniqueName = "St_Charge_State";
            gridColumn.DataField = "St_Charge_State";
            gridColumn.HeaderText = "是否交清";
           
        }
        //显示学生基本信息
        public void datashow()
        {
            try
            {
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Student odata = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Student(); //实例化一个学生的对象
                // BaStuList1 receives queryString as-is. Setting DataSource and calling Rebind is
                // the only way this grid gets data, so each paging, sorting or grouping event must
                // come back through here.
                DataSet ds = odata.BaStuList1(queryString);//按照条件显示
                grdBaseInfor.DataSource = ds.Tables[0];//grd的数据来源为查询结果
                grdBaseInfor.Rebind();//重新绑定
            }
            catch (Exception err)
            {
                //异常处理
                string strPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strPath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(err.Message.ToString() + err.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + err.Message.ToString() + ",请与管理员联系！");
            }

        }
        //显示学生费用信息
        public void datashow1()
        {
            try
            {
                ZendaVio.SRMP.EnrolStudents.BLL.Es_Student odata = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Student();
                // Same pattern as datashow, with queryString1 passed to StuCharge for the charge
                // grid.
                DataSet ds = odata.StuCharge(queryString1);
                grdChargeInfor.DataSource = ds.Tables[0];
                grdChargeInfor.Rebind();
            }
            catch (Exception err)
            {
                //异常处理
                string strPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strPath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(err.Message.ToString() + err.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + err.Message.ToString() + ",请与管理员联系！");
            }
        }
     
        //拼接字符串，查询条件
        public void sqlcl()
        {
            try
            {
                // Needs an admission year. For year id 5 with no dates or text entered, the result
                // is "S.St_State = '<DropEff value>' and S.St_StudentYear = '5'".
                if (DropAdmYear.SelectedValue != "")//保证选择了招生的年份
                {
                    queryString = "S.St_State = '" + DropEff.SelectedValue.ToString() + "'";//加入是否有效的条件
                    queryString = queryString + " and S.St_StudentYear = '" + DropAdmYear.SelectedValue.ToString() + "'";//加入年度级

                    // Both pickers must hold a date. If either is empty, neither bound is added,
                    // and when both are added the range includes its end points.
                    if ((dtpStarTime.SelectedDate).ToString() != "" && (dtpEndTime.SelectedDate).ToString() != "")//时间不能为空
                    {
                        queryString = queryString + " and CH.St_ChargeTime >= '" + dtpStarTime.SelectedDate.Value.ToString("yyyy-MM-dd") + "'";//加入开始时间条件
                        queryString = queryString + "  and  CH.St_ChargeTime <= '" + dtpEndTime.SelectedDate.Value.ToString("yyyy-MM-dd") + "'"; //加入结束时间条件
                    }
                    if (txtName1.Text.ToString() != "")//姓名不能为空
                    {
                        // The %…% pattern matches the typed text anywhere in the name. The text is
                        // escaped first so a quote cannot end the literal.
                        queryString = queryString + "and S.St_Name like '%" + SqlEscape(txtName1.Text.ToString()) + "%'";//加入姓名条件

                    }
                    if (txtNumber1.Text.ToString() != "")//准考证号不能为空
                    {
                        queryString = queryString + " and S.St_Exam like '%" + SqlEscape(txtNumber1.Text.ToString()) + "%'";
                        //加入准考证号条件
                    }
                }
                else
                {
                    // With no admission year the filter compares the year to an empty string in
                    // place of leaving it unfiltered.
                    queryString = " S.St_StudentYear = ''";
                }
                //显示学生基本信息
                datashow();
                // Resetting after binding means the next query starts from a blank filter and is
                // rebuilt entirely from the controls.
                queryString = "";
            }


            catch (Exception err)
            {
                //异常处理
                string strPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strPath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(err.Message.ToString() + err.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + err.Message.ToString() + ",请与管理员联系！");
            }

        }
      
        /// <summary>
        /// The query button simply reruns the filter build and rebinds from the current control
        /// values.
        /// </summary>
        protected void btnInquire1_Click1(object sender, EventArgs e)
        {
            //查询
            sqlcl();
        }
        //拼接字符串，用于查询
        public void sqlcl1()
        {
            try
            {
                // The year condition always comes first, so each later condition is appended after
                // it with "and".
                if (DropTheYear.SelectedValue.ToString() != "")//保证年度不为空
                {
                    queryString1 = "S.St_StudentYear = '" + DropTheYear.SelectedValue.ToString() + "'";//加年度条件
                    // "全部" is the first item DropClass1 adds; choosing it leaves every class of
                    // the year in the result.
                    if (DropClass.SelectedValue != "全部")//如果班级为全部的话就直接查看年度下所有的班级
                    {
                        queryString1 = queryString1 + " and CL.St_ClassId = '" + DropClass.SelectedValue.ToString() + "'";
                        //加班级条件
                    }
                    if (DropCroClear.SelectedValue.ToString() != "全部")//收费状态是全部的时候直接查看年度或班级下所有的收费状态
                    {
                        // The test uses SelectedValue, but the condition compares St_Charge_State
                        // with the item's display text, so that text must match the stored values.
                        queryString1 = queryString1 + " and S.St_Charge_State = '" + DropCroClear.SelectedItem.Text.ToString() + "'";
                        //加收费状态条件
                    }
                    if (txtName2.Text.ToString() != "")//根据姓名查询
                    {
                        queryString1 = queryString1 + " and S.St_Name like '%" + SqlEscape(txtName2.Text.ToString()) + "%'";

                    }
                    if (txtNumber2.Text.ToString() != "")//根据准考证号查询
                    {
                        queryString1 = queryString1 + " and S.St_Exam like '%" + SqlEscape(txtNumber2.Text.ToString()) + "%'";
                    }

                    // Students whose St_State is "否" are excluded, but only when a year is
                    // selected; the fallback filter below has no such condition.
                    queryString1 += "and S.St_State !='否'";
                }
                else
                {
                    // With no year, the filter compares the year to an empty string, as sqlcl
                    // does.
                    queryString1 = "S.St_StudentYear = ''";
                }
                //显示数据

                datashow1();
                queryString1 = "";

            }


            catch (Exception err)
            {
                //异常处理
                string strPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(strPath, true, System.Text.Encoding.Unicode);
                sw.WriteLine(err.Message.ToString() + err.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + err.Message.ToString() + ",请与管理员联系！");
            }
        }
      
        protected void btnInquire2_Click(object sender, EventArgs e)
        {
            //查询
            sqlcl1();
        }
        /// <summary>
        /// An AJAX request whose argument is "Rebind" reruns both filter builders so both grids are
        /// refreshed. Any other argument does nothing.
        /// </summary>
        protected void RadAjaxManager1_AjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            if (e.Argument == "Rebind")//如果传回来的参数为Rebind的话则查询
            {
                sqlcl();
                sqlcl1();
            }
        }

       

        //年度发生改变的时候触发该事件
        protected void DropAdmYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            //设置开始和结束时间
            dtpTime();
        }

        //grd中分页的事件
        protected void grdBaseInfor_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            // RadGrid needs its data again for the new page, and DataSource is not kept between
            // requests, so the filter is rebuilt from the controls and bound again.
            sqlcl();
        }

        //grd中分页的事件
        protected void grdChargeInfor_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            // Same rebinding for the charge grid's paging, through sqlcl1.
            sqlcl1();
        }

        //grd中分组的事件
        protected void grdBaseInfor_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            // Grouping also needs fresh data, so the basic grid's filter is rebuilt.
            sqlcl();
        }

        //grd中排序的事件
        protected void grdBaseInfor_SortCommand(object source, GridSortCommandEventArgs e)
        {
            // Sorting rebinds through the same path as paging.
            sqlcl();
        }

        //grd中分组的事件
        protected void grdChargeInfor_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            // Grouping the charge grid rebinds it through sqlcl1.
            sqlcl1();
        }
        //grd中排序的事件
        protected void grdChargeInfor_SortCommand(object source, GridSortCommandEventArgs e)
        {
            // Sorting the charge grid rebinds it through sqlcl1.
            sqlcl1();
        }
        //年度改变的时候触发的方法
        protected void DropTheYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A year change only reloads the class list; the charge grid keeps its rows until a
            // query reruns sqlcl1.
            DropClass1();
        }
        protected void grdBaseInfor_DeleteCommand(object source, GridCommandEventArgs e)
        {
            // The clicked row's ItemIndex selects its entry in DataKeyValues, and the St_StudentId
            // key set in BoundColumn identifies the student passed to Delete.
            new ZendaVio.SRMP.EnrolStudents.BLL.Es_Student().Delete(e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["St_StudentId"].ToString());
            // Rebinding afterwards drops the deleted row from the basic grid; the charge grid is
            // not refreshed here.
            sqlcl();
        }
    }
}
