/*
 * Maintains the list of repair categories. A signed-in user with permission for this page sees
 * every category in a list box and, depending on per-button permissions, can add one, delete the
 * selected one or close the page. Adding rejects an empty name or a name already listed. Deleting
 * refuses a category that repair detail records still reference. Both reload the list from the
 * database afterwards. The page check and each button check use the same permission call, given
 * the session's Eo_UserPopedom value and a page or button key.
 */
using System;

namespace SRMP.PPM
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using ZendaVio.SRMP_PPM.BLL;
    using ZendaVio.SRMP_PPM.Model;
    using ZendaVio.SRMP_PPM.DAL;
    using System.Text;
    using System.IO;

    public class ZendaVio_SRMP_PPM_1_2 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtAddClass;
        protected System.Web.UI.WebControls.Button btnAdd;
        protected System.Web.UI.WebControls.ListBox lstrepairclass;
        protected System.Web.UI.WebControls.Button btnDelete;
        protected System.Web.UI.WebControls.Button btnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing Eo_UserLog session value counts as not signed in. An alert is written, the
            // parent window is sent to the login page, and Response.End stops the request.
            if (!(Session["Eo_UserLog"] != null))
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>");
                Response.End();
            }
            else
            {
                ZendaVio.SRMP_PPM.BLL.PublicClass pub = new ZendaVio.SRMP_PPM.BLL.PublicClass();
                // Eo_UserPopedom is read with ToString, so it must be set whenever Eo_UserLog is.
                // A null value throws here, outside the try below.
                if (pub.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_1_2") == false)
                {
                    Response.Redirect("../PageError.aspx");
                }
                else
                {
                    try
                    {
                        // The list is filled only on the first request. Postbacks reload it only
                        // after a successful add or delete.
                        if (!IsPostBack)
                        {
                            lstclass();
                        }
                    }
                    catch (Exception Error)
                    {
                        //自定义错误
                        String docPath = Server.MapPath("..\\UserError.txt");
                        using StreamWriter sw1 = new StreamWriter(docPath, true, Encoding.Unicode);
                        sw1.WriteLine(Error.Message.ToString() + Error.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                        sw1.WriteLine("---------------------------------------------------------------------------------------------------");
                        sw1.Close();
                        Response.Redirect("../PageError.aspx?ErrorId=" + Error.Message.ToString() + ",请与管理员联系！");
                    }
                    //按钮动态效果
                    btnAdd.Visible = pub.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_1_2_btnAdd");
                    // Visibility is set on every request after the try. Each button shows only
                    // when its own key passes the permission check, separately from the page key.
                    btnDelete.Visible = pub.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_1_2_btnDelete");
                    btnCancel.Visible = pub.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_1_2_btnCancel");
                }
            }
        }

        /// <summary>
        /// Add repairclass Type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // flag starts at 1 and drops to 0 once any existing name matches. The loop still
                // checks every remaining row.
                int flag = 1;//用来判断是否有重复

                // Only a truly empty box is caught here. A name made of spaces passes this check.
                if (txtAddClass.Text.Equals(""))
                {
                    Response.Write("<script>window.alert('请输入添加报修类别!');</script>");
                    return;
                }
                DataSet ds = bllclass.GetList("");
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // The comparison is exact and case-sensitive, with no trimming. With Plumbing
                    // on file, both plumbing and Plumbing followed by a space count as new names.
                    if (txtAddClass.Text.Equals(ds.Tables[0].Rows[i]["tb_repairclass"].ToString()))
                    {
                        flag = 0;
                    }
                }
                if (flag == 0)
                {
                    Response.Write("<script>window.alert('与已有类别相同，请重新输入！');</script>");
                    txtAddClass.Text = "";
                    return;
                }
                else
                {
                    // model, dal and bllclass are page fields, so each request gets fresh
                    // instances. The new record's id comes from the data layer's CreateId before
                    // Add stores it.
                    model.tb_repairclass = txtAddClass.Text;
                    model.tb_repairclassId = dal.CreateId();
                    bllclass.Add(model);
                    // Reloading shows the new category at once. The text box is cleared on this
                    // success path and on the duplicate path, but not when the box was empty.
                    lstclass();
                }
                txtAddClass.Text = "";
            }
            catch (Exception Error)
            {
                //自定义错误
                String docPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw1 = new StreamWriter(docPath, true, Encoding.Unicode);
                sw1.WriteLine(Error.Message.ToString() + Error.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw1.WriteLine("---------------------------------------------------------------------------------------------------");
                sw1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + Error.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// Replaces every list box item with the rows of the repair class table. Each item takes
        /// the id as its value and the name as its text, in the order the query returns them.
        /// </summary>
        private void lstclass()
        {
            lstrepairclass.Items.Clear();
            ZendaVio.SRMP_PPM.BLL.PPM_repairclass bllrepairclass = new ZendaVio.SRMP_PPM.BLL.PPM_repairclass();
            DataSet ds = new DataSet();
            ds = bllrepairclass.GetList("");
            ListItem item = new ListItem();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                item = new ListItem();
                item.Value = ds.Tables[0].Rows[i]["tb_repairclassId"].ToString();
                item.Text = ds.Tables[0].Rows[i]["tb_repairclass"].ToString();
                lstrepairclass.Items.Add(item);
            }
        }

        ZendaVio.SRMP_PPM.BLL.PPM_repairclass bllclass = new ZendaVio.SRMP_PPM.BLL.PPM_repairclass();

        ZendaVio.SRMP_PPM.Model.PPM_repairclass model = new ZendaVio.SRMP_PPM.Model.PPM_repairclass();

        ZendaVio.SRMP_PPM.DAL.PPM_repairclass dal = new ZendaVio.SRMP_PPM.DAL.PPM_repairclass();

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, SelectedValue is an empty string, so the delete stops
                // with an alert.
                if (lstrepairclass.SelectedValue.Equals(""))
                {
                    Response.Write("<script>window.alert('请选择已有报修类别，删除失败！');</script>");
                    return;
                }
                ZendaVio.SRMP_PPM.BLL.PPM_repairdetail repairdetail = new ZendaVio.SRMP_PPM.BLL.PPM_repairdetail();
                // The selected id, with its single quotes doubled, filters the repair detail
                // records. Any matching row means the category is still in use, and it is kept.
                DataSet ds = repairdetail.GetList("tb_repairclassId='" + lstrepairclass.SelectedValue.Replace("'", "''") + "'");
                if (ds.Tables[0].Rows.Count != 0)
                {
                    Response.Write("<script>window.alert('此类别正在使用当中，无法删除！');</script>");
                    return;
                }

                ZendaVio.SRMP_PPM.BLL.PPM_repairclass bllrepairclass = new ZendaVio.SRMP_PPM.BLL.PPM_repairclass();
                // The record is removed by id only after the in-use check passes. The list is then
                // reloaded so the deleted entry disappears.
                bllrepairclass.Delete(lstrepairclass.SelectedValue);
                lstclass();
                txtAddClass.Text = "";
            }
            catch (Exception Error)
            {
                //自定义错误
                String docPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw1 = new StreamWriter(docPath, true, Encoding.Unicode);
                sw1.WriteLine(Error.Message.ToString() + Error.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw1.WriteLine("---------------------------------------------------------------------------------------------------");
                sw1.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + Error.Message.ToString() + ",请与管理员联系！");
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Emits a startup call to the client-side CloseAndRebind() function under the key
            // mykey, wrapped in script tags.
            this.ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
        }
    }
}
