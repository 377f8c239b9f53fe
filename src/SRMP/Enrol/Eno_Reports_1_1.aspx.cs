/*
 * Shows one student's fee payments. On the first request it defines the grid's five columns, then
 * looks up the student and their payment rows by the exam number passed as the ID request value.
 * It binds the payments to the grid and copies the student's name and fee figures into labels.
 * Each method catches its own exceptions, appends them to a shared error log and redirects to the
 * error page. Sorting and regrouping re-run the same lookup, and the NeedDataSource handler
 * supplies payment rows whenever the grid asks for data.
 */
using System;

namespace SRMP.Enrol
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;
    using System.IO;
    using System.Text;

    using Telerik.Web.UI;
    using Telerik.Charting.OfficeIntegration;
    using ZendaVio.SRMP.EnrolStudents.BLL;
    using ZendaVio.SRMP.EnrolStudents.Model;
    using ZendaVio.SRMP.EnrolStudents.DAL;


    public class Eno_Reports_1_1 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
        protected Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected System.Web.UI.WebControls.Label st_Name;
        protected System.Web.UI.WebControls.Label st_Fees;
        protected System.Web.UI.WebControls.Label st_Reduce;
        protected System.Web.UI.WebControls.Label st_Paid;
        protected Telerik.Web.UI.RadGrid grdDataShow;
        protected System.Web.UI.WebControls.Button Btn_Cancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Only the first request builds columns and loads data; postbacks depend on the
                // sort, group and NeedDataSource handlers below.
                if (!this.IsPostBack)
                {
                    BoundColumn();//添加标题
                    datashow();//添加缴费明细数据
                }
            }
            catch (Exception Error)
            {
                //自定义错误
                String docPath = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw1 = new StreamWriter(docPath, true, Encoding.Unicode);
                // Appends one entry as Unicode text to UserError.txt in the parent folder: the
                // message, the full exception text, the session's Eo_UserLog value and the current
                // time, followed by a separator line.
                sw1.WriteLine(Error.Message.ToString() + Error.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw1.WriteLine("---------------------------------------------------------------------------------------------------");
                sw1.Close();
                // Sends the user to the shared error page with the exception message and a
                // contact-the-administrator note as ErrorId.
                Response.Redirect("../PageError.aspx?ErrorId=" + Error.Message.ToString() + ",请与管理员联系！");
            }
        }

        /// <summary>
        /// 缴费明细数据
        /// </summary>
        private void datashow()
        {
            try
            {
                // Each single quote in the ID is doubled before the ID goes inside the quoted
                // filter, so ID A'7 yields St_Exam='A''7'. A missing ID reaches Replace as null,
                // which throws and lands in the catch below.
                DataSet ds1 = student.GetList("St_Exam='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");
                DataSet ds = charge.GetargeList("St_Exam='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");
                // Columns are rebuilt here as well, so the sort and group handlers, which call
                // only this method, get the same column set. BoundColumn clears the old columns
                // first, so nothing is duplicated.
                BoundColumn();
                grdDataShow.DataSource = ds.Tables[0];
                grdDataShow.Rebind();
                // With no matching student the labels keep whatever they held. When several rows
                // match, only the first one is used.
                if (ds1.Tables[0].Rows.Count != 0)
                {
                    st_Name.Text = ds1.Tables[0].Rows[0]["St_Name"].ToString();
                    st_Fees.Text = ds1.Tables[0].Rows[0]["St_Charge_All"].ToString();
                    st_Reduce.Text = ds1.Tables[0].Rows[0]["St_derate"].ToString();
                    st_Paid.Text = ds1.Tables[0].Rows[0]["St_Charge_State"].ToString();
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
        }

        /// <summary>
        /// 动态添加RadGrid标题
        /// </summary>
        public void BoundColumn()
        {
            try
            {
                // Clearing first stops repeated calls in one request, such as Page_Load followed
                // by datashow, from stacking a second set of columns. Each column is added to the
                // MasterTableView before its properties are set.
                grdDataShow.Columns.Clear();
                GridBoundColumn column = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(column);
                column.UniqueName = "St_ChargeSort";
                column.DataField = "St_ChargeSort";
                column.HeaderText = "缴费编号";
                column = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(column);
                column.UniqueName = "St_ChargeNames";
                column.DataField = "St_ChargeNames";
                column.HeaderText = "缴费名称";
                column = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(column);
                column.UniqueName = "St_Charge";
                column.DataField = "St_Charge";
                column.HeaderText = "缴费金额";
                // Sums the payment amounts of all bound rows into this column's footer, shown
                // after the footer text.
                column.Aggregate = GridAggregateFunction.Sum;
                column.FooterText = "总金额：";

                column = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(column);
                column.UniqueName = "St_ChargeTime1";
                column.DataField = "St_ChargeTime1";
                column.HeaderText = "缴费时间";
                column = new GridBoundColumn();
                grdDataShow.MasterTableView.Columns.Add(column);
                column.UniqueName = "St_ChargeNum";
                column.DataField = "St_ChargeNum";
                column.HeaderText = "缴费发票号";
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
        /// Business-layer objects for student and charge records, created for each page instance.
        /// datashow and NeedDataSource query through them.
        /// </summary>
        ZendaVio.SRMP.EnrolStudents.BLL.Es_Student student = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Student();
        ZendaVio.SRMP.EnrolStudents.BLL.Es_Charge charge = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Charge();

        protected void Button4_Click(object sender, EventArgs e)
        {
            // Emits a startup call to the client-side CancelEdit() function. Under the key
            // "mykey", a second registration with the same key in this response is ignored, and
            // true makes the framework add the script tags.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CancelEdit();", true);
        }

        protected void grdDataShow_SortCommand(object source, GridSortCommandEventArgs e)
        {
            // Sorting reloads both the student labels and the payment rows through datashow.
            datashow();
        }

        protected void grdDataShow_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            datashow();
        }

        protected void grdDataShow_NeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            // The ID goes in as a separate argument beside the St_Exam=? filter and is not quoted
            // into the text, so no quote doubling is applied here.
            grdDataShow.DataSource = charge.GetargeList("St_Exam=?", Convert.ToString(Request["ID"])).Tables[0];
        }
    }
}
