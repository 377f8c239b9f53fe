/*
 * Serves a tabbed administration page for enrolment base data: enrolment years, areas and source
 * schools, speciality classes and specialities, and classes, plus an Excel upload that assigns
 * existing students to classes. On the first request it stops if no year exists, builds the
 * RadGrid columns in code, fills the year drop-downs from Es_Year.GetDescList, fills the area,
 * speciality-class and class lists for the first year in that list, and then loads the three grids
 * through the sqlcl methods, which build WHERE strings from the filter controls. Drop-down changes
 * refill dependent lists, while search buttons, grid paging, sorting and grouping, and an AJAX
 * request with the argument Rebind all re-run the same binding methods. Deletes first check for
 * dependent rows, and list-box deletes also require the record to belong to the first active year.
 * Methods with a try block append failures to UserError.txt and redirect to PageError.aspx.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.IO;
using Telerik.Web.UI;
using ZendaVio.SRMP.EnrolStudents;
using ZendaVio.SRMP_PPM;

using ZendaVio.SRMP.EnrolStudents.BLL;

namespace SRMP.Enrol
{
    public partial class Eno_Base_1 : System.Web.UI.Page
    {

        /// <summary>
        /// Wires the pop-up buttons and, on the first request only, fills every list and grid. The
        /// order of the calls matters because later methods read selections that earlier ones
        /// create.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            // Each onclick calls a page-side openShowDetailWin function and then returns false, so
            // the browser opens the detail window without submitting the form. These buttons
            // therefore do their work on the client rather than through a server Click handler.
            BtnAddSpecialtys.Attributes["onclick"] = "openShowDetailWin(); return false;";
            BtnViewSpecialtys.Attributes["onclick"] = "openShowDetailWin1(); return false;";
            BtnAddSpecialty.Attributes["onclick"] = "openShowDetailWin2(); return false;";
            BtnViewSpecialty.Attributes["onclick"] = "openShowDetailWin3(); return false;";
            BtnViewArea.Attributes["onclick"] = "openShowDetailWin4(); return false;";
            BtnAddArea.Attributes["onclick"] = "openShowDetailWin5(); return false;";
            BtnViewSchool.Attributes["onclick"] = "openShowDetailWin6(); return false;";
            BtnAddSchool.Attributes["onclick"] = "openShowDetailWin7(); return false;";

            // The year pair is numbered the other way round from the pairs above: View opens
            // window 9 and Add opens window 8. Keep this mapping in step with the client
            // functions.
            BtnViewYear.Attributes["onclick"] = "openShowDetailWin9(); return false;";
            BtnAddYear.Attributes["onclick"] = "openShowDetailWin8(); return false;";
            BtnAddClass.Attributes["onclick"] = "openShowDetailWin10(); return false;";
            BtnViewClass.Attributes["onclick"] = "openShowDetailWin11(); return false;";
            BtnTransfer.Attributes["onclick"] = "openShowDetailWin13(); return false;";

            // Everything inside this block runs only on the first request. On postbacks the lists
            // keep their posted state, and the grids are refilled by the event handlers that call
            // the sqlcl methods.
            if (!IsPostBack)
            {

                // If the year table has no rows, the page leaves for Eno_Base_10.aspx before
                // BoundDropArea and BoundSps read Rows[0] of the year list, which would otherwise
                // fail.
                Es_Year BllYes = new Es_Year();
                DataSet DsYes = BllYes.GetList("");
                if (DsYes.Tables[0].Rows.Count == 0)
                {
                    Response.Redirect("Eno_Base_10.aspx");
                }

                // This first sqlclYear call runs before the grid columns below are built. The year
                // grid is bound again after all drop-downs are filled.
                sqlclYear();
                BoundColumnSpecialty();
                BoundColumnYear();
                BoundColumnArea();

                // The year drop-downs must be filled before BoundSps, BoundClass and the sqlcl
                // queries. Those read DropSpYear, DropSYear and DropClYear, and with no explicit
                // selection each one yields the first year of GetDescList.
                BoundDropSpsYear();
                BoundDropAYear();
                BoundDropArea();
                BoundDropClYear();

                // BoundSps and BoundDropArea take the year straight from the first row of
                // GetDescList. That row is the same year that appears first in the freshly filled
                // drop-downs, so the lists and the drop-downs start out consistent.
                BoundSps();
                BoundClass();

                // sqlclArea and sqlclSpeciality read DropSArea and DropSpecialtys, so they must
                // run after BoundDropArea and BoundSps have given those drop-downs at least one
                // item.
                sqlclArea();
                sqlclYear();
                sqlclSpeciality();
            }
        }

        /// <summary>
        /// 指定Grid控件的列
        /// </summary>
        private void BoundColumnYear()
        {
            try
            {
                // Clearing first lets this method be called again without duplicating columns.
                RGdYear.MasterTableView.Columns.Clear();
                GridBoundColumn boundColumn;

                boundColumn = new GridBoundColumn();
                // Each column is added to the collection before its properties are set, which
                // follows Telerik's order for columns created in code so that their settings are
                // tracked in view state.
                RGdYear.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_YearId";
                boundColumn.DataField = "St_YearId";
                boundColumn.HeaderText = "管理号";

                boundColumn = new GridBoundColumn();
                RGdYear.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_YearName";
                boundColumn.DataField = "St_YearName";
                boundColumn.HeaderText = "年度名称";

                boundColumn = new GridBoundColumn();
                RGdYear.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_YearStates";
                boundColumn.DataField = "St_YearStates";
                boundColumn.HeaderText = "激活状态";

                boundColumn = new GridBoundColumn();
                RGdYear.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_YearTimeStart";
                boundColumn.DataField = "St_YearTimeStart";
                boundColumn.HeaderText = "开始时间";

                boundColumn = new GridBoundColumn();
                RGdYear.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_YearTimeEnd";
                boundColumn.DataField = "St_YearTimeEnd";
                boundColumn.HeaderText = "结束时间";



                // RGdYear.Columns is the MasterTableView column collection. With the five bound
                // columns above, AddAt(5, ...) places the delete button last.
                GridButtonColumn buttonColumn;
                buttonColumn = new GridButtonColumn();
                RGdYear.MasterTableView.Columns.AddAt(RGdYear.Columns.Count, buttonColumn);
                buttonColumn.ButtonType = GridButtonColumnType.ImageButton;
                // The command name Delete makes a click raise the grid's DeleteCommand, which is
                // handled by RGdYear_DeleteCommand. The RadWindow confirmation relies on the
                // RadWindowManager placed on the page.
                buttonColumn.CommandName = "Delete";
                buttonColumn.HeaderText = "删除";
                buttonColumn.ConfirmDialogType = GridConfirmDialogType.RadWindow;
                buttonColumn.ConfirmText = "您是否真的要进行删除？";
                buttonColumn.ConfirmTitle = "删除年度";
                buttonColumn.UniqueName = "Delete";

                // RGdYear_DeleteCommand reads St_YearId through DataKeyValues, so this key name
                // must match the one that handler uses.
                RGdYear.MasterTableView.DataKeyNames = new string[] { "St_YearId" };

            }
            catch (Exception ex)
            {
                // Writes to UserError.txt one folder above this page's folder, appending in
                // UTF-16. Each entry holds the message, the full exception text, the session's
                // Eo_UserLog value (empty when that value is null) and the current time, followed
                // by a separator line. The message then goes to PageError.aspx as ErrorId.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        private void sqlclYear()
        {
            try
            {
                // Loads every year with an empty filter into the year grid. Calling Rebind after
                // setting DataSource makes the grid rebuild from this table on paging, sorting and
                // grouping, which all route back here.
                Es_Year BllStu = new Es_Year();
                DataSet dsStu;
                dsStu = BllStu.GetList("");

                RGdYear.DataSource = dsStu.Tables[0];
                // After a delete removes the last year, RGdYear_DeleteCommand calls this method
                // and reaches this redirect to Eno_Base_10.aspx.
                if (dsStu.Tables[0].Rows.Count == 0)
                {
                    Response.Redirect("Eno_Base_10.aspx");
                }
                RGdYear.Rebind();
            }
            catch (Exception ex)
            {
                // Besides database errors, this catch also receives any exception raised while
                // redirecting inside the try block.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }



        /// <summary>
        /// 指定Grid控件的列
        /// </summary>
        private void BoundColumnArea()
        {
            try
            {
                // Despite the method's name, these columns are for the school grid. The year-name
                // and area-name fields come from the joined rows that sqlclArea gets from
                // GetSYAList.
                RGrdSchool.MasterTableView.Columns.Clear();
                GridBoundColumn boundColumn;

                boundColumn = new GridBoundColumn();
                RGrdSchool.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_SchoolId";
                boundColumn.DataField = "St_SchoolId";
                boundColumn.HeaderText = "学校管理号";

                boundColumn = new GridBoundColumn();
                RGrdSchool.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_SchoolName";
                boundColumn.DataField = "St_SchoolName";
                boundColumn.HeaderText = "学校名称";

                boundColumn = new GridBoundColumn();
                RGrdSchool.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_YearName";
                boundColumn.DataField = "St_YearName";
                boundColumn.HeaderText = "所属年度";

                boundColumn = new GridBoundColumn();
                RGrdSchool.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_AreaName";
                boundColumn.DataField = "St_AreaName";
                boundColumn.HeaderText = "所属区域";

                GridButtonColumn buttonColumn;
                buttonColumn = new GridButtonColumn();
                // There are four bound columns at this point, so AddAt(4, ...) appends the delete
                // button as the last column.
                RGrdSchool.MasterTableView.Columns.AddAt(RGrdSchool.Columns.Count, buttonColumn);
                buttonColumn.ButtonType = GridButtonColumnType.ImageButton;
                buttonColumn.CommandName = "Delete";
                buttonColumn.HeaderText = "删除";
                buttonColumn.ConfirmDialogType = GridConfirmDialogType.RadWindow;
                buttonColumn.ConfirmText = "您是否真的要进行删除？";
                buttonColumn.ConfirmTitle = "删除学校";
                buttonColumn.UniqueName = "Delete";

                // RGrdSchool_DeleteCommand looks up St_SchoolId through DataKeyValues, so this key
                // name and that handler must agree.
                RGrdSchool.MasterTableView.DataKeyNames = new string[] { "St_SchoolId" };

            }
            catch (Exception ex)
            {
                // Same logging and error-page path as in BoundColumnYear, reached here if adding
                // or configuring a column throws.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }


        /// <summary>
        /// 绑定年度区域
        /// </summary>
        private void BoundDropAYear()
        {
            try
            {


                // Years come from GetDescList, and the first item in both drop-downs, which
                // becomes their initial selection, is the first row of that list.
                Es_Year BllYes = new Es_Year();
                DataSet DsYes = BllYes.GetDescList("");
                DataSet dsyear = BllYes.GetList("St_YearStates='激活'");
                ListItem Normal = new ListItem();
                DropSYear.Items.Clear();
                DropAYear.Items.Clear();
                // The same ListItem object is added to both DropAYear and DropSYear. Both
                // drop-downs therefore list every year, in the same order, with the year id as
                // value and the year name as text.
                for (int i = 0; i < DsYes.Tables[0].Rows.Count; i++)
                {
                    //年度名称
                    Normal = new ListItem();
                    Normal.Value = DsYes.Tables[0].Rows[i]["St_YearId"].ToString();
                    Normal.Text = DsYes.Tables[0].Rows[i]["St_YearName"].ToString();
                    DropAYear.Items.Add(Normal);
                    DropSYear.Items.Add(Normal);
                }


            }
            catch (Exception ex)
            {
                // A failure here leaves DropAYear and DropSYear partly filled, and the page is
                // sent to the error page.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 绑定学校库的listbox
        /// </summary>
        private void BoundDropArea()
        {
            try
            {
                // The area lists are filled for the first year of GetDescList, the same year
                // selected by default in DropAYear and DropSYear. If there are no years, Rows[0]
                // throws and the catch below handles it.
                Es_Year BllYes = new Es_Year();
                DataSet DsYes = BllYes.GetDescList("");
                Es_Area BllAra = new Es_Area();
                DataSet dsAra = BllAra.GetList("St_AreaYear='" + DsYes.Tables[0].Rows[0]["St_YearId"] + "'");

                ListItem Normal = new ListItem();
                // When the year has no areas, both lists receive the placeholder 尚未添加.
                // BtnDelete_Click checks for this text, and sqlclArea passes it into its area
                // filter because it is not 全部.
                if (dsAra.Tables[0].Rows.Count == 0)
                {
                    LstArea.Items.Clear();
                    DropSArea.Items.Clear();
                    Normal.Value = "尚未添加";
                    Normal.Text = "尚未添加";
                    LstArea.Items.Add(Normal);
                    DropSArea.Items.Add(Normal);
                }
                else
                {
                    LstArea.Items.Clear();
                    DropSArea.Items.Clear();
                    // 全部 goes only to the filter drop-down DropSArea and never to LstArea.
                    // sqlclArea recognises it by its text and then drops the area condition.
                    Normal.Value = "全部";
                    Normal.Text = "全部";
                    DropSArea.Items.Add(Normal);


                    for (int i = 0; i < dsAra.Tables[0].Rows.Count; i++)
                    {
                        // Each area gets one ListItem that is shared by both lists, with the area
                        // id as value and the area name as text.
                        Normal = new ListItem();
                        Normal.Value = dsAra.Tables[0].Rows[i]["St_AreaId"].ToString();
                        Normal.Text = dsAra.Tables[0].Rows[i]["St_AreaName"].ToString();
                        LstArea.Items.Add(Normal);
                        DropSArea.Items.Add(Normal);
                    }
                }
            }
            catch (Exception ex)
            {
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// SQL条件查询
        /// </summary>
        private void sqlclArea()
        {
            try
            {
                string sqlwhere;
                sqlwhere = "";
                // The WHERE string always starts with the selected year id. For example, year
                // value Y, area 全部 and search text O'Ne produce " St_SchoolYear = 'Y' and
                // St_SchoolName like '%O''Ne%'", because single quotes in the search text are
                // doubled before being placed inside the literal.
                sqlwhere = " St_SchoolYear = '" + DropSYear.SelectedValue + "'";
                // DropSArea must hold at least one item, or SelectedItem is null and the catch
                // takes over. BoundDropArea and DropSYear_SelectedIndexChanged always add at least
                // one item.
                if (DropSArea.SelectedItem.Text != "全部")
                {
                    sqlwhere += " and St_SchoolPopedom = '" + DropSArea.SelectedValue + "'";
                }
                if (TxtSName.Text != "")
                {
                    sqlwhere += " and St_SchoolName like '%" + TxtSName.Text.Replace("'", "''") + "%'";
                }
                Es_Area BllYes = new Es_Area();
                // GetSYAList must return the fields bound in BoundColumnArea, including
                // St_YearName and St_AreaName.
                DataSet DsYes = BllYes.GetSYAList(sqlwhere);

                RGrdSchool.DataSource = DsYes.Tables[0];
                RGrdSchool.Rebind();
            }
            catch (Exception ex)
            {
                // This catch is also reached when DropSArea is empty and SelectedItem.Text throws.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }





        /// <summary>
        /// 年度查询
        /// </summary>
        protected void DropAYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Only LstArea, the management list, is refilled here. The school filter drop-down
                // DropSArea follows DropSYear instead.
                Es_Area BllAra = new Es_Area();
                string plan = DropAYear.SelectedValue;
                DataSet DsPlan = BllAra.GetList("St_AreaYear = '" + plan + "'");

                Es_Year BllYes = new Es_Year();
                DataSet DsYes = BllYes.GetList("St_YearStates='激活'");

                ListItem ListI = new ListItem();

                // When there are no areas, the method returns after adding only the placeholder.
                // Unlike DropSArea, LstArea never receives a 全部 entry.
                if (DsPlan.Tables[0].Rows.Count == 0)
                {
                    LstArea.Items.Clear();
                    ListI.Value = "尚未添加";
                    ListI.Text = "尚未添加";
                    LstArea.Items.Add(ListI);
                    return;
                }
                LstArea.Items.Clear();
                for (int i = 0; i < DsPlan.Tables[0].Rows.Count; i++)
                {
                    ListI = new ListItem();
                    ListI.Value = DsPlan.Tables[0].Rows[i]["St_AreaId"].ToString();
                    ListI.Text = DsPlan.Tables[0].Rows[i]["St_AreaName"].ToString();
                    LstArea.Items.Add(ListI);
                }
            }
            catch (Exception ex)
            {
                // Same logging and error-page path; reached if the area query fails.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Deletes the area selected in LstArea. The checks run in this order: something is
        /// selected, it is not the placeholder, no school uses the area, an active year exists, and
        /// the area belongs to that year. Any failed check shows one alert and leaves the data
        /// unchanged.
        /// </summary>
        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (LstArea.SelectedItem == null)
                {
                    // Every alert in this page is registered under the key clientScript. Because
                    // only one startup script per key is emitted, each response carries at most
                    // one of these alerts.
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('请选择要删除的数据！');", true);
                    return;
                }
                if (LstArea.SelectedItem.Text == "尚未添加")
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('该年度尚未添加区域信息！');", true);
                    return;
                }

                Es_Area BllAra = new Es_Area();
                Es_Shool BllShd = new Es_Shool();
                // Schools reference their area through St_SchoolPopedom, the same column that
                // sqlclArea filters by area id. Any school row blocks the delete.
                DataSet DsShd = BllShd.GetList("St_SchoolPopedom='" + LstArea.SelectedItem.Value + "'");

                if (DsShd.Tables[0].Rows.Count != 0)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('该区域中已有数据，不能删除！');", true);
                    return;
                }

                Es_Year BllYes = new Es_Year();
                DataSet DsYes = BllYes.GetList("St_YearStates='激活'");

                // The area is looked up again by id. If it no longer exists, Rows[0] below throws
                // and the catch handles it.
                DataSet dea = BllAra.GetList("St_AreaId='" + LstArea.SelectedValue + "'");

                if (DsYes.Tables[0].Rows.Count == 0)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('该年度为非激活年度，不可以删除，请与管理员联系！');", true);
                    return;
                }
                // Only the first active-year row is compared. For example, an area whose
                // St_AreaYear differs from that row's St_YearId is refused with the
                // non-active-year alert, even when a second active row would match.
                if (dea.Tables[0].Rows[0]["St_AreaYear"].ToString() != DsYes.Tables[0].Rows[0]["St_YearId"].ToString())
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('该年度为非激活年度，不可以删除，请与管理员联系！');", true);
                    return;
                }

                // The drop-down is updated before the database delete. ListItemCollection.Remove
                // matches by value and text, so it finds the copy in DropSArea even though that
                // copy is a different object after a postback. If DropSArea shows another year and
                // holds no match, nothing is removed from it.
                DropSArea.Items.Remove(LstArea.SelectedItem);
                BllAra.Delete(LstArea.SelectedItem.Value);
                LstArea.Items.Remove(LstArea.SelectedItem);
            }
            catch (Exception ex)
            {
                // A database failure after the drop-down removal lands here, and the page goes to
                // the error page instead of returning the partly changed lists.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }





        }

        protected void DropSYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Refills only the school filter drop-down for the chosen year. The school grid is
                // not re-queried until BtnSSelect is pressed or the grid pages, sorts or groups.
                Es_Area BllAra = new Es_Area();
                string plan = DropSYear.SelectedValue;
                DataSet DsPlan = BllAra.GetList("St_AreaYear='" + plan + "'");

                ListItem ListI = new ListItem();

                if (DsPlan.Tables[0].Rows.Count == 0)
                {
                    DropSArea.Items.Clear();
                    ListI.Value = "尚未添加";
                    ListI.Text = "尚未添加";
                    DropSArea.Items.Add(ListI);
                    return;
                }
                DropSArea.Items.Clear();
                // A fresh ListItem is created for 全部 so that the placeholder object above is not
                // reused. This branch always puts 全部 first and then the areas.
                ListI = new ListItem();
                ListI.Value = "全部";
                ListI.Text = "全部";
                DropSArea.Items.Add(ListI);
                for (int i = 0; i < DsPlan.Tables[0].Rows.Count; i++)
                {
                    ListI = new ListItem();
                    ListI.Value = DsPlan.Tables[0].Rows[i]["St_AreaId"].ToString();
                    ListI.Text = DsPlan.Tables[0].Rows[i]["St_AreaName"].ToString();
                    DropSArea.Items.Add(ListI);
                }
            }
            catch (Exception ex)
            {
                // Same logging and error-page path; reached if the area query for the chosen year
                // fails.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void BtnSSelect_Click(object sender, EventArgs e)
        {
            // Re-runs the school query with whatever year, area and name text the filter controls
            // currently hold.
            sqlclArea();

        }
        /// <summary>
        /// Only reports a missing selection. Opening the area detail window is done by the
        /// client-side onclick set in Page_Load.
        /// </summary>
        protected void BtnViewArea_Click(object sender, EventArgs e)
        {
            try
            {
                if (LstArea.SelectedItem == null)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('请选择要查看的数据！');", true);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Same logging and error-page path as the other handlers.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 指定Grid控件的列（专业）
        /// </summary>
        private void BoundColumnSpecialty()
        {
            try
            {
                // The columns match the fields returned by Es_Speciality.GetSpYear in
                // sqlclSpeciality, including the joined St_YearName and St_SpecialityClassName.
                RGrdSpecialty.MasterTableView.Columns.Clear();
                GridBoundColumn boundColumn;

                boundColumn = new GridBoundColumn();
                RGrdSpecialty.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_SpecialityId";
                boundColumn.DataField = "St_SpecialityId";
                boundColumn.HeaderText = "专业管理号";

                boundColumn = new GridBoundColumn();
                RGrdSpecialty.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_SpecialityName";
                boundColumn.DataField = "St_SpecialityName";
                boundColumn.HeaderText = "专业名称";

                boundColumn = new GridBoundColumn();
                RGrdSpecialty.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_YearName";
                boundColumn.DataField = "St_YearName";
                boundColumn.HeaderText = "所属年度";

                boundColumn = new GridBoundColumn();
                RGrdSpecialty.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "St_SpecialityClassName";
                boundColumn.DataField = "St_SpecialityClassName";
                boundColumn.HeaderText = "所属大类";

                GridButtonColumn buttonColumn;
                buttonColumn = new GridButtonColumn();
                // Four bound columns precede it, so AddAt(4, ...) appends the delete button after
                // them.
                RGrdSpecialty.MasterTableView.Columns.AddAt(RGrdSpecialty.Columns.Count, buttonColumn);
                buttonColumn.ButtonType = GridButtonColumnType.ImageButton;
                buttonColumn.CommandName = "Delete";
                buttonColumn.HeaderText = "删除";
                buttonColumn.ConfirmDialogType = GridConfirmDialogType.RadWindow;
                buttonColumn.ConfirmText = "您是否真的要进行删除？";
                buttonColumn.ConfirmTitle = "删除专业";
                buttonColumn.UniqueName = "Delete";

                // RGrdSpecialty_DeleteCommand reads St_SpecialityId through DataKeyValues, so this
                // key name must stay in step with it.
                RGrdSpecialty.MasterTableView.DataKeyNames = new string[] { "St_SpecialityId" };

            }
            catch (Exception ex)
            {
                // Same logging and error-page path, reached if building the speciality grid
                // columns throws.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// SQL条件查询（专业）
        /// </summary>
        private void sqlclSpeciality()
        {
            try
            {
                string sqlwhere;
                sqlwhere = "";
                // Builds the filter in the same way as sqlclArea. For example, year Y, class id C
                // and empty search text produce " St_SpecialityYear = 'Y' and St_SpecialityClass =
                // 'C'". When the class drop-down holds only 尚未添加, that placeholder becomes the
                // class value.
                sqlwhere = " St_SpecialityYear = '" + DropSpYear.SelectedValue + "'";
                if (DropSpecialtys.SelectedItem.Text != "全部")
                {
                    sqlwhere += " and St_SpecialityClass = '" + DropSpecialtys.SelectedValue + "'";
                }
                if (TxtSpecialty.Text != "")
                {
                    sqlwhere += " and St_SpecialityName like '%" + TxtSpecialty.Text.Replace("'", "''") + "%'";
                }

                Es_Speciality BllSpe = new Es_Speciality();
                DataSet dsRecords;
                // GetSpYear supplies the rows that are bound to RGrdSpecialty, and the grid keeps
                // them only until the next rebind.
                dsRecords = BllSpe.GetSpYear(sqlwhere);

                RGrdSpecialty.DataSource = dsRecords.Tables[0];
                RGrdSpecialty.Rebind();
            }
            catch (Exception ex)
            {
                // Also reached when DropSpecialtys has no items and its SelectedItem is null.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 绑定专业探索年度（专业）
        /// </summary>
        private void BoundDropSpsYear()
        {
            try
            {
                // DropSpsYear drives the management list LstSpecialtys, and DropSpYear drives the
                // filter drop-down DropSpecialtys. Both receive the same year items in GetDescList
                // order.
                Es_Year BllYes = new Es_Year();
                DataSet DsYes = BllYes.GetDescList("");

                ListItem Normal = new ListItem();
                DropSpsYear.Items.Clear();
                DropSpYear.Items.Clear();
                for (int i = 0; i < DsYes.Tables[0].Rows.Count; i++)
                {
                    Normal = new ListItem();
                    Normal.Value = DsYes.Tables[0].Rows[i]["St_YearId"].ToString();
                    Normal.Text = DsYes.Tables[0].Rows[i]["St_YearName"].ToString();

                    DropSpsYear.Items.Add(Normal);
                    DropSpYear.Items.Add(Normal);
                }
            }
            catch (Exception ex)
            {
                // Same logging and error-page path; a failure leaves both year drop-downs partly
                // filled.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        ///  绑定专业的ListBox（专业）
        /// </summary>
        private void BoundSps()
        {
            try
            {
                // Mirrors BoundDropArea for speciality classes. The classes of the first year in
                // GetDescList fill LstSpecialtys and DropSpecialtys, with 全部 added only to the
                // drop-down, or the placeholder in both when the year has none.
                Es_Year BllYes = new Es_Year();
                DataSet DsYes = BllYes.GetDescList("");
                Es_SpecialityClass BllSpe = new Es_SpecialityClass();
                DataSet DsSpe = BllSpe.GetList("St_SpecialityClassYear='" + DsYes.Tables[0].Rows[0]["St_YearId"] + "'");

                ListItem Normal = new ListItem();
                if (DsSpe.Tables[0].Rows.Count == 0)
                {
                    LstSpecialtys.Items.Clear();
                    DropSpecialtys.Items.Clear();
                    Normal.Value = "尚未添加";
                    Normal.Text = "尚未添加";
                    LstSpecialtys.Items.Add(Normal);
                    DropSpecialtys.Items.Add(Normal);
                }
                else
                {
                    LstSpecialtys.Items.Clear();
                    DropSpecialtys.Items.Clear();
                    Normal.Value = "全部";
                    Normal.Text = "全部";
                    DropSpecialtys.Items.Add(Normal);

                    for (int i = 0; i < DsSpe.Tables[0].Rows.Count; i++)
                    {
                        Normal = new ListItem();
                        Normal.Value = DsSpe.Tables[0].Rows[i]["St_SpecialityClassId"].ToString();
                        Normal.Text = DsSpe.Tables[0].Rows[i]["St_SpecialityClassName"].ToString();
                        LstSpecialtys.Items.Add(Normal);
                        DropSpecialtys.Items.Add(Normal);
                    }
                }
            }
            catch (Exception ex)
            {
                // Also reached when the year list is empty and Rows[0] throws.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 删除大类（专业）
        /// </summary>
        protected void BtnDelSpecialtys_Click(object sender, EventArgs e)
        {
            // Deletes the selected speciality class after the same sequence of checks as
            // BtnDelete_Click, with speciality rows as the dependents.
            try
            {
                Es_SpecialityClass BllSc = new Es_SpecialityClass();

                if (LstSpecialtys.SelectedItem == null)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('请选择要删除的数据！');", true);
                    return;
                }

                if (LstSpecialtys.SelectedItem.Text == "尚未添加")
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('该年度尚未添加专业大类信息！');", true);
                    return;
                }
                Es_Speciality BllSpe = new Es_Speciality();
                // Specialities point to their class through St_SpecialityClass, and any such row
                // blocks the delete.
                DataSet dsSpe = BllSpe.GetList("St_SpecialityClass='" + LstSpecialtys.SelectedItem.Value + "'");
                if (dsSpe.Tables[0].Rows.Count != 0)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('该专业大类中已有数据，不能删除！');", true);
                    return;
                }

                Es_Year BllYes = new Es_Year();
                DataSet DsYes = BllYes.GetList("St_YearStates='激活'");
                if (DsYes.Tables[0].Rows.Count == 0)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('该年度为非激活年度，不可以删除，请与管理员联系！');", true);
                    return;
                }
                // Compares the class's year with the first active-year row only. A class from any
                // other year is refused with the non-active-year alert.
                DataSet DsSps = BllSc.GetList("St_SpecialityClassId='" + LstSpecialtys.SelectedValue + "'");
                if (DsSps.Tables[0].Rows[0]["St_SpecialityClassYear"].ToString() != DsYes.Tables[0].Rows[0]["St_YearId"].ToString())
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('该年度为非激活年度，不可以删除，请与管理员联系！');", true);
                    return;
                }


                // DropSpecialtys is updated first by value-and-text match, then the database row
                // is deleted, and finally the list-box entry is removed.
                DropSpecialtys.Items.Remove(LstSpecialtys.SelectedItem);
                BllSc.Delete(LstSpecialtys.SelectedItem.Value);
                LstSpecialtys.Items.Remove(LstSpecialtys.SelectedItem);
            }
            catch (Exception ex)
            {
                // Same logging and error-page path, reached if a lookup or the delete fails.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 查询（专业）
        /// </summary>
        protected void BtnSpSelect_Click(object sender, EventArgs e)
        {
            // Re-runs the speciality query with the current year, class and name filters.
            sqlclSpeciality();
        }

        /// <summary>
        /// 年份条件查询（专业）
        /// </summary>
        protected void DropSpsYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Refills only LstSpecialtys for the chosen year. DropSpecialtys is left alone and
                // is refilled from DropSpYear instead.
                Es_SpecialityClass BllSpe = new Es_SpecialityClass();
                string plan = DropSpsYear.SelectedValue;
                DataSet DsPlan = BllSpe.GetList("St_SpecialityClassYear = '" + plan + "'");

                ListItem ListI = new ListItem();

                // Both branches clear the list first, so the list never mixes items from two
                // years.
                if (DsPlan.Tables[0].Rows.Count == 0)
                {
                    LstSpecialtys.Items.Clear();
                    ListI.Value = "尚未添加";
                    ListI.Text = "尚未添加";
                    LstSpecialtys.Items.Add(ListI);
                }
                else
                {
                    LstSpecialtys.Items.Clear();
                    for (int i = 0; i < DsPlan.Tables[0].Rows.Count; i++)
                    {
                        ListI = new ListItem();
                        ListI.Value = DsPlan.Tables[0].Rows[i]["St_SpecialityClassId"].ToString();
                        ListI.Text = DsPlan.Tables[0].Rows[i]["St_SpecialityClassName"].ToString();
                        LstSpecialtys.Items.Add(ListI);
                    }
                }
            }
            catch (Exception ex)
            {
                // Same logging and error-page path; reached if the class query for the chosen year
                // fails.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void DropSpYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Refills the filter drop-down with 全部 followed by the year's classes, or with the
                // placeholder alone. It does not re-query the grid.
                Es_SpecialityClass BllSpe = new Es_SpecialityClass();
                string plan = DropSpYear.SelectedValue;
                DataSet DsPlan = BllSpe.GetList("St_SpecialityClassYear='" + plan + "'");

                ListItem ListI = new ListItem();
                if (DsPlan.Tables[0].Rows.Count == 0)
                {
                    DropSpecialtys.Items.Clear();
                    ListI.Value = "尚未添加";
                    ListI.Text = "尚未添加";
                    DropSpecialtys.Items.Add(ListI);
                }
                else
                {
                    DropSpecialtys.Items.Clear();
                    ListI = new ListItem();
                    ListI.Value = "全部";
                    ListI.Text = "全部";
                    DropSpecialtys.Items.Add(ListI);
                    for (int i = 0; i < DsPlan.Tables[0].Rows.Count; i++)
                    {
                        ListI = new ListItem();
                        ListI.Value = DsPlan.Tables[0].Rows[i]["St_SpecialityClassId"].ToString();
                        ListI.Text = DsPlan.Tables[0].Rows[i]["St_SpecialityClassName"].ToString();
                        DropSpecialtys.Items.Add(ListI);
                    }
                }
            }
            catch (Exception ex)
            {
                // Same logging and error-page path as DropSpsYear_SelectedIndexChanged.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Only checks for a selection. The window itself is opened by the client-side onclick.
        /// </summary>
        protected void BtnViewSpecialtys_Click(object sender, EventArgs e)
        {
            try
            {
                if (LstSpecialtys.SelectedItem == null)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('请选择要查看的数据！');", true);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Same logging and error-page path as the other handlers.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }




        /// <summary>
        /// 绑定班级
        /// </summary>
        private void BoundDropClYear()
        {
            try
            {


                // DropClYear is the only year drop-down for classes, and its first item, the first
                // year of GetDescList, is the default that BoundClass reads.
                Es_Year BllYes = new Es_Year();
                DataSet DsYes = BllYes.GetDescList("");


                DropClYear.Items.Clear();
                for (int i = 0; i < DsYes.Tables[0].Rows.Count; i++)
                {
                    ListItem Normal = new ListItem();
                    Normal.Value = DsYes.Tables[0].Rows[i]["St_YearId"].ToString();
                    Normal.Text = DsYes.Tables[0].Rows[i]["St_YearName"].ToString();
                    DropClYear.Items.Add(Normal);
                }


            }
            catch (Exception ex)
            {
                // Same logging and error-page path; reached if the year query fails.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// ListClass
        /// </summary>
        private void BoundClass()
        {

            try
            {
                // Lists the classes of the year selected in DropClYear, with class id as value and
                // class name as text, or the 尚未添加 placeholder when the year has none.
                string sqlwhere;
                sqlwhere = "";
                sqlwhere = " St_ClassYear = '" + DropClYear.SelectedValue + "'";

                Es_Class BllCs = new Es_Class();
                DataSet dsRecords;
                dsRecords = BllCs.GetList(sqlwhere);

                ListItem Normal = new ListItem();
                if (dsRecords.Tables[0].Rows.Count == 0)
                {
                    LstClass.Items.Clear();
                    Normal.Value = "尚未添加";
                    Normal.Text = "尚未添加";
                    LstClass.Items.Add(Normal);


                }
                else
                {
                    LstClass.Items.Clear();


                    for (int i = 0; i < dsRecords.Tables[0].Rows.Count; i++)
                    {
                        Normal = new ListItem();
                        Normal.Value = dsRecords.Tables[0].Rows[i]["St_ClassId"].ToString();
                        Normal.Text = dsRecords.Tables[0].Rows[i]["St_ClassName"].ToString();
                        LstClass.Items.Add(Normal);


                    }
                }
            }

            catch (Exception ex)
            {
                // Same logging and error-page path; reached if the class query fails.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }


        /// <summary>
        /// 删除班级
        /// </summary>
        protected void BtnDelClass_Click(object sender, EventArgs e)
        {
            try
            {
                // Deletes the selected class. The checks run in this order: a selection exists, it
                // is not the placeholder, no student is in it, an active year exists, and the
                // class belongs to the first active-year row.
                Es_Class BllCs = new Es_Class();

                if (LstClass.SelectedItem == null)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('请选择要删除的数据！');", true);
                    return;
                }
                if (LstClass.SelectedItem.Text == "尚未添加")
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('该年度尚未添加班级信息！');", true);
                    return;
                }
                Es_Student BllStu = new Es_Student();
                // Students reference their class through St_Student_Class, and one student row is
                // enough to block the delete.
                DataSet DsStu = BllStu.GetList("St_Student_Class='" + LstClass.SelectedItem.Value + "'");
                if (DsStu.Tables[0].Rows.Count > 0)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('该班级中已有学生，不能删除！');", true);
                    return;
                }
                Es_Year BllYes = new Es_Year();
                DataSet DsYes = BllYes.GetList("St_YearStates='激活'");
                if (DsYes.Tables[0].Rows.Count == 0)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('该年度为非激活年度，不可以删除，请与管理员联系！');", true);
                    return;
                }
                DataSet DsCs = BllCs.GetList("St_ClassId='" + LstClass.SelectedValue + "'");
                // If the class no longer exists, Rows[0] throws and the catch handles it.
                // Otherwise a year mismatch ends the handler with an alert.
                if (DsCs.Tables[0].Rows[0]["St_ClassYear"].ToString() != DsYes.Tables[0].Rows[0]["St_YearId"].ToString())
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('该年度为非激活年度，不可以删除，请与管理员联系！');", true);
                    return;
                }

                // No drop-down holds classes, so only LstClass is updated after the database
                // delete.
                BllCs.Delete(LstClass.SelectedItem.Value);
                LstClass.Items.Remove(LstClass.SelectedItem);
            }
            catch (Exception ex)
            {
                // Same logging and error-page path, reached if a lookup or the delete fails.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        ///导入班级中的学生
        /// </summary>
        protected void BtnUpStudent_Click(object sender, EventArgs e)
        {
            // Reads an uploaded .xls sheet of exam number and class name pairs for the first
            // active year. It validates every row in memory and hands the whole batch to
            // Es_Student.Services only when no row has an error. Each message goes out through
            // Response.Write as a script alert.
            string TkfileSaveName = null;
            string TkfileName = null;
            DataSet dataSet;
            DataRow[] dtRows;
            int TkCount;


            try
            {
                #region 文件上传和验证
                if (FileUpClass.HasFile)
                {
                    //是否选择的*.xls的EXCEL文件
                    string type = Path.GetExtension(FileUpClass.FileName).ToString().ToLower();
                    // The extension is compared in lower case, so FILE.XLS passes and .xlsx is
                    // refused.
                    if (type != ".xls")
                    {
                        Response.Write("<script>alert('只可以选择Excel文件')</script>");
                        return;
                    }

                    // The saved name is the current time in yyyyMMddHHmmss form, then the
                    // millisecond count without padding, then the client's file name. The file is
                    // stored in the File folder beside this page's folder, and that same saved
                    // name is passed to ExecleDs as its table argument.
                    TkfileSaveName = DateTime.Now.ToString("yyyyMMddHHmmss") + DateTime.Now.Millisecond + FileUpClass.FileName;
                    TkfileName = Server.MapPath("../File/" + TkfileSaveName);
                    FileUpClass.SaveAs(TkfileName);
                    dataSet = ExecleDs(TkfileName, TkfileSaveName);
                    dtRows = dataSet.Tables[0].Select();
                    TkCount = dataSet.Tables[0].Rows.Count;


                    // A sheet with headers but no data rows has zero rows and stops here.
                    if (TkCount == 0)
                    {
                        Response.Write("<script>alert('Excel表为空表,无数据!')</script>");
                        return;
                    }

                    // The first two column names must be exactly 准考证号 and 班级名称 after trimming,
                    // because the loops below index rows by those names.
                    if (dataSet.Tables[0].Columns[0].ToString().Trim() != "准考证号" || dataSet.Tables[0].Columns[1].ToString().Trim() != "班级名称")
                    {
                        Response.Write("<script>alert('格式不正确，请使用模板文件导入!')</script>");
                        return;
                    }
               
                    Es_Year bll_yea = new Es_Year();
                    Es_Student bll_stu = new Es_Student();
                    Es_Class bll_cla = new Es_Class();
                    DataSet ds = new DataSet();
                    DataSet ds_Stu = new DataSet();
                    DataSet ds_Cla = new DataSet();
                    string[] Qs = new string[dtRows.Length];
                    string[] Cls = new string[dtRows.Length];
                    string TkSql = "";
                    int i;
                
                    //获取当前招生年度
                    ds = bll_yea.GetList("St_YearStates='激活'");
                    // Without an active year there are no students or classes to match against, so
                    // the import stops before any lookup.
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        Response.Write("<script>alert('目前招生系统没有激活的年度,请与管理员联系！')</script>");
                        return;
                    }

                    //获取当前招生年度的学生和班级信息
                    ds_Stu = bll_stu.GetList("St_StudentYear = '" + ds.Tables[0].Rows[0]["St_YearId"] + "'");
                    ds_Cla = bll_cla.GetList("St_ClassYear = '" + ds.Tables[0].Rows[0]["St_YearId"] + "'");
               
                                        
                    //获取Qs(准考证号) and Cls(班级)
                    for (i = 0; i < dtRows.Length; i++)
                    {
                        int TkCounts1 = 0;//统计准考证号
                        int TkCounts2 = 0;//统计班级名称
                        int t;
                       
                        for (t = 0; t < ds_Stu.Tables[0].Rows.Count; t++)
                        {
                            if (dtRows[i]["准考证号"].ToString().Trim() == ds_Stu.Tables[0].Rows[t]["St_Exam"].ToString().Trim())
                            {
                              TkCounts1++;
                            }
                        }

                        for (int k = 0; k < ds_Cla.Tables[0].Rows.Count; k++)
                        {
                            if (dtRows[i]["班级名称"].ToString().Trim() == ds_Cla.Tables[0].Rows[k]["St_ClassName"].ToString().Trim())
                            {
                               TkCounts2++;
                            }
                        
                        }


                        // The class is checked only after the exam number is found. For example, a
                        // row with an unknown exam number and an unknown class reports only the
                        // exam number.
                        if (TkCounts1 == 0)
                        {
                            // JavaScriptStringEncode escapes the value so it cannot end the
                            // alert's quoted string. The two-character \n text becomes a line
                            // break inside the alert.
                            TkSql = TkSql + "准考证号:" + HttpUtility.JavaScriptStringEncode(dtRows[i]["准考证号"].ToString().Trim()) + "不存在\\n";
                        }
                        else
                        {
                            if (TkCounts2 == 0)
                            {
                                TkSql = TkSql + "班级名:" + HttpUtility.JavaScriptStringEncode(dtRows[i]["班级名称"].ToString().Trim()) + "不存在\\n";
                            }
                            else
                            {
                                //获取班级id
                                DataSet dsCla = bll_cla.GetList("St_ClassName = '" + dtRows[i]["班级名称"].ToString().Trim().Replace("'", "''") + "' and St_ClassYear = '" + ds.Tables[0].Rows[0]["St_YearId"] + "'");

                                Qs[i] = dtRows[i]["准考证号"].ToString().Trim();
                                Cls[i] = dsCla.Tables[0].Rows[0]["St_ClassId"].ToString();
                            }
                        }
                    }

                    //检查是否有错误信息
                    if (TkSql != "")
                    {
                        Response.Write("<script>alert('" + TkSql + "请检查！')</script>");
                        return;
                    }

             
                    //检查Excle重名数据（StudentNum）
                    string TkSql1 = "";
                    int TkNum;
                    // Compares every pair of exam numbers. A number that appears three times
                    // produces three lines, one each for the pairs (1,2), (1,3) and (2,3).
                    for (i = 0; i < dtRows.Length - 1; i++)
                    {
                        for (TkNum = i + 1; TkNum < dtRows.Length; TkNum++)
                        {
                            if (Qs[TkNum] == Qs[i])
                            {
                                TkSql1 = TkSql1 + "准考证号:" + HttpUtility.JavaScriptStringEncode(Qs[TkNum]) + "重复\\n";
                            }
                        }
                    }
                    if (TkSql1 != "")
                    {
                        Response.Write("<script>alert('" + TkSql1 + "请检查！')</script>");
                        return;
                    }
                    #endregion

                    //调用事物过程
                    string flag = bll_stu.Services(Qs, Cls, dtRows.Length);

                    if (flag == "1")
                    {
                            Response.Write("<script>alert('Excle表导入成功！')</script>");
                        // Response.Write places the alert ahead of the page markup, while the
                        // CloseAndRebind call is registered to run as a startup script after the
                        // form loads.
                        ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
                        return;
                    }
                    else
                    {
                        Response.Write("<script>alert('本次导入失败！')</script>");
                        return;
                    }
                }
                else
                {
                    Response.Write("<script>alert('请选择你要导入的文件！')</script>");
                    return;
                }
            }
            catch (Exception ex)
            {
                // Same logging as the other handlers. The import then decides between an alert and
                // the error page.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                string ErrInfo;
                ErrInfo = "";
                // Only an exception whose trimmed message equals this exact text is shown as a
                // template-format alert on the same page. Every other exception redirects to
                // PageError.aspx.
                if (ex.Message.ToString().Trim() == "外部表不是预期的格式。")
                {
                    Response.Write("<script>alert('格式不正确，请使用模板文件导入！')</script>");
                }
                else
                {
                    ErrInfo = ex.Message.ToString().Trim() + ",请与管理员联系！";
                    Response.Redirect("../PageError.aspx?ErrorId=" + ErrInfo);
                }
            }
        }

        /// <summary>
        /// Wraps the single DataTable returned by ExcelFile.Read in a new DataSet, so callers reach
        /// the sheet as Tables[0].
        /// </summary>
        public DataSet ExecleDs(string filenameurl, string table)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(ZendaVio.SRMP_BLL.Tool.ExcelFile.Read(filenameurl, table));
            return (ds);
        }


        /// <summary>
        /// Only checks for a selection. The class window is opened by the client-side onclick.
        /// </summary>
        protected void BtnViewClass_Click(object sender, EventArgs e)
        {
            try
            {
                if (LstClass.SelectedItem == null)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('请选择要查看的数据！');", true);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Same logging and error-page path as the other handlers.
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void DropClYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // BoundClass has its own catch, so this outer one sees only exceptions that
                // BoundClass does not handle.
                BoundClass();
            }
            catch (Exception ex)
            {
                string Path = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();

                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Any argument other than Rebind is ignored. Rebind repeats the first-load sequence
        /// without the column setup. Because the year drop-downs are cleared and refilled, every
        /// list and grid afterwards shows the first year of GetDescList, whatever year was chosen
        /// before.
        /// </summary>
        protected void RadAjaxManager1_AjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            if (e.Argument == "Rebind")
            {
                BoundDropSpsYear();
                BoundDropAYear();
                BoundDropArea();
                BoundSps();

                BoundDropClYear();
                BoundClass();

                // sqlclYear can still redirect here if the last year is gone.
                sqlclYear();
                sqlclSpeciality();
                sqlclArea();
            }
        }

        #region 招生年度
        /// <summary>
        /// The grid is bound by assigning DataSource, so paging, sorting and grouping must re-query
        /// and rebind. Otherwise the grid would have no data to show the new page or order.
        /// </summary>
        protected void RGdYear_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            sqlclYear();
        }

        protected void RGdYear_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            sqlclYear();
        }

        protected void RGdYear_SortCommand(object source, GridSortCommandEventArgs e)
        {
            sqlclYear();
        }
        #endregion

        #region 生源学校管理
        /// <summary>
        /// Re-queries with the current school filter controls, so the filter stays applied across
        /// pages and sorts.
        /// </summary>
        protected void RGrdSchool_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            sqlclArea();
        }

        protected void RGrdSchool_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            sqlclArea();
        }

        protected void RGrdSchool_SortCommand(object source, GridSortCommandEventArgs e)
        {
            sqlclArea();
        }

        #endregion

        #region 专业探索管理
        /// <summary>
        /// Re-queries with the current speciality filters whenever the grid sorts, pages or
        /// regroups.
        /// </summary>
        protected void RGrdSpecialty_SortCommand(object source, GridSortCommandEventArgs e)
        {
            sqlclSpeciality();
        }
        protected void RGrdSpecialty_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            sqlclSpeciality();
        }

        protected void RGrdSpecialty_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            sqlclSpeciality();
        }
        #endregion





        /// <summary>
        /// The id comes from the row's data key set in BoundColumnYear. Areas, speciality classes
        /// and classes of that year are counted together. For example, 0 areas, 0 classes of
        /// specialities and 2 classes give 2, which blocks the delete. Unlike the list-box deletes,
        /// no active-year check is made, and exceptions are not caught here.
        /// </summary>
        protected void RGdYear_DeleteCommand(object source, GridCommandEventArgs e)
        {
            string id = e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["St_YearId"].ToString();
            if (new Es_Area().GetList("St_AreaYear='" + id + "'").Tables[0].Rows.Count + new Es_SpecialityClass().GetList("St_SpecialityClassYear='" + id + "'").Tables[0].Rows.Count
                + new Es_Class().GetList("St_ClassYear='" + id + "'").Tables[0].Rows.Count != 0)
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('该年度中已有数据，不能删除！');", true);
                return;
            }
            // After the delete, the grid is reloaded, and removing the only remaining year sends
            // the page to Eno_Base_10.aspx through sqlclYear.
            new Es_Year().Delete(id);
            sqlclYear();
        }
        protected void RGrdSchool_DeleteCommand(object source, GridCommandEventArgs e)
        {
            // A school is deletable only when no student row has it in St_School. The grid is then
            // reloaded with the current filters.
            string id = e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["St_SchoolId"].ToString();
            if (new Es_Student().GetList("St_School='" + id + "'").Tables[0].Rows.Count > 0)
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('该学校中已有学生，不能删除！');", true);
                return;
            }
            new Es_Shool().Delete(id);
            sqlclArea();
        }
        protected void RGrdSpecialty_DeleteCommand(object source, GridCommandEventArgs e)
        {
            // Students can reference a speciality through either St_SpecialityLog or
            // St_SpecialityLogs, and a match in either column blocks the delete.
            string id = e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["St_SpecialityId"].ToString();
            if (new Es_Student().GetList("St_SpecialityLog='" + id + "' or St_SpecialityLogs='" + id + "'").Tables[0].Rows.Count > 0)
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('该专业中已有学生，不能删除！');", true);
                return;
            }
            new Es_Speciality().Delete(id);
            sqlclSpeciality();
        }
    }
}
