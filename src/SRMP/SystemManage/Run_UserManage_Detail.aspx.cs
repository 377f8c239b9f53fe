/*
 * Detail dialog for one user, who is identified by the ID query value holding the login name. It
 * shows the user's login, name, active organizations and role names. Two list boxes split all
 * roles into those assigned (lstUserRole) and those not assigned (lstSelectionRole). Add and
 * Delete only move items between the boxes, and the boxes keep that working state across
 * postbacks. Sure is the only action that saves: it writes the assigned role ids as a
 * semicolon-terminated string into Eo_UserPopedom and, if a new password was typed, its MD5 hex
 * hash.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Telerik.Web.UI;
using System.Text.RegularExpressions; //引用正则表达式类


namespace SRMP.SystemManage
{
    public partial class Run_UserManage_Detail : System.Web.UI.Page
    {
        /// <summary>
        /// 用户操作类
        /// </summary>
        ZendaVio.SRMP_BLL.BLL.Os_User bllUser = new ZendaVio.SRMP_BLL.BLL.Os_User();
        /// <summary>
        /// 角色操作类
        /// </summary>
        ZendaVio.SRMP_BLL.BLL.Os_UserRole url = new ZendaVio.SRMP_BLL.BLL.Os_UserRole();
        protected void Page_Load(object sender, EventArgs e)
        {
            //每次请求（含回发）都判断登录与权限
            {
                // Without a session login, a script sends the parent window to the login page and
                // Response.End stops the request before the permission checks.
                if (this.Session["Eo_UserLog"] == null)
                {
                    this.Response.Write("<script>alert('请先登录！')</script>");
                    this.Response.Write("<script>window.parent.location='../login.aspx'</script>");
                    this.Response.End();
                }
                PublicClass Eo = new PublicClass();
                // The page key gates access, and each button key then sets that button's
                // visibility. This runs on every postback.
                bool falg = Eo.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_Run_UserManage_Detail");
                if (!falg)
                {
                    Response.Redirect("../PageError.aspx");
                    return;
                }
                btnSure.Visible = Eo.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_Run_UserManage_Detail_btnSure");
                btnCancel.Visible = Eo.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_Run_UserManage_Detail_btnCancel");
                btnDelete.Visible = Eo.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_Run_UserManage_Detail_btnDelete");
                btnAdd.Visible = Eo.PublicMuster(this.Session["Eo_UserPopedom"].ToString(), "SRMP_Run_UserManage_Detail_btnAdd");
            }
            try
            {
                // LoadSelectedUserRole must run before LoadStructure, because LoadStructure leaves
                // out roles that are already in lstUserRole. Without that order, assigned roles
                // would show up in both boxes.
                if (!this.Page.IsPostBack)
                {
                    LoadSelectedUserRole();
                    LoadStructure();
                    LoadUser();
                }

            }
            catch (Exception s)
            {
                // The handler appends message, exception, session login and time to UserError.txt,
                // then redirects to the error page with the message. The other handlers here do
                // the same.
                string error = Server.MapPath("..\\UserError.txt");
                using StreamWriter wr = new StreamWriter(error, true, System.Text.Encoding.Unicode);
                wr.WriteLine(s.Message.ToString() + s.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                wr.WriteLine("---------------------------------------------------------------------------------------------------");
                wr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + s.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubles single quotes for use inside a quoted SQL literal, for example O'Neil
            // becomes O''Neil, and turns null into an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// 修改用户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSure_Click(object sender, EventArgs e)
        {
            try
            {

                string userIdk = "";
                int r = 0;
                // The role ids are joined in list order, each followed by ";". For example, items
                // 3 and 7 give "3;7;", and an empty list gives "". The loaders split this string
                // on ";" and skip the last, empty piece.
                while (r < lstUserRole.Items.Count)  //修改用户时，选择角色，执行多角色操作用户。
                {
                    userIdk = userIdk + lstUserRole.Items[r].Value + ";";
                    r++;

                }
                ZendaVio.SRMP_BLL.BLL.Os_User bllUser = new ZendaVio.SRMP_BLL.BLL.Os_User();
                ZendaVio.SRMP_BLL.Model.Os_User U = new ZendaVio.SRMP_BLL.Model.Os_User();
                // The user's current row is loaded so that the fields this dialog does not edit
                // are written back unchanged. If no row matches the ID, Rows[0] throws and the
                // catch handles it.
                DataSet ds = bllUser.GetList("Eo_UserLog='" + SqlText(Convert.ToString(Request["ID"])) + "'");
                U.Eo_UserId = ds.Tables[0].Rows[0]["Eo_UserId"].ToString();
                U.Eo_UserLog = Convert.ToString(Request["ID"]);
                U.Eo_UserName = ds.Tables[0].Rows[0]["Eo_UserName"].ToString();
                // An empty password box keeps the stored hash. Otherwise the trimmed text is
                // hashed with md5.
                if (txtPassWord.Text != "")
                {
                    U.Eo_UserPwd = md5(txtPassWord.Text.Trim());
                }
                else
                {
                    U.Eo_UserPwd = ds.Tables[0].Rows[0]["Eo_UserPwd"].ToString();
                }
                // The role string replaces the stored one completely, so roles moved out of
                // lstUserRole are dropped on save.
                U.Eo_UserPopedom = userIdk;
                U.Eo_UserState = ds.Tables[0].Rows[0]["Eo_UserState"].ToString();
                U.Eo_UserWeave = ds.Tables[0].Rows[0]["Eo_UserWeave"].ToString();
                U.Eo_UserRemarks = ds.Tables[0].Rows[0]["Eo_UserRemarks"].ToString();
                bllUser.Update(U);
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
            }
            catch (Exception s)
            {
                string error = Server.MapPath("..\\UserError.txt");
                using StreamWriter wr = new StreamWriter(error, true, System.Text.Encoding.Unicode);
                wr.WriteLine(s.Message.ToString() + s.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                wr.WriteLine("---------------------------------------------------------------------------------------------------");
                wr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + s.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 修改时用户密码加密
        /// </summary>
        /// <param name="passWord"></param>
        /// <returns></returns>
        private string md5(string passWord)
        {
            // Gets the text's bytes in Encoding.Default, hashes them to 16 MD5 bytes and renders
            // them as uppercase hex. BitConverter puts dashes between the bytes ("AB-CD-…"), and
            // removing them leaves 32 characters.
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            Byte[] bytes = System.Text.Encoding.Default.GetBytes(passWord);
            Byte[] hash = md5.ComputeHash(bytes);
            return BitConverter.ToString(hash).Replace("-", "");
        }
        /// <summary>
        /// 在修改模块操作角色加添加方法，（添加角色）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            if (lstSelectionRole.SelectedItem != null)
            {
                // The target box is cleared of selection before the item, which is still selected,
                // is added, so the moved role is the only selected entry there. The item is then
                // removed from the source box, so a role sits in only one box.
                lstUserRole.ClearSelection();
                lstUserRole.Items.Add(lstSelectionRole.SelectedItem);
                lstSelectionRole.Items.Remove(lstSelectionRole.SelectedItem);
            }
            else
            {
                Response.Write("<script language='JavaScript'>alert('请选择要添加的数据！')</script>");
            }
        }
        /// <summary>
        /// 获角取色
        /// </summary>
        private void LoadSelectedUserRole()
        {
            try
            {
                string UserLog = Convert.ToString(Request["ID"]);

                ZendaVio.SRMP_BLL.BLL.Os_User bllUser = new ZendaVio.SRMP_BLL.BLL.Os_User();
                DataSet dsUser = bllUser.GetList("Eo_UserLog='" + SqlText(UserLog) + "'");
                // A user with an empty Eo_UserPopedom gets no assigned roles.
                if (dsUser.Tables[0].Rows[0]["Eo_UserPopedom"].ToString() != "")
                {
                    ZendaVio.SRMP_BLL.BLL.Os_UserRole bllUserRole = new ZendaVio.SRMP_BLL.BLL.Os_UserRole();
                    // Splitting "3;7;" gives "3", "7" and an empty last piece, which the loop
                    // bound of Length - 1 skips.
                    string[] strType = Regex.Split(dsUser.Tables[0].Rows[0]["Eo_UserPopedom"].ToString(), ";");

                    for (int i = 0; i < strType.Length - 1; i++)
                    {
                        // Each id is looked up separately, and the first matching role row
                        // supplies the item's name and value.
                        DataSet dsUserRole = bllUserRole.GetList("PdmId='" + strType[i] + "'");
                        System.Web.UI.WebControls.ListItem itm = new ListItem();
                        itm.Text = dsUserRole.Tables[0].Rows[0]["PdmName"].ToString();
                        itm.Value = dsUserRole.Tables[0].Rows[0]["PdmId"].ToString();

                        lstUserRole.Items.Add(itm);

                    }
                }
            }
            catch (Exception s)
            {
                string error = Server.MapPath("..\\UserError.txt");
                using StreamWriter wr = new StreamWriter(error, true, System.Text.Encoding.Unicode);
                wr.WriteLine(s.Message.ToString() + s.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                wr.WriteLine("---------------------------------------------------------------------------------------------------");
                wr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + s.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 绑定角色列表
        /// </summary>
        protected void LoadStructure()
        {
            try
            {
                // Fills lstSelectionRole with every role whose PdmId does not match any item
                // already in lstUserRole. The list is cleared first, so it holds only those roles.
                lstSelectionRole.Items.Clear();
                DataSet ds = url.GetList("");
                System.Web.UI.WebControls.ListItem lst = new ListItem();//绑定角色列表
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    bool flag = true;
                    // Any match with an assigned role sets flag to false, so that role is not
                    // offered again.
                    for (int j = 0; j < lstUserRole.Items.Count; j++)//判断角色是否已经分配建立
                    {
                        if (ds.Tables[0].Rows[i]["PdmId"].ToString() != lstUserRole.Items[j].Value)
                        {
                            flag = flag;
                        }
                        else
                        {
                            flag = false;

                        }

                    }
                    if (flag == true)
                    {
                        lst = new ListItem();
                        lst.Value = ds.Tables[0].Rows[i]["PdmId"].ToString();
                        lst.Text = ds.Tables[0].Rows[i]["PdmName"].ToString();
                        lstSelectionRole.Items.Add(lst);
                        lstSelectionRole.DataBind();

                    }

                }
            }
            catch (Exception s)
            {
                string error = Server.MapPath("..\\UserError.txt");
                using StreamWriter wr = new StreamWriter(error, true, System.Text.Encoding.Unicode);
                wr.WriteLine(s.Message.ToString() + s.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                wr.WriteLine("---------------------------------------------------------------------------------------------------");
                wr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + s.Message.ToString() + ",请与管理员联系！");
            }
        }
        /// <summary>
        /// 在用户操作角色加删除方法，（删除角色）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // This is the reverse of Add: the selected assigned role goes back to the
                // available box. The change is saved only when Sure is clicked.
                if (lstUserRole.SelectedItem != null)
                {
                    lstSelectionRole.ClearSelection();
                    lstSelectionRole.Items.Add(lstUserRole.SelectedItem);
                    lstUserRole.Items.Remove(lstUserRole.SelectedItem);
                }
                else
                {
                    Response.Write("<script language='JavaScript'>alert('请选择要删除的数据！')</script>");
                }
            }
            catch (Exception s)
            {
                string error = Server.MapPath("..\\UserError.txt");
                using StreamWriter wr = new StreamWriter(error, true, System.Text.Encoding.Unicode);
                wr.WriteLine(s.Message.ToString() + s.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                wr.WriteLine("---------------------------------------------------------------------------------------------------");
                wr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + s.Message.ToString() + ",请与管理员联系！");
            }

        }
        /// <summary>
        /// 在修改界面添加取消按钮，（行为：自动关闭弹出框）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Calls the client-side CancelEdit function once the response loads, without saving
            // anything.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }

        /// <summary>
        /// 加载组织架构
        /// </summary>
        protected void LoadUser()
        {
            try
            {
                string UserLog = Convert.ToString(Request["ID"]);


                // Fills the read-only labels from the user row found by the escaped login name.
                DataSet dsUser = bllUser.GetList("Eo_UserLog='" + SqlText(UserLog) + "'");
                lblUserNo.Text = dsUser.Tables[0].Rows[0]["Eo_UserLog"].ToString();
                lblName.Text = dsUser.Tables[0].Rows[0]["Eo_UserName"].ToString();
                // Only organization links where both the link and the organization have History
                // '否' are listed. A user in several organizations gets all of their names.
                DataSet dsStructureTeacher = bllUser.GetStructureTeacherResult("TeachersNo='" + SqlText(UserLog) + "'and T2.History='否' and T1.History='否'");
                string StructureName = "";
                //如果兼职，就添加所在的多个组织
                for (int i = 0; i < dsStructureTeacher.Tables[0].Rows.Count; i++)
                {
                    // The names are joined with a trailing ";", for example "A;B;".
                    StructureName = StructureName + dsStructureTeacher.Tables[0].Rows[i]["StructureName"].ToString() + ";";
                }
                string RoleName = "";
                if (dsUser.Tables[0].Rows[0]["Eo_UserPopedom"].ToString() != "")
                {
                    ZendaVio.SRMP_BLL.BLL.Os_UserRole bllUserRole = new ZendaVio.SRMP_BLL.BLL.Os_UserRole();
                    string[] strType = Regex.Split(dsUser.Tables[0].Rows[0]["Eo_UserPopedom"].ToString(), ";");

                    // Role names are built from the same semicolon-terminated id string as in
                    // LoadSelectedUserRole, one lookup per id, and each name is followed by ";".
                    for (int i = 0; i < strType.Length - 1; i++)
                    {
                        DataSet dsUserRole = bllUserRole.GetList("PdmId='" + strType[i] + "'");
                        RoleName = RoleName + dsUserRole.Tables[0].Rows[0]["PdmName"].ToString() + ";";
                    }
                }
                // The labels are set only after both strings are built, so an exception during a
                // lookup leaves both labels unset and goes to the catch.
                lblRoleName.Text = RoleName;
                lblStructureName.Text = StructureName;
            }
            catch (Exception s)
            {
                string error = Server.MapPath("..\\UserError.txt");
                using StreamWriter wr = new StreamWriter(error, true, System.Text.Encoding.Unicode);
                wr.WriteLine(s.Message.ToString() + s.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                wr.WriteLine("---------------------------------------------------------------------------------------------------");
                wr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + s.Message.ToString() + ",请与管理员联系！");
            }

        }
    }
}
