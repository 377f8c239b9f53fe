/*
 * Maintains a list of prize types, each shown in a ListBox with PrizeNo as its value and PrizeName
 * as its text. Page_Load checks the logged-in session and the page permission on every request,
 * sets button visibility, and fills the list only on the first request. Adding rejects empty or
 * duplicate names and takes a new key from CreateId. Deleting refuses any type that
 * Pe_AllPrizeExtend or Pe_PopPrize still refers to. Both change paths rebuild the list through
 * lstprizetype, and failures in the add, delete and list-loading code are appended to
 * UserError.txt before the user is redirected to the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ZendaVio.SRMP_BLL.BLL;
using ZendaVio.SRMP_BLL.Model;
using System.IO;

namespace SRMP.DepartmentManage
{
    public partial class Run_PrizeCard_PrizeType : System.Web.UI.Page
    {
        /// <summary>
        /// A new business object and model come with each page instance, so every request starts
        /// with fresh ones; btnAdd_Click fills model and passes it to card.Add.
        /// </summary>
        ZendaVio.SRMP_BLL.BLL.Pe_PrizeType card = new ZendaVio.SRMP_BLL.BLL.Pe_PrizeType();
        ZendaVio.SRMP_BLL.Model.Pe_PrizeType model = new ZendaVio.SRMP_BLL.Model.Pe_PrizeType();

        /// <summary>
        /// A missing Eo_UserLog session value sends the parent window to the login page, and
        /// Response.End stops the page there. Otherwise the Eo_UserPopedom string is tested against
        /// this page's permission key before any control is touched.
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
                //判断用户有无当前权限
                if (!publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_PrizeType"))
                {
                    Response.Redirect("../PageError.aspx");
                }
                else
                {
                    //根据权限设置
                    btnAdd.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_PrizeType_btnAdd");
                    btnDelete.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_PrizeType_btnDelete");
                    btnCancel.Visible = publicClass.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_PrizeType_btnCancel");

                    // The list is built only on the first request. On postbacks the ListBox keeps
                    // its items through view state, so the selection posted by the delete button
                    // still matches them.
                    if (!IsPostBack)
                    {
                        lstprizetype();
                    }
                }
            }
        }
        /// <summary>
        /// flag starts at 1 and drops to 0 when any existing PrizeName equals the entered text;
        /// only a flag still at 1 lets the new type be added.
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            int flag = 1;
            try
            {
                // Empty input alerts and returns without reading the database or reloading the
                // list.
                if (txtAddPrize.Text == "")
                {
                    Response.Write("<script>window.alert('请输入添加奖金类别!');</script>");
                    return;
                }
                // GetList with an empty condition returns every prize type. The test is an exact,
                // case-sensitive string match with no trimming, so with 'Tuition' present, typing
                // 'Tuition' is rejected but 'Tuition ' with a trailing space is added.
                DataSet ds = card.GetList("");
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    if (txtAddPrize.Text == ds.Tables[0].Rows[i]["PrizeName"].ToString())
                    {
                        flag = 0;
                    }
                }
                if (flag == 0)
                {
                    Response.Write("<script>window.alert('与已有类别相同，请重新输入！');</script>");
                    txtAddPrize.Text = "";
                }
                else
                {
                    model.PrizeName = txtAddPrize.Text;
                    // The key comes from CreateId rather than from the user, and the list is
                    // rebuilt afterwards so the new item appears with that key as its value.
                    model.PrizeNo = card.CreateId();
                    card.Add(model);
                    lstprizetype();
                }
                // The text box is cleared after both outcomes, so a rejected name must be typed
                // again.
                txtAddPrize.Text = "";
            }
            catch (Exception ex)
            {
                //发生异常的ＵＲＬ地址
                string in_Path = Server.MapPath("..\\UserError.txt");

                //创建文件输出流
                using StreamWriter mywritter = new StreamWriter(in_Path, true, System.Text.Encoding.Unicode);

                //将错误信息写到指定文件
                mywritter.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                mywritter.WriteLine("---------------------------------------------------------------------------------------------------");
                //关闭文件
                mywritter.Close();
                // Errors are appended to UserError.txt one folder above the page, written in
                // UTF-16. Each entry holds the message, the full exception, the logged-in user and
                // the time, followed by a dashed line. The message is then carried to
                // PageError.aspx in the ErrorId query value.
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
          
        }
        /// <summary>
        /// The selected value is the PrizeNo that lstprizetype put into the list, and an empty
        /// value means nothing is selected.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            
            try
            {
                if (lstPrizeType.SelectedValue == "")
                {
                    Response.Write("<script>window.alert('请选择已有奖金类别，删除失败！');</script>");
                    return;
                }
                ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend allPrizeExtend = new ZendaVio.SRMP_BLL.BLL.Pe_AllPrizeExtend();
                // Single quotes are doubled before the value goes into the quoted condition, so
                // a'b becomes a''b. Any Pe_AllPrizeExtend row with this PrizeTypeId blocks the
                // delete.
                DataSet ads = allPrizeExtend.GetList("PrizeTypeId='" + lstPrizeType.SelectedValue.Replace("'", "''") + "'");
                if (ads.Tables[0].Rows.Count != 0)
                {
                    Response.Write("<script>window.alert('此卡正在使用当中，无法删除！');</script>");
                    return;
                }

                ZendaVio.SRMP_BLL.BLL.Pe_PopPrize popprize = new ZendaVio.SRMP_BLL.BLL.Pe_PopPrize();
                // Pe_PopPrize is checked the same way through its PrizeExtendId column. Either
                // check finding a row alerts and returns before Delete is reached.
                DataSet oppds = popprize.GetList("PrizeExtendId='" + lstPrizeType.SelectedValue.Replace("'", "''") + "'");
                if (oppds.Tables[0].Rows.Count != 0)
                {
                    Response.Write("<script>window.alert('此卡正在使用当中，无法删除！');</script>");
                    return;
                }
                ZendaVio.SRMP_BLL.BLL.Pe_PrizeType prizetype = new ZendaVio.SRMP_BLL.BLL.Pe_PrizeType();
                // With both checks empty, the type is deleted by its PrizeNo, and the list and
                // text box are refreshed.
                prizetype.Delete(lstPrizeType.SelectedValue);
                lstprizetype();
                txtAddPrize.Text = "";
            }
            catch (Exception ex)
            {
                //发生异常的ＵＲＬ地址
                string in_Path = Server.MapPath("..\\UserError.txt");

                //创建文件输出流
                using StreamWriter mywritter = new StreamWriter(in_Path, true, System.Text.Encoding.Unicode);

                //将错误信息写到指定文件
                mywritter.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                mywritter.WriteLine("---------------------------------------------------------------------------------------------------");
                //关闭文件
                mywritter.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Only registers the client function CancelEdit() to run when the response loads; no
        /// server state changes.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);

        }
        /// <summary>
        /// Rebuilds lstPrizeType from scratch. Items are cleared first so that calls after an add
        /// or a delete don't duplicate entries. Each Pe_PrizeType row then becomes one new
        /// ListItem, in the order GetList returns the rows.
        /// </summary>
        private void lstprizetype()
        {
            try
            {
                lstPrizeType.Items.Clear();
                ZendaVio.SRMP_BLL.BLL.Pe_PrizeType prizetype = new ZendaVio.SRMP_BLL.BLL.Pe_PrizeType();
                DataSet ds = prizetype.GetList("");
                ListItem lstitem = new ListItem();

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    lstitem = new ListItem();
                    lstitem.Value = ds.Tables[0].Rows[i]["PrizeNo"].ToString();
                    lstitem.Text = ds.Tables[0].Rows[i]["PrizeName"].ToString();
                    lstPrizeType.Items.Add(lstitem);
                }
            }
            catch (Exception ex)
            {
                //发生异常的ＵＲＬ地址
                string in_Path = Server.MapPath("..\\UserError.txt");
                //创建文件输出流
                using StreamWriter mywritter = new StreamWriter(in_Path, true, System.Text.Encoding.Unicode);
                //将错误信息写到指定文件
                mywritter.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);
                mywritter.WriteLine("---------------------------------------------------------------------------------------------------");
                //关闭文件
                mywritter.Close();
                // Same logging and redirect as in the button handlers.
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

    }
}
