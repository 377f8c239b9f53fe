/*
 * Edits which staff belong to the group identified by Session Eo_OpenDivisionId, using two list
 * boxes. lstAlreadySelect holds the assigned staff read from the Eo_SetStaff records, and
 * lstStaySelect holds active users not yet assigned, narrowed by department and teaching section.
 * The first request fills the assigned list, then the two filter drop-downs, then the candidates.
 * That order is needed because the candidate list is filtered against the assigned list and the
 * drop-down selections. Adding writes a new Eo_SetStaff record and deleting removes one unless it
 * already has a rating; both then rebuild the candidates.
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
using ZendaVio.SRMP_BLL.BLL;
using ZendaVio.SRMP_BLL.Model;
using ZendaVio.SRMP_BLL.DAL;
using System.IO;
using ZendaVio.SRMP_PPM;

namespace SRMP.GL
{
    public partial class Eo_SetStaff : System.Web.UI.Page
    {
        /// <summary>
        /// 教研室
        /// </summary>
        private string queryString = "";
        /// <summary>
        /// A missing Eo_UserLog sends the parent frame to login and ends the request. The module
        /// permission and the cancel button's own permission key are checked on every request,
        /// postbacks included. Eo_UserPopedom must be set whenever Eo_UserLog is, since ToString is
        /// called on it directly.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                PublicClass publicClass = new PublicClass();
                //判断该用户是否有访问该模块权限权限 SRMP_Eo_SetStaff
                if (!publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_SetStaff"))
                    { Response.Redirect("../PageError.aspx"); }

                this.btnCanCel.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Eo_SetStaff_btnCanCel");
                try
                {

                    // Lists are filled only once; later postbacks keep their items, and the add
                    // and delete handlers update them directly.
                    if (!IsPostBack)
                    {
                        // The candidate filter starts empty so LoadTeacher's and-conditions follow
                        // only the active-state check.
                        queryString = "";
                        LoadTaker();
                        LoadDepartment();
                        LoadTeaching();
                        LoadTeacher();
                    }
                }
                catch (Exception ex)
                {
                    // Failures are appended to UserError.txt one folder up in UTF-16, with the
                    // exception, the user's login and the time, then a separator line. The user is
                    // then sent to PageError; every handler here logs the same way.
                    string MapPath = Server.MapPath(@"..\UserError.txt");
                    using StreamWriter SW = new StreamWriter(MapPath, true, System.Text.Encoding.Unicode);
                    SW.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                    SW.WriteLine("---------------------------------------------------------------------------------------------------");
                    SW.Close();
                    Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
                }
            }
        }
        //听课老师
        protected void LoadTaker()
        {
            try
            {
                // Clearing first keeps a repeated call from doubling the list.
                lstAlreadySelect.Items.Clear();
                ZendaVio.SRMP_BLL.BLL.Eo_SetStaff Eo_SetStaffBll = new ZendaVio.SRMP_BLL.BLL.Eo_SetStaff();
                ZendaVio.SRMP_BLL.BLL.Os_User Os_UserBll = new ZendaVio.SRMP_BLL.BLL.Os_User();
                // Each Eo_SetStaff record for the current group is looked up in the user table
                // with its own query. A record whose user is not found is skipped, so only
                // existing users are shown.
                DataSet dt = Eo_SetStaffBll.GetList("Eo_OpenDivisionId='" + Session["Eo_OpenDivisionId"] + "'");
                for (int i = 0; i < dt.Tables[0].Rows.Count; i++)
                {
                    DataSet ds = Os_UserBll.GetList("Eo_UserId='" + dt.Tables[0].Rows[i]["Eo_UserId"] + "'");
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        ListItem li = new ListItem();
                        li = new ListItem();
                        li.Value = ds.Tables[0].Rows[0]["Eo_UserId"].ToString();
                        // Display text is the login in brackets then the name; for login t01 and
                        // name Li this gives (t01)Li. The value is the user id, which LoadTeacher
                        // and the delete button match on.
                        li.Text = "(" + ds.Tables[0].Rows[0]["Eo_UserLog"].ToString() + ")" + ds.Tables[0].Rows[0]["Eo_UserName"].ToString();
                        lstAlreadySelect.Items.Add(li);
                    }
                }
            }
            catch (Exception ex)
            {
                string MapPath = Server.MapPath(@"..\UserError.txt");
                using StreamWriter SW = new StreamWriter(MapPath, true, System.Text.Encoding.Unicode);
                SW.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                SW.WriteLine("---------------------------------------------------------------------------------------------------");
                SW.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }

        }

        protected void btnCanCel_Click(object sender, EventArgs e)
        {
            // Only registers a startup call to the page's client function CloseAndRebind, so the
            // closing happens in the browser after this response renders; nothing is written here.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
        }

        //系

        protected void LoadDepartment()
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure os_OrganizationalStructureBll = new ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure();
                // The structure type whose Administrator is 是 supplies the department list. If
                // none matches, Rows[0] throws and the catch logs it.
                DataSet dtOrganizationalStructure = os_OrganizationalStructureBll.GetList("Administrator='是'");

                ZendaVio.SRMP_BLL.BLL.Os_Structure os_StructureBll = new ZendaVio.SRMP_BLL.BLL.Os_Structure();
                DataSet dtDepartment = os_StructureBll.GetList("OrganizationalStructureNo='"
                                        + dtOrganizationalStructure.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString() + "'  and History='否'");
                // 全部 goes first as the no-filter value, with only structures whose History is 否
                // listed after it.
                ListItem li = new ListItem();
                li.Text = "全部";
                li.Value = "全部";
                dropDepartment.Items.Add(li);
                for (int i = 0; i < dtDepartment.Tables[0].Rows.Count; i++)
                {
                    li = new ListItem();
                    li.Value = dtDepartment.Tables[0].Rows[i]["StructureNo"].ToString();
                    li.Text = dtDepartment.Tables[0].Rows[i]["StructureName"].ToString();
                    dropDepartment.Items.Add(li);
                }
            }
            catch (Exception ex)
            {
                string MapPath = Server.MapPath(@"..\UserError.txt");
                using StreamWriter SW = new StreamWriter(MapPath, true, System.Text.Encoding.Unicode);
                SW.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                SW.WriteLine("---------------------------------------------------------------------------------------------------");
                SW.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        //教研室
        protected void LoadTeaching()
        {
            try
            {
                ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure os_OrganizationalStructureBll = new ZendaVio.SRMP_BLL.BLL.Os_OrganizationalStructure();
                // Same pattern for sections, using the type whose Administrator is 教研室; 全部 again
                // comes first and LoadTeacher treats it as no filter.
                DataSet dtOrganizationalStructure = os_OrganizationalStructureBll.GetList("Administrator='教研室'");

                ZendaVio.SRMP_BLL.BLL.Os_Structure os_StructureBll = new ZendaVio.SRMP_BLL.BLL.Os_Structure();
                DataSet dtteaching = os_StructureBll.GetList("OrganizationalStructureNo='"
                                        + dtOrganizationalStructure.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString() + "'  and History='否'");
                ListItem li = new ListItem();
                li.Text = "全部";
                li.Value = "全部";
                dropTeaching.Items.Add(li);
                for (int i = 0; i < dtteaching.Tables[0].Rows.Count; i++)
                {
                    li = new ListItem();
                    li.Value = dtteaching.Tables[0].Rows[i]["StructureNo"].ToString();
                    li.Text = dtteaching.Tables[0].Rows[i]["StructureName"].ToString();
                    dropTeaching.Items.Add(li);
                }
            }
            catch (Exception ex)
            {
                string MapPath = Server.MapPath(@"..\UserError.txt");
                using StreamWriter SW = new StreamWriter(MapPath, true, System.Text.Encoding.Unicode);
                SW.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                SW.WriteLine("---------------------------------------------------------------------------------------------------");
                SW.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        //教师
        protected void LoadTeacher()
        {
            try
            {
                // Rebuilds the candidates from scratch, so any earlier selection in lstStaySelect
                // is lost.
                lstStaySelect.Items.Clear();
                // A drop-down not on 全部 adds an and-condition with single quotes doubled;
                // queryString is a field, but a new page object serves each request, so it starts
                // empty.
                if (dropDepartment.SelectedValue != "全部")
                {
                    queryString = queryString + "and DepartmentId='" + dropDepartment.SelectedValue.Replace("'", "''") + "'";
                }
                if (dropTeaching.SelectedValue != "全部")
                {
                    queryString = queryString + "and TeachingId='" + dropTeaching.SelectedValue.Replace("'", "''") + "'";
                }
                if (dropDepartment.SelectedValue != "全部")
                {
                    queryString = queryString + "and DepartmentId='" + dropDepartment.SelectedValue.Replace("'", "''") + "'";
                }
                if (dropTeaching.SelectedValue != "全部")
                {
                    queryString = queryString + "and TeachingId='" + dropTeaching.SelectedValue.Replace("'", "''") + "'";
                }
                ZendaVio.SRMP_BLL.BLL.Os_User Os_UserBll = new ZendaVio.SRMP_BLL.BLL.Os_User();
                // Only users whose Eo_UserState is 在职 are queried, with the drop-down conditions
                // appended.
                DataSet dtTeacher = Os_UserBll.GetUserDpResult("Eo_UserState='在职'" + queryString);
                ListItem li = new ListItem();
                // A user is listed only when no item in lstAlreadySelect has the same id. For
                // example, with U1 and U3 assigned and U1, U2, U3 returned, only U2 is added.
                for (int i = 0; i < dtTeacher.Tables[0].Rows.Count; i++)
                {
                    bool flag = true;
                    for (int j = 0; j < lstAlreadySelect.Items.Count; j++)
                    {
                        if (dtTeacher.Tables[0].Rows[i]["Eo_UserId"].ToString() != lstAlreadySelect.Items[j].Value)
                        {
                            flag = flag;
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                    if (flag)
                    {
                        li = new ListItem();
                        li.Value = dtTeacher.Tables[0].Rows[i]["Eo_UserId"].ToString();
                        li.Text = "(" + dtTeacher.Tables[0].Rows[i]["Eo_UserLog"].ToString() + ")" + dtTeacher.Tables[0].Rows[i]["Eo_UserName"].ToString();
                        lstStaySelect.Items.Add(li);
                        lstStaySelect.DataBind();
                    }
                }
            }
            catch (Exception ex)
            {
                string MapPath = Server.MapPath(@"..\UserError.txt");
                using StreamWriter SW = new StreamWriter(MapPath, true, System.Text.Encoding.Unicode);
                SW.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                SW.WriteLine("---------------------------------------------------------------------------------------------------");
                SW.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        protected void dropDepartment_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing either filter rebuilds the candidate list with the new conditions.
            LoadTeacher();
        }
        protected void dropTeaching_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadTeacher();
        }
        //添加
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty SelectedValue means nothing is chosen, and the click does nothing.
                if (lstStaySelect.SelectedValue != "")
                {
                    ListItem li = new ListItem();
                    li = new ListItem();
                    li.Value = lstStaySelect.SelectedValue.ToString();
                    li.Text = lstStaySelect.SelectedItem.ToString();
                    // The item joins lstAlreadySelect before LoadTeacher runs, so the rebuilt
                    // candidate list leaves this user out.
                    lstAlreadySelect.Items.Add(li);
                    ZendaVio.SRMP_BLL.BLL.Eo_SetStaff Eo_SetStaffBll = new ZendaVio.SRMP_BLL.BLL.Eo_SetStaff();
                    ZendaVio.SRMP_BLL.Model.Eo_SetStaff Eo_SetStaffModel = new ZendaVio.SRMP_BLL.Model.Eo_SetStaff();
                    ZendaVio.SRMP_BLL.DAL.Eo_SetStaff Eo_SetStaffDal = new ZendaVio.SRMP_BLL.DAL.Eo_SetStaff();
                    
                    // The record id comes from the DAL's CreateId, and Eo_Time keeps only the
                    // date, with the time part at midnight.
                    Eo_SetStaffModel.Eo_SetStaffId = Eo_SetStaffDal.CreateId();
                    Eo_SetStaffModel.Eo_UserId = lstStaySelect.SelectedValue.ToString();
                    // Session Eo_OpenDivisionId must be set or ToString throws; the catch then
                    // logs and redirects before the record is added.
                    Eo_SetStaffModel.Eo_OpenDivisionId = Session["Eo_OpenDivisionId"].ToString();
                    Eo_SetStaffModel.Eo_Time = DateTime.Now.Date;

                    Eo_SetStaffBll.Add(Eo_SetStaffModel);
                    LoadTeacher();
                    lstStaySelect.DataBind();


                }

            }
            catch (Exception ex)
            {
                string MapPath = Server.MapPath(@"..\UserError.txt");
                using StreamWriter SW = new StreamWriter(MapPath, true, System.Text.Encoding.Unicode);
                SW.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                SW.WriteLine("---------------------------------------------------------------------------------------------------");
                SW.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        //删除
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs only when an assigned user is selected.
                if (lstAlreadySelect.SelectedValue != "")
                {
                    ListItem li = new ListItem();
                    // A fresh ListItem with the same value and text equals the listed one, because
                    // ListItem equality compares both. Items.Remove below therefore removes the
                    // selected entry.
                    li = new ListItem();
                    li.Value = lstAlreadySelect.SelectedValue.ToString();
                    li.Text = lstAlreadySelect.SelectedItem.ToString();
                    ZendaVio.SRMP_BLL.BLL.Eo_SetStaff Eo_SetStaffBll = new ZendaVio.SRMP_BLL.BLL.Eo_SetStaff();
                    // The record is found by group and user id. If none exists, Rows[0] throws and
                    // the catch handles it.
                    DataSet dtSetStaffId = Eo_SetStaffBll.GetList("Eo_OpenDivisionId='"
                                                                    + Session["Eo_OpenDivisionId"].ToString()
                                                                    + "'and Eo_UserId='"
                                                                    + lstAlreadySelect.SelectedValue.ToString().Replace("'", "''") + "'");
                    // A record with a non-empty Eo_Rating is kept, and the user is sent to msgPop
                    // instead. With endResponse false the request is not ended by the redirect, so
                    // the return is what keeps the delete from running.
                    if (dtSetStaffId.Tables[0].Rows[0]["Eo_Rating"].ToString() != "")
                    {
                        Response.Redirect("..\\message\\msgPop.aspx", false);
                        return;
                    }
                    // The record is deleted before the item leaves the list. LoadTeacher then runs
                    // with the user gone from lstAlreadySelect, so the user reappears as a
                    // candidate if the filters match.
                    Eo_SetStaffBll.Delete(dtSetStaffId.Tables[0].Rows[0]["Eo_SetStaffId"].ToString());
                    lstAlreadySelect.Items.Remove(li);
                    LoadTeacher();
                    lstStaySelect.DataBind();
                }
            }
            catch (Exception ex)
            {
                string MapPath = Server.MapPath(@"..\UserError.txt");
                using StreamWriter SW = new StreamWriter(MapPath, true, System.Text.Encoding.Unicode);
                SW.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                SW.WriteLine("---------------------------------------------------------------------------------------------------");
                SW.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
    }
}
