/*
 * Edits one role's name and the set of function numbers granted to it, with the role id taken from
 * the ID request value. The first request loads the role record and fills two list boxes from the
 * XMLGn.xml function catalog. lstAlreadySelect gets the functions stored for the role, and
 * lstStaySelect gets every catalog entry not already in it. The add and delete buttons copy
 * selected items into the other list, then rebuild the list they came from as the catalog minus
 * the list that just received items. Saving updates the role name, deletes every stored function
 * link for the role and adds one link per item left in lstAlreadySelect.
 */
using System;
using System.Data;

using System.IO;

using System.Web.UI.WebControls;
using System.Text;

namespace SRMP.SystemManage
{
    public class Run_PopedomManage_Detail : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Label Label1;
        protected TextBox txtRealName;
        protected ListBox lstAlreadySelect;
        protected Button btnAdd;
        protected Button btnDelete;
        protected ListBox lstStaySelect;
        protected Button btnSure;
        protected Button btnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {

            //每次请求（含回发）都判断登录与权限
            {


                // Login and page permission are checked on every request, postbacks included,
                // before any data work; each of the four buttons then gets its visibility from its
                // own permission key.
                if (Session["Eo_UserLog"] == null)
                {
                    Response.Write("<script>alert('请先登录！')</script>");
                    Response.Write("<script>window.parent.location='../login.aspx'</script>");

                    // Response.End stops the page here, so the try block below never runs without
                    // a login.
                    Response.End();

                }
                else
                {

                    PublicClass pclass = new PublicClass();
                   //判定调入的菜单项功能是否有权限 
                   if (!pclass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PopedomManage_Detail"))
                    {
                        Response.Redirect("../PageError.aspx");

                    }
                    else//具有权限时
                    {
                        #region 功能权限


                        btnSure.Visible = pclass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PopedomManage_Detail_btnSure");
                        btnCancel.Visible = pclass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PopedomManage_Detail_btnCancel");
                        btnAdd.Visible = pclass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PopedomManage_Detail_btnAdd");
                        btnDelete.Visible = pclass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PopedomManage_Detail_btnDelete");

                        #endregion


                    }

                }

            }

            try
            {

                if (!IsPostBack)
                {
                    ZendaVio.SRMP_BLL.BLL.Os_UserRole bllOs_UserRole = new ZendaVio.SRMP_BLL.BLL.Os_UserRole();
                    //将传入的RoleId保存为字符串
                    string essId = Convert.ToString(Request["ID"]);
                    //在赋角色名前，先查询该角色是否已经存在（防止浏览器的“后退”功能造成的影响）
                    DataSet dsUserRole = bllOs_UserRole.GetList("PdmId='" + QuoteSql(essId) + "'");
                    // With no matching role, an alert is written, the client CancelEdit call is
                    // registered and both list boxes stay empty.
                    if (dsUserRole.Tables[0].Rows.Count == 0)
                    {
                        Response.Write("<script>alert('请先选择相关数据！')</script>");
                        ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
                        return;
                    }

                    // The label shows the stored PdmId and the text box the stored PdmName; only
                    // the name can be edited and saved.
                    Label1.Text = dsUserRole.Tables[0].Rows[0]["PdmId"].ToString();
                    txtRealName.Text = dsUserRole.Tables[0].Rows[0]["PdmName"].ToString();

                    // LoadSelectedFun has to run before LoadGn, because LoadGn leaves out every
                    // function number already in lstAlreadySelect; swapping them would put the
                    // whole catalog in lstStaySelect.
                    LoadSelectedFun();//绘制已选择的功能，并进行相应判定
                    LoadGn();//绘制功能列表，并进行相应判定

                }
            }
            catch (Exception ex)
            {
                // Same handling as every catch in this class: one Unicode line with the message,
                // the exception, the login and the time is appended to UserError.txt, then a
                // separator line, then a redirect to the error page.
                string sFile = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter oSw = new System.IO.StreamWriter(sFile, true, System.Text.Encoding.Unicode);
                oSw.WriteLine(ex.Message.ToString() + "---" + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                oSw.WriteLine("---------------------------------------------------------------------------------------------------");
                oSw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        //确定修改某个角色
        protected void btnSure_Click(object sender, EventArgs e)
        {
            try
            {

                // Only an exactly empty name is rejected; a name made of spaces passes this check
                // and is saved trimmed to empty.
                if (txtRealName.Text == "")
                {
                    Response.Write("<script>window.alert('姓名必须填写,修改失败!');</script>");
                    return;
                }

                ZendaVio.SRMP_BLL.BLL.Os_UserRole bllOs_UserRole = new ZendaVio.SRMP_BLL.BLL.Os_UserRole();
                DataSet dsUserQuery = bllOs_UserRole.GetList("PdmId='" + QuoteSql(Convert.ToString(Request["ID"])) + "'");


                //中间变量赋值
                ZendaVio.SRMP_BLL.Model.Os_UserRole modelOs_UserRole = new ZendaVio.SRMP_BLL.Model.Os_UserRole();
                ZendaVio.SRMP_BLL.BLL.Os_FunctionCollate bllOs_FunctionCollate = new ZendaVio.SRMP_BLL.BLL.Os_FunctionCollate();
                ZendaVio.SRMP_BLL.Model.Os_FunctionCollate modelOs_FunctionCollate = new ZendaVio.SRMP_BLL.Model.Os_FunctionCollate();
                //当前角色对应的已选功能集合
                DataSet dsUserFun = bllOs_FunctionCollate.GetList("RoleId='"
                                    + QuoteSql(Convert.ToString(Request["ID"])) + "'");

                // The role row is read again so its stored Remarks can be copied into the model;
                // if no row matches the ID, Rows[0] throws and the catch logs it before anything
                // is written.
                DataSet dsUserinfo = bllOs_UserRole.GetList("PdmId='" + QuoteSql(Convert.ToString(Request["ID"])) + "'");

                //2.给中间变量赋值//表中与这三项相同的数据自动修改

                modelOs_UserRole.PdmId = Convert.ToString(Request["ID"]);
                modelOs_UserRole.PdmName = txtRealName.Text.Trim();
                modelOs_UserRole.Remarks = dsUserinfo.Tables[0].Rows[0]["Remarks"].ToString();

                // In the model passed to Update, only PdmName comes from the form; PdmId is the
                // request ID and Remarks is the stored value.
                bllOs_UserRole.Update(modelOs_UserRole);

                //--首先删掉与这个ID对应的那些信息
                for (int i = 0; i < dsUserFun.Tables[0].Rows.Count; i++)
                {
                    // Every stored link for the role is deleted by its ConstrastID before the list
                    // is added again, so the saved set ends up equal to lstAlreadySelect rather
                    // than merged with the old one.
                    bllOs_FunctionCollate.Delete(dsUserFun.Tables[0].Rows[i]["ConstrastID"].ToString());
                }
                //--重新循环增加表中功能编号,
                for (int i = 0; i < lstAlreadySelect.Items.Count; i++)
                {
                    // One model object is reused for every insert; each pass gives it a fresh id
                    // from CreateId and the item's Value as the function number, so three items in
                    // lstAlreadySelect give three new rows with the same RoleId.
                    modelOs_FunctionCollate.ConstrastId = bllOs_FunctionCollate.CreateId();
                    modelOs_FunctionCollate.RoleId = Convert.ToString(Request["ID"]);
                    modelOs_FunctionCollate.FunctionNum = lstAlreadySelect.Items[i].Value;

                    bllOs_FunctionCollate.Add(modelOs_FunctionCollate);


                }

                // CloseAndRebind is registered only after the update, all deletes and all inserts
                // have returned without throwing.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
            }
            catch (Exception ex)
            {
                string sFile = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter oSw = new System.IO.StreamWriter(sFile, true, System.Text.Encoding.Unicode);
                oSw.WriteLine(ex.Message.ToString() + "---" + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                oSw.WriteLine("---------------------------------------------------------------------------------------------------");
                oSw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        //取消修改，关闭窗口
        protected void btnCancel_Click(object sender, EventArgs e)
        {

            // Nothing is written to the database, so list changes made with the move buttons are
            // dropped.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);

        }

        //绘制已分配给此角色的功能，已经进行过判定，在SQL数据库中的表识符为FunctionNum
        protected void LoadSelectedFun()
        {
            try
            {
                // The list is cleared first so a repeated call doesn't add the same items again.
                lstAlreadySelect.Items.Clear();

                ZendaVio.SRMP_BLL.BLL.Os_FunctionCollate osFunctionCollateBLL = new ZendaVio.SRMP_BLL.BLL.Os_FunctionCollate();

                DataSet ds = osFunctionCollateBLL.GetList("RoleId='"
                                    + QuoteSql(Convert.ToString(Request["ID"])) + "'");//指示出是那条信息
                DataSet dsXml = new DataSet();
                // The whole catalog is read from XMLGn.xml on every call; its first table supplies
                // 功能编号 as the function number and 待选功能块 as the display name.
                dsXml.ReadXml(Server.MapPath("../XMLGn.xml"));//全部功能

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ListItem item = new ListItem();
                    item.Value = ds.Tables[0].Rows[i]["FunctionNum"].ToString();
                    // Each stored FunctionNum is looked up in the catalog, and number 12 with name
                    // X gives the text (12)X; a stored number missing from the catalog leaves dr
                    // empty, so dr[0] throws and the catch redirects.
                    DataRow[] dr = dsXml.Tables[0].Select("功能编号='" + ds.Tables[0].Rows[i]["FunctionNum"].ToString() + "'");
                    item.Text = '(' + dr[0]["功能编号"].ToString() + ')' + dr[0]["待选功能块"].ToString();
                    lstAlreadySelect.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                string sFile = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter oSw = new System.IO.StreamWriter(sFile, true, System.Text.Encoding.Unicode);
                oSw.WriteLine(ex.Message.ToString() + "---" + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                oSw.WriteLine("---------------------------------------------------------------------------------------------------");
                oSw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        //右向左
        protected void btnDelete_Click(object sender, EventArgs e)
        {

            try
            {

                // SelectedItem is null when nothing is selected, and then only an alert is
                // written.
                if (lstStaySelect.SelectedItem != null)//判定是否有选中项
                {
                    int i = lstStaySelect.Items.Count;
                    for (int j = 0; j < i; j++)
                    {
                        if (lstStaySelect.Items[j].Selected == true)
                        {
                            lstAlreadySelect.Items.Add(lstStaySelect.Items[j]);
                        }

                    }
                    // The selected items are copied into lstAlreadySelect but not removed here;
                    // LoadGn then rebuilds lstStaySelect without them, which takes them out of
                    // that list.
                    LoadGn();

                }
                else
                {
                    Response.Write("<script language='JavaScript'>alert('请选择要添加的数据！')</script>");
                }

            }
            catch (Exception ex)
            {
                string sFile = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter oSw = new System.IO.StreamWriter(sFile, true, System.Text.Encoding.Unicode);
                oSw.WriteLine(ex.Message.ToString() + "---" + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                oSw.WriteLine("---------------------------------------------------------------------------------------------------");
                oSw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }

        }

        //左向右
        protected void btnAdd_Click(object sender, EventArgs e)
        {

            try
            {

                // With nothing selected in lstAlreadySelect, the click does nothing and shows no
                // alert.
                if (lstAlreadySelect.SelectedItem != null)
                {
                    int i = lstAlreadySelect.Items.Count;
                    for (int j = 0; j < i; j++)
                    {
                        if (lstAlreadySelect.Items[j].Selected == true)
                        {
                            lstStaySelect.Items.Add(lstAlreadySelect.Items[j]);
                        }
                    }
                    // The selected items were copied into lstStaySelect; LoadFunction rebuilds
                    // lstAlreadySelect as the catalog minus lstStaySelect, which removes them from
                    // it.
                    LoadFunction();//绘制界面
                }
            }
            catch (Exception ex)
            {
                string sFile = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter oSw = new System.IO.StreamWriter(sFile, true, System.Text.Encoding.Unicode);
                oSw.WriteLine(ex.Message.ToString() + "---" + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                oSw.WriteLine("---------------------------------------------------------------------------------------------------");
                oSw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        //左
        protected void LoadFunction()
        {
            try
            {
                // lstAlreadySelect is rebuilt only from catalog rows, in catalog order, so its
                // previous order is lost.
                lstAlreadySelect.Items.Clear();
                DataSet ds = new DataSet();//全部功能

                ds.ReadXml(Server.MapPath("../XMLGn.xml"));

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // m stays true unless some lstStaySelect value equals this catalog number; the
                    // inner loop keeps checking the remaining items even after a match.
                    bool m = true;
                    for (int j = 0; j < lstStaySelect.Items.Count; j++)
                    {
                        if (ds.Tables[0].Rows[i]["功能编号"].ToString() != lstStaySelect.Items[j].Value)
                        {
                            m = m && true;

                        }
                        else
                        {
                            m = false;
                        }
                    }
                    if (m == true)
                    {
                        ListItem item = new ListItem();
                        item = new ListItem();
                        item.Value = ds.Tables[0].Rows[i]["功能编号"].ToString();
                        item.Text = '(' + ds.Tables[0].Rows[i]["功能编号"].ToString() + ')' + ds.Tables[0].Rows[i]["待选功能块"].ToString();
                        lstAlreadySelect.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                string sFile = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter oSw = new System.IO.StreamWriter(sFile, true, System.Text.Encoding.Unicode);
                oSw.WriteLine(ex.Message.ToString() + "---" + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                oSw.WriteLine("---------------------------------------------------------------------------------------------------");
                oSw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        //右
        protected void LoadGn()
        {
            try
            {
                // lstStaySelect becomes every catalog entry whose number is absent from
                // lstAlreadySelect; with a catalog of 1, 2 and 3 and lstAlreadySelect holding 2,
                // it gets (1) and (3).
                lstStaySelect.Items.Clear();
                DataSet ds = new DataSet();//全部功能

                ds.ReadXml(Server.MapPath("../XMLGn.xml"));

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Each catalog row is compared with every item of lstAlreadySelect, so the
                    // work grows with catalog size times list size.
                    bool m = true;
                    for (int j = 0; j < lstAlreadySelect.Items.Count; j++)
                    {
                        if (ds.Tables[0].Rows[i]["功能编号"].ToString() != lstAlreadySelect.Items[j].Value)
                        {
                            m = m && true;
                        }
                        else
                        {
                            m = false;
                        }
                    }
                    if (m == true)
                    {
                        ListItem item = new ListItem();
                        item = new ListItem();
                        item.Value = ds.Tables[0].Rows[i]["功能编号"].ToString();
                        item.Text = '(' + ds.Tables[0].Rows[i]["功能编号"].ToString() + ')' + ds.Tables[0].Rows[i]["待选功能块"].ToString();
                        lstStaySelect.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                string sFile = Server.MapPath("..\\UserError.txt");
                using System.IO.StreamWriter oSw = new System.IO.StreamWriter(sFile, true, System.Text.Encoding.Unicode);
                oSw.WriteLine(ex.Message.ToString() + "---" + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                oSw.WriteLine("---------------------------------------------------------------------------------------------------");
                oSw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        //转义SQL字符串中的单引号
        private static string QuoteSql(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, so it's
            // becomes it''s; null gives an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
