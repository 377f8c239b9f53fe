/*
 * Moves a teacher's structure assignment, named by the ID request value, to another department, or
 * ends it. Page_Load checks login and permissions and sets five buttons' visibility on every
 * request. On the first load it fills the labels from the assignment and offers current
 * (History='否') structures that share the assignment's OrganizationalStructureNo. It then calls
 * lstjob to list that organization's jobs. btnAdd_Click and btnDelete_Click move a job between
 * lstAlljob and lstSelectedJob. btnSure_Click marks the old assignment as history with the chosen
 * date and adds a new one with the chosen department and jobs; btnLeaveDepartment_Click only marks
 * the old one. The lists keep their state across postbacks, so the flow is load, pick, then
 * confirm.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using ZendaVio.SRMP_BLL.BLL;
using System.Text;

namespace SRMP.Structure
{
    public partial class StructureManage4 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                if (Session["Eo_UserLog"] == null)
                {
                    Response.Write("<script>alert('请先登录！')</script>");
                    Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    // Ending the response stops everything below, including the session role
                    // lookup that would fail without a login.
                    Response.End();
                }

                //调用权限判定类开始
                PublicClass pc = new PublicClass();
                // A role lacking the page key "SRMP_Str_Manage_4" is redirected to the error page
                // before any button or data work.
                if (!pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_4"))
                {
                    Response.Redirect("../PageError.aspx");
                    return;
                }
                // Each button has its own permission key, built from the page key plus the
                // control's name, and the key is checked again on every postback.
                btnLeaveDepartment.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_4_btnLeaveDepartment"); 
                btnSure.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_4_btnSure"); 
                brnCancel.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_4_brnCancel"); 
                btnAdd.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_4_btnAdd"); 
                btnDelete.Visible = pc.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Str_Manage_4_btnDelete"); 
                
            }
            try
            {
                // The loading below runs only on the first request. lstjob appends to lstAlljob
                // without clearing it, so running it on a postback would list every job again and
                // undo the user's picks.
                if (!IsPostBack)
                {
                    Os_Structure osbll =new Os_Structure();
                    // Rows[0] is needed here, so an ID with no matching row throws, and the catch
                    // at the end logs it and redirects.
                    DataSet ds = osbll.GetReuslt("StructureTeacherId='" + SqlValue(Request["ID"]) + "'");
                    lblTeacherNo.Text = ds.Tables [0].Rows [0]["TeacherNo"].ToString ();
                    lblTeacherName.Text =ds.Tables [0].Rows [0]["TeacherName"].ToString ();
                    lblDepartment.Text = ds.Tables [0].Rows [0]["StructureName"].ToString ();
                    lblJob.Text =ds.Tables [0].Rows [0]["Position"].ToString ();
                    // The title is the department name followed by "—流动详情".
                    this.Page.Title = lblDepartment.Text + "—流动详情";
                    Os_Structure structurebll = new Os_Structure();
                    // Offers only structures that are not history and that share the teacher's
                    // OrganizationalStructureNo. For example, an assignment under organization
                    // "A1" lists every current structure under "A1".
                    DataSet dsStructure = osbll.GetList("OrganizationalStructureNo='" + SqlValue(ds.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString()) + "'  and History='否'");
                   
                    // A blank first item with value "" stands for no choice, and btnSure_Click
                    // rejects that value.
                    dropAddDepartment.Items.Clear();
                    ListItem ListItem = new ListItem();
                    ListItem.Text = "";
                    ListItem.Value = "";
                    dropAddDepartment.Items.Add(ListItem);
                    // Each item shows StructureName, but its value is StructureNo, and that value
                    // is what btnSure_Click stores in the new assignment.
                    for (int i = 0; i < dsStructure.Tables[0].Rows.Count; i++)
                    {
                        ListItem = new ListItem();
                        ListItem.Text = dsStructure.Tables[0].Rows[i]["StructureName"].ToString();
                        ListItem.Value = dsStructure.Tables[0].Rows[i]["StructureNo"].ToString();
                        dropAddDepartment.Items.Add(ListItem);
                    }

                    //绑定听到传过来的教师所在部门的该部门的所有职位
                    lstjob();
                }
            }
            catch (Exception ex)
            {
                string strPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(strPath, true, System.Text.Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Doubles single quotes and maps null to "", so a value like "a'b" becomes "a''b" inside
        /// the quoted filters.
        /// </summary>
        private static string SqlValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        //绑定听到传过来的教师所在部门的该部门的所有职位
        private void lstjob()
        {
            try
            {
                Os_StructureTeacher structureteacherbll = new Os_StructureTeacher();
                Os_Structure structurebll = new Os_Structure();
                Os_DepartmentJob jobbll = new Os_DepartmentJob();
                // A chain of three lookups: the assignment gives its StructureNo, that structure
                // gives its OrganizationalStructureNo, and jobs are those whose JobDepartment
                // equals it. Each step takes Rows[0], so a missing row at any step throws into
                // this method's own catch.
                DataSet dsStructureTeacher = structureteacherbll.GetList("StructureTeacherId='" + SqlValue(Request["ID"]) + "'");
                DataSet dsStructure = structurebll.GetList("StructureNo='" + SqlValue(dsStructureTeacher.Tables[0].Rows[0]["StructureNo"].ToString().Trim())+ "'");
                DataSet dsJob = jobbll.GetList("JobDepartment='" + SqlValue(dsStructure.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString().Trim()) + "'");
                for (int ijob = 0; ijob < dsJob.Tables[0].Rows.Count; ijob++)
                {
                    ListItem ItemjobSelect = new ListItem();
                    // Text and value are both the job name, so the Position saved later is built
                    // from job names.
                    ItemjobSelect.Text = dsJob.Tables[0].Rows[ijob]["JobName"].ToString();
                    ItemjobSelect.Value = dsJob.Tables[0].Rows[ijob]["JobName"].ToString();
                    lstAlljob.Items.Add(ItemjobSelect);
                }
            }
            catch (Exception ex)
            {
                // lstjob logs and redirects on its own, so its errors never reach Page_Load's
                // catch.
                string strPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(strPath, true, System.Text.Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
         }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }

        //确定，开始流动
        protected void btnSure_Click(object sender, EventArgs e)
        {
            try
            {
                // The blank first item means no department was picked.
                if (dropAddDepartment.SelectedValue == "")
                {
                    Response.Write("<script>alert('加入的部门必须要选择！');</script>");
                    return;
                }
                // SelectedDate is null until the user picks a flow date.
                if (dtpFlowTime.SelectedDate == null)
                {
                    Response.Write("<script>alert('流动时间必须填写！');</script>");
                    return;
                }
                //原有的部门更新
                Os_StructureTeacher structureBLL = new Os_StructureTeacher();
                // The current row is re-read so that its unchanged fields are written back exactly
                // as stored.
                DataSet structureDS = structureBLL.GetList("StructureTeacherId='" + SqlValue(Request["ID"]) + "'");
                ZendaVio.SRMP_BLL.Model.Os_StructureTeacher structureModel = new ZendaVio.SRMP_BLL.Model.Os_StructureTeacher();
                structureModel.StructureTeacherId = Request["ID"];
                structureModel.TeachersNo = structureDS.Tables[0].Rows[0]["TeachersNo"].ToString();
                structureModel.StructureNo = structureDS.Tables[0].Rows[0]["StructureNo"].ToString();
                structureModel.Position = structureDS.Tables[0].Rows[0]["Position"].ToString();
                // The stored AddTime is read as text and parsed again under the server's current
                // culture.
                structureModel.AddTime = DateTime.Parse(structureDS.Tables[0].Rows[0]["AddTime"].ToString());
                // Formatting to yyyy-MM-dd and parsing back drops any time of day, so LeaveTime
                // lands at midnight of the picked date.
                structureModel.LeaveTime = DateTime.Parse(dtpFlowTime.SelectedDate.Value.ToString("yyyy-MM-dd"));
                // "是" marks the old assignment as history; the drop-down query at load time only
                // offers rows marked "否".
                structureModel.History = "是";
                structureModel.Remarks = structureDS.Tables[0].Rows[0]["Remarks"].ToString();

                // The update and the later Add are separate calls. If Add throws, the old row is
                // already marked as history and no new row exists.
                structureBLL.Update(structureModel);
                #region  加入新的部门
             
                    // The same model object is reused, and a new id makes Add insert a second row
                    // instead of touching the old one.
                    structureModel.StructureTeacherId = structureBLL.CreateId();
                    structureModel.TeachersNo = structureDS.Tables[0].Rows[0]["TeachersNo"].ToString();

                    structureModel.StructureNo = dropAddDepartment.SelectedValue;
                    string strPosition = "";
                    // Selected jobs are joined with a trailing ";". For example, jobs A and B give
                    // "A;B;", and no selected job gives "".
                    for (int i = 0; i < lstSelectedJob.Items.Count; i++)
                    {
                        strPosition = strPosition + lstSelectedJob.Items[i].Value + ";";
                    }
                    structureModel.Position = strPosition;
                    // The new assignment starts on the same date the old one ends.
                    structureModel.AddTime = DateTime.Parse(dtpFlowTime.SelectedDate.Value.ToString("yyyy-MM-dd"));
                    structureModel.History = "否";
                    // A current assignment has no leave date.
                    structureModel.LeaveTime =null;
                    // With the remarks box empty, Remarks keeps the old row's value copied into
                    // the reused model above.
                    if (txtRemarks.Text != "")
                    {
                        structureModel.Remarks = txtRemarks.Text.Trim();
                    }
                    structureBLL.Add(structureModel);

                #endregion
                    // The client closes the dialog and rebinds only after both writes succeed.
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
            }
            catch (Exception ex)
            {
                string strPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(strPath, true, System.Text.Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        //将左侧的选项中的项移动到右侧
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                if (lstAlljob.SelectedItem == null)
                {
                    Response.Write("<script>alert('请选择需要添加的职位！');</script>");
                    return;
                }
                // The selected item is added to the right list and then removed from the left,
                // which moves that one item. The lists carry the move across postbacks in view
                // state.
                lstSelectedJob.Items.Add(lstAlljob.SelectedItem);
                lstAlljob.Items.Remove(lstAlljob.SelectedItem);
            }
            catch (Exception ex)
            {
                string strPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(strPath, true, System.Text.Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        //从右侧选项移动到左侧选项
        protected void btnDelete_Click(object sender, EventArgs e) 
        {
            try
            {
                if (lstSelectedJob.SelectedItem == null)
                {
                    Response.Write("<script>alert('请选择需要移除的职位！');</script>");
                    return;
                }
                // The reverse move: the selected item goes back to the full job list.
                lstAlljob.Items.Add(lstSelectedJob.SelectedItem);
                lstSelectedJob.Items.Remove(lstSelectedJob.SelectedItem);
            }
            catch (Exception ex)
            {
                string strPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(strPath, true, System.Text.Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        //移除当前的所在部门
        protected void btnLeaveDepartment_Click(object sender, EventArgs e)
        {
            try
            {
                // Leaving needs only a date; no new department or job is required.
                if (dtpFlowTime.SelectedDate == null)
                {
                    Response.Write("<script>alert('流动时间必须填写！');</script>");
                    return;
                }
                Os_StructureTeacher structureBLL = new Os_StructureTeacher();
                // The same steps as the first half of btnSure_Click: re-read the row, set
                // LeaveTime from the picked date and set History to "是". No new row is added.
                DataSet structureDS = structureBLL.GetList("StructureTeacherId='" + SqlValue(Request["ID"]) + "'");
                ZendaVio.SRMP_BLL.Model.Os_StructureTeacher structureModel = new ZendaVio.SRMP_BLL.Model.Os_StructureTeacher();
                structureModel.StructureTeacherId = Request["ID"];
                structureModel.TeachersNo = structureDS.Tables[0].Rows[0]["TeachersNo"].ToString();
                structureModel.StructureNo = structureDS.Tables[0].Rows[0]["StructureNo"].ToString();
                structureModel.Position = structureDS.Tables[0].Rows[0]["Position"].ToString();
                structureModel.AddTime = DateTime.Parse(structureDS.Tables[0].Rows[0]["AddTime"].ToString());
                structureModel.LeaveTime = DateTime.Parse(dtpFlowTime.SelectedDate.Value.ToString("yyyy-MM-dd"));
                structureModel.History = "是";
                structureModel.Remarks = structureDS.Tables[0].Rows[0]["Remarks"].ToString();

                structureBLL.Update(structureModel);
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
            }
            catch (Exception ex)
            {
                string strPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(strPath, true, System.Text.Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                sr.WriteLine("---------------------------------------------------------------------------------------------------");
                sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Handler for the brnCancel control, whose visibility Page_Load sets from the
        /// "SRMP_Str_Manage_4_brnCancel" key; it only asks the client to run CancelEdit.
        /// </summary>
        protected void brnCancel_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }
}
}
