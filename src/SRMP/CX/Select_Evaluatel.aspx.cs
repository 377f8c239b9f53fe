/*
 * Lists open-class records for the first term whose state is '1', narrowed by text boxes,
 * drop-downs and a date range, and lets the user download the courseware or teaching plan of a
 * selected row. Page_Load checks the login session and permission string on every request and
 * shows or hides the three action buttons. On the first request only, it sets the date window,
 * fills the group and department drop-downs, adds the grid columns and then binds. LoadData
 * rebuilds the filter from the controls and rebinds the grid. The query, sort, paging and grouping
 * handlers re-run it, and so do the download handlers whenever they stop early.
 */
using System;
using System.Data;
using System.Web;
using System.Linq;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using System.IO;
using System.Text;

using SRMP;
namespace SRMP.CX
{
    public partial class Select_Evaluatel : System.Web.UI.Page
    {
        /// <summary>
        /// Filter text; LoadData resets it to empty and rebuilds it on every call, so no clause
        /// carries over between requests.
        /// </summary>
        string queryString = "";
        /// <summary>
        /// Key of the selected grid row, set by the two download handlers before they look up its
        /// file row.
        /// </summary>
        private object id = null;

        /// <summary>
        /// Runs on every request, including postbacks, so a lost session or a removed permission is
        /// caught on the next click as well as on first entry.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                // Without a login the page writes two scripts, an alert and a redirect of the
                // parent window to the login page, and then ends the response; ending it here
                // keeps the Eo_UserPopedom read below from running without a session.
                if (Session["Eo_UserLog"] == null)
                {
                    Response.Write("<script>alert('请先登录！')</script>");
                    Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    Response.End();
                }
                PublicClass publicClass = new PublicClass();
                // PublicMuster is asked with the user's permission string and a page key; a false
                // answer sends the user to the error page before anything is loaded.
                if (!publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_Evaluatel"))
                {
                    Response.Redirect("../PageError.aspx");
                    return;
                }
                // Each button has its own permission key and is re-evaluated on every request, so
                // hidden buttons stay hidden after postbacks.
                this.btnQuery.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_Evaluatel_btnQuery");
                this.btnClass.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_Evaluatel_btnClass");
                this.btnTeachingPlan.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Select_Evaluatel_btnTeachingPlan");
                // Order matters: both drop-downs must be filled before LoadData reads their
                // SelectedValue, and the columns must exist before the grid is bound.
                if (!this.Page.IsPostBack)
                {
                    // The default window runs from 15 days before the current time to 15 days
                    // after it, 30 days in total.
                    this.dtpStartTime.DbSelectedDate = DateTime.Now.AddDays(-15);
                    this.dtpEndTime.DbSelectedDate = DateTime.Now.AddDays(+15);
                    this.Group_Load();
                    this.LoadDepartment();
                    this.BoundColumn();
                    this.LoadData();
                }
            }
            // The button runs the client function openShowDetailWin1 and returns false, so
            // clicking it never posts back to the server.
            btnkan.Attributes["onclick"] = "openShowDetailWin1();return false;";
        }
        /// <summary>
        /// Builds a WHERE-style filter string and passes it to GetOpenDivisionResult, then binds
        /// the first table of the result to the grid.
        /// </summary>
        private void LoadData()
        {
            try
            {
                queryString = "";
                ZendaVio.SRMP_BLL.BLL.Eo_Term bllTerm = new ZendaVio.SRMP_BLL.BLL.Eo_Term();
                // Only terms whose Eo_TermState is '1' are considered; if several match, only the
                // first row's Eo_TermId is used below.
                DataSet dsTerm = bllTerm.GetList("Eo_TermState='1'");
                if (dsTerm.Tables[0].Rows.Count == 0)
                {
                    // With no open term the method alerts and returns without binding, so the grid
                    // is left with no new data source.
                    Response.Write("<script>alert('日期全部为关闭，请与管理员联系！')</script>");
                    return;
                }
                // The term clause always comes first, which lets every later clause start with "
                // and ".
                queryString = queryString + "T12.Eo_TermId='" + dsTerm.Tables[0].Rows[0]["Eo_TermId"].ToString() + "'";
                // The emptiness check uses the untrimmed text while the clause uses the trimmed
                // text, so input made only of spaces adds LIKE '%%'. Single quotes are doubled:
                // input ab'c becomes '%ab''c%'.
                if (this.txtQueryClass.Text != "")
                {
                    queryString = queryString + " and Eo_OpenDivisionName like '%" + this.txtQueryClass.Text.Trim().Replace("'", "''") + "%'";
                }
                if (this.txtQueryTeacher.Text != "")
                {
                    queryString = queryString + " and Eo_UserName like '%" + this.txtQueryTeacher.Text.Trim().Replace("'", "''") + "%'";
                }
                // "全部" is the catch-all entry; any other selection adds an exact-match clause on
                // that column.
                if (this.dropGroup.SelectedValue != "全部")
                {
                    queryString = queryString + " and TeachingId='" + this.dropGroup.SelectedValue.Trim().Replace("'", "''") + "'";
                }
                if (this.dropDepartment.SelectedValue != "全部")
                {
                    queryString = queryString + " and DepartmentId='" + this.dropDepartment.SelectedValue.Trim().Replace("'", "''") + "'";
                }
                if (this.dropClassNum.SelectedValue != "全部")
                {
                    queryString = queryString + " and Eo_ClassNum='" + this.dropClassNum.SelectedValue.Trim().Replace("'", "''") + "'";
                }
                if (this.dropDivisionType.SelectedValue != "全部")
                {
                    queryString = queryString + " and Eo_OpenDivisionType='" + this.dropDivisionType.SelectedValue.Trim().Replace("'", "''") + "'";
                }

                // Both bounds are strict comparisons against date-only yyyy-MM-dd strings.
                // SelectedDate.Value throws when a picker has been cleared, and that exception
                // lands in the catch below.
                queryString = queryString + " and Eo_OpenDivisionTime >'" + this.dtpStartTime.SelectedDate.Value.ToString("yyyy-MM-dd") + "' and Eo_OpenDivisionTime <'" + this.dtpEndTime.SelectedDate.Value.ToString("yyyy-MM-dd") + "'";
                ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision openDivision = new ZendaVio.SRMP_BLL.BLL.Eo_OpenDivision();
                DataSet ds = openDivision.GetOpenDivisionResult(queryString);

                // Rebind makes the grid pick up the new DataSource right away, rather than waiting
                // for its own data-binding events.
                this.grdDataShow.DataSource = ds.Tables[0];
                this.grdDataShow.Rebind();
            }
            catch (System.Exception exception)
            {
                // Appends to UserError.txt one folder above this page, in Unicode. Each entry
                // holds the message, the full exception text, the logged-in user and the time,
                // followed by a separator line. The user is then redirected with the message in
                // the ErrorId query value.
                string path = Server.MapPath(@"..\UserError.txt");
                using StreamWriter writer = new StreamWriter(path, true, Encoding.Unicode);
                StreamWriter writer2 = writer;
                string[] strArray = new string[6] { exception.Message.ToString(), exception.ToString(), "---------", Convert.ToString(Session["Eo_UserLog"]), "--------", DateTime.Now.ToString() };
                writer2.WriteLine(string.Concat(strArray));
                writer.WriteLine("---------------------------------------------------------------------------------------------------");
                writer.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + exception.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// The grid keeps no data between requests, so sorting re-runs the query to give it rows to
        /// sort.
        /// </summary>
        protected void grdDataShow_SortCommand(object source, Telerik.Web.UI.GridSortCommandEventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// Paging needs the same re-query as sorting, because the data source is not stored across
        /// postbacks.
        /// </summary>
        protected void grdDataShow_PageIndexChanged(object source, Telerik.Web.UI.GridPageChangedEventArgs e)
        {
            LoadData();
        }
        /// <summary>
        /// Adds nine bound columns in display order and sets the data key used by the download
        /// handlers. Each column is added to the collection first and then given its field, unique
        /// name and header.
        /// </summary>
        private void BoundColumn()
        {
            try
            {
                Telerik.Web.UI.GridBoundColumn boundColumn;
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "Eo_OpenDivisionName";
                boundColumn.DataField = "Eo_OpenDivisionName";
                boundColumn.HeaderText = "公开课";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "Eo_UserName";
                boundColumn.DataField = "Eo_UserName";
                boundColumn.HeaderText = "开课教师";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "DepartmentName";
                boundColumn.DataField = "DepartmentName";
                boundColumn.HeaderText = "所属部门 ";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "TeachingName";
                boundColumn.DataField = "TeachingName";
                boundColumn.HeaderText = "所属教研室 ";

                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "Eo_OpenDivisionTime";
                boundColumn.DataField = "Eo_OpenDivisionTime";
                boundColumn.HeaderText = "公开课时间";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "Eo_ClassNum";
                boundColumn.DataField = "Eo_ClassNum";
                boundColumn.HeaderText = "课序";
 
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                // The UniqueName has a trailing space that the DataField lacks, so any lookup by
                // unique name must include that space; the same holds for the course-type column
                // below.
                boundColumn.UniqueName = "Eo_OpenDivisionPlace ";
                boundColumn.DataField = "Eo_OpenDivisionPlace";
                boundColumn.HeaderText = "公开课地点 ";

                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "Eo_TermName";
                boundColumn.DataField = "Eo_TermName";
                boundColumn.HeaderText = "学期";
                boundColumn = new Telerik.Web.UI.GridBoundColumn();
                
                this.grdDataShow.MasterTableView.Columns.Add(boundColumn);
                boundColumn.UniqueName = "Eo_OpenDivisionType ";
                boundColumn.DataField = "Eo_OpenDivisionType";
                boundColumn.HeaderText = "课程类型 ";
                // Eo_OpenDivisionId does not need a visible column. Declaring it as the key makes
                // DataKeyValues hold it for each row, which is where btnClass_Click and
                // btnTeachingPlan_Click read it.
                this.grdDataShow.MasterTableView.DataKeyNames = new string[1] { "Eo_OpenDivisionId" };
            }
            catch (System.Exception exception)
            {
                string path = Server.MapPath(@"..\UserError.txt");
                using StreamWriter writer = new StreamWriter(path, true, Encoding.Unicode);
                StreamWriter writer2 = writer;
                string[] strArray = new string[6] { exception.Message.ToString(), exception.ToString(), "---------", Convert.ToString(Session["Eo_UserLog"]), "--------", DateTime.Now.ToString() };
                writer2.WriteLine(string.Concat(strArray));
                writer.WriteLine("---------------------------------------------------------------------------------------------------");
                writer.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + exception.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// Applies whatever the filter controls hold at the moment of the click.
        /// </summary>
        protected void btnQuery_Click(object sender, EventArgs e)
        {
            LoadData();
        }
        //-------------------------------
        //----加载所属教研室---
        //--------------------------------
        private void Group_Load()
        {

            // Finds the organisational structure whose Administrator is '教研室', takes the first
            // match, and lists its structures with History='否'. If there is no match, Rows[0]
            // throws and the catch handles it.
            try
                 {
                   DataSet ds;
                   ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure organ = new ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure();
                   ds = organ.GetList("Administrator='教研室'");
                   ZendaVio.SRMP_BLL.BLL.Os_Structure os=new ZendaVio.SRMP_BLL.BLL.Os_Structure();
                   ds= os.GetList("OrganizationalStructureNo='" + ds.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString() + "'  and History='否'");
                   // The "全部" entry is added first so it is the default selection, which LoadData
                   // treats as "no group filter".
                   ListItem aly = new ListItem();
                   aly.Text = "全部";
                   aly.Value = "全部";
                   this.dropGroup.Items.Add(aly);
                   for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                   {
                       aly = new ListItem();
                       // StructureNo is the item value, and LoadData compares it to TeachingId;
                       // StructureName is only the text shown.
                       aly.Value = ds.Tables[0].Rows[i]["StructureNo"].ToString();
                       aly.Text = ds.Tables[0].Rows[i]["StructureName"].ToString();

                       this.dropGroup.Items.Add(aly);


                   }
                }
                catch (System.Exception exception)
                {
                    string path = Server.MapPath(@"..\UserError.txt");
                    using StreamWriter writer = new StreamWriter(path, true, Encoding.Unicode);
                    StreamWriter writer2 = writer;
                    string[] strArray = new string[6] { exception.Message.ToString(), exception.ToString(), "---------", Convert.ToString(Session["Eo_UserLog"]), "--------", DateTime.Now.ToString() };
                    writer2.WriteLine(string.Concat(strArray));
                    writer.WriteLine("---------------------------------------------------------------------------------------------------");
                    writer.Close();
                    Response.Redirect("../PageError.aspx?ErrorId=" + exception.Message.ToString() + ",请与管理员联系！");
                }
 
        }
        //---------------------------------
        //-------加载部门信息-------------
        //-------------------------------
        protected void LoadDepartment()
        {
            // Works like Group_Load but starts from the structure whose Administrator is '是'. Its
            // item values are compared to DepartmentId in LoadData.
            try
            {
                DataSet ds;
                ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure organ = new ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure();
                ds = organ.GetList("Administrator='是'");
                ZendaVio.SRMP_BLL.BLL.Os_Structure os = new ZendaVio.SRMP_BLL.BLL.Os_Structure();

                ds = os.GetList("OrganizationalStructureNo='" + ds.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString() + "'  and History='否'");
                ListItem aly = new ListItem();
                aly.Text = "全部";
                aly.Value = "全部";
                this.dropDepartment.Items.Add(aly);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    aly = new ListItem();
                    aly.Value = ds.Tables[0].Rows[i]["StructureNo"].ToString();
                    aly.Text = ds.Tables[0].Rows[i]["StructureName"].ToString();

                    this.dropDepartment.Items.Add(aly);


                }
            }
            catch (System.Exception exception)
            {
                //记录当前出错用户 用户输入格式不符等问题；
                string path = Server.MapPath(@"..\UserError.txt");
                using StreamWriter writer = new StreamWriter(path, true, Encoding.Unicode);
                StreamWriter writer2 = writer;
                string[] strArray = new string[6] { exception.Message.ToString(), exception.ToString(), "---------", Convert.ToString(Session["Eo_UserLog"]), "--------", DateTime.Now.ToString() };
                writer2.WriteLine(string.Concat(strArray));
                writer.WriteLine("---------------------------------------------------------------------------------------------------");
                writer.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + exception.Message.ToString() + ",请与管理员联系！");
            }

        }

        /// <summary>
        /// Regrouping also needs the rows re-queried, for the same reason as sorting.
        /// </summary>
        protected void grdDataShow_GroupsChanging(object source, Telerik.Web.UI.GridGroupsChangingEventArgs e)
        {
            LoadData();
        }
        /// <summary>
        /// Downloads the Eo_ClassFile bytes of the first file row linked to the selected open
        /// class. The bytes are written to the File folder first, then streamed to the browser as
        /// an attachment.
        /// </summary>
        protected void btnClass_Click(object sender, EventArgs e)
        {
            // Every early exit alerts and then calls LoadData, because the grid has no rows after
            // a postback unless it is bound again.
            if (grdDataShow.SelectedIndexes.Count == 0)
            {
                Response.Write("<script>window.alert('请先选择数据,下载失败！')</script>");
                this.LoadData();
                return;
            }
            // Only the first selected row is used; its ItemIndex picks that row's entry in the
            // owner table's DataKeyValues.
            id = this.grdDataShow.SelectedItems[0].OwnerTableView.DataKeyValues[this.grdDataShow.SelectedItems[0].ItemIndex]["Eo_OpenDivisionId"];
            if (id == null)
            {
                Response.Write("<script>window.alert('请先选择数据,下载失败！')</script>");
                this.LoadData();
                return;
            }
            ZendaVio.SRMP_BLL.BLL.Eo_File file = new ZendaVio.SRMP_BLL.BLL.Eo_File();
            // An open class may have several file rows, but only the first one returned is sent.
            DataSet ds = file.GetList("Eo_OpenDivision='" + id + "'");
            if (ds.Tables[0].Rows.Count == 0)
            {
                Response.Write("<script>window.alert('该课程没有课件可以下载')</script>");
                this.LoadData();
                return;
            }
            // The cast needs a byte array in the column. A database null makes it throw, and this
            // handler has no catch.
            byte[] b = (byte[])ds.Tables[0].Rows[0]["Eo_ClassFile"];
            int size = b.Length;
            // Name = yyyyMMddHHmmss time + unpadded millisecond + one random digit + the stored
            // type text. For example, millisecond 7, digit 3 and type ".ppt" end the name in
            // "73.ppt"; without the millisecond padding, names vary in length.
            string fileName = System.DateTime.Now.ToString("yyyyMMddHHmmss") + System.DateTime.Now.Millisecond.ToString() + random() + ds.Tables[0].Rows[0]["Eo_ClassType"].ToString().Trim();
            String filePath = Server.MapPath("../File/" + fileName);
            FileStream fs = new FileStream(filePath, FileMode.Create);
            BinaryWriter w = new BinaryWriter(fs);
            w.Write(b, 0, size);
            w.Close();
            fs.Close();

            Response.Clear();
            Response.ClearHeaders();
            // With buffering off, output is sent as it is written. Content-Length comes from the
            // same byte array that was saved, so it matches the file on disk.
            Response.Buffer = false;
            Response.ContentType = "application/octet-stream";
            // The name is URL-encoded in UTF-8 so that non-ASCII type text survives in the header.
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
            Response.AppendHeader("Content-Length", size.ToString());
            Response.WriteFile(filePath);
            Response.Flush();
            Response.Close();
            Response.End();
            this.LoadData();
        }
        /// <summary>
        /// Same flow as btnClass_Click, but it reads the Eo_Teachingplan bytes and uses
        /// Eo_TeaPlanType as the name suffix, with its own message when no row is found.
        /// </summary>
        protected void btnTeachingPlan_Click(object sender, EventArgs e)
        {
            if (grdDataShow.SelectedIndexes.Count == 0)
            {
                Response.Write("<script>window.alert('请先选择数据,下载失败！')</script>");
                this.LoadData();
                return;
            }
            id = this.grdDataShow.SelectedItems[0].OwnerTableView.DataKeyValues[this.grdDataShow.SelectedItems[0].ItemIndex]["Eo_OpenDivisionId"];
            if (id == null)
            {
                Response.Write("<script>window.alert('请先选择数据,下载失败！')</script>");
                this.LoadData();
                return;
            }
            ZendaVio.SRMP_BLL.BLL.Eo_File file = new ZendaVio.SRMP_BLL.BLL.Eo_File();
            // Looks up the same Eo_File rows as the courseware download; the plan and the
            // courseware share one row.
            DataSet ds = file.GetList("Eo_OpenDivision='" + id + "'");
            if (ds.Tables[0].Rows.Count == 0)
            {
                Response.Write("<script>window.alert('该课程没有教案可以下载！')</script>");
                this.LoadData();
                return;
            }
            byte[] b = (byte[])ds.Tables[0].Rows[0]["Eo_Teachingplan"];
            int size = b.Length;
            string fileName = System.DateTime.Now.ToString("yyyyMMddHHmmss") + System.DateTime.Now.Millisecond.ToString() + random() + ds.Tables[0].Rows[0]["Eo_TeaPlanType"].ToString().Trim();
            String filePath = Server.MapPath("../File/" + fileName);
            FileStream fs = new FileStream(filePath, FileMode.Create);
            BinaryWriter w = new BinaryWriter(fs);
            w.Write(b, 0, size);
            w.Close();
            fs.Close();
            Response.Clear();
            Response.ClearHeaders();
            Response.Buffer = false;
            Response.ContentType = "application/octet-stream";
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
            Response.AppendHeader("Content-Length", size.ToString());
            Response.WriteFile(filePath);
            Response.Flush();
            Response.Close();
            Response.End();
            this.LoadData();
        }
        //生成随机编码
        private string random()
        {
            // Returns a single digit from 0 to 8, because the upper bound of Next is exclusive. A
            // new Random is created on each call.
            Random rnd = new Random();
            string str = rnd.Next(0, 9).ToString();
            return str;
        }
    }
}
