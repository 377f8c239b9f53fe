/*
 * Shows and maintains the payment record of one student, whose id arrives as the ID request value.
 * On the first request the client buttons are wired and the grid columns are built, then datashow
 * loads the student, fills the labels and binds the grid. datashow also totals the student's
 * charge rows, linked through the St_Exam value, and writes that total back as St_Actual, so each
 * grid event that calls it re-saves the total. The refresh button first sets St_Charge_State from
 * the stored totals with StState, then reruns datashow. Deleting a grid row removes that charge
 * and rebuilds everything the same way.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZendaVio.SRMP.EnrolStudents.BLL;
using Telerik.Web.UI;

using System.IO;
using System.Text;


using ZendaVio.SRMP.EnrolStudents.Model;
namespace SRMP.Enrol
{
    public partial class Eno_Pay_Infor_1 : System.Web.UI.Page
    {
        #region  BLL
        /// <summary>
        /// Business-layer objects created with the page and shared by all its handlers for the
        /// current request.
        /// </summary>
        private  ZendaVio.SRMP.EnrolStudents.BLL.Es_Student bllStudent = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Student();
        private ZendaVio.SRMP.EnrolStudents.BLL.Es_Charge bllCharge = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Charge();
        #endregion
       
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Assumes the ID matches a student: Rows[0] is read with no count check and no try
                // block here. The student's St_Exam value is handed to the client window that adds
                // a payment.
                DataSet dsStu = bllStudent.BaStuList("St_StudentId='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");
                string TypSid = dsStu.Tables[0].Rows[0]["St_Exam"].ToString();
                // Returning false stops the buttons from posting back, so they only open client
                // windows.
                btnAddPay.Attributes["onclick"] = "openShowDetailWin1('" + TypSid + "'); return false;";
                btnInfor.Attributes["onclick"] = "openShowDetailWin2(); return false;";
                // Columns are built before datashow binds, so the grid has them on the first
                // render.
                BoundColumn();
                datashow(); 
            }
        }
        public void datashow()
        {
            try
            {
                #region grdPay
                DataSet ds = bllStudent.BaStuList("St_StudentId='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");
                // Charges are linked to the student through St_ChargeExam equalling the student's
                // St_Exam. Rows[0] is read before the count check below, so an empty result is
                // handled by the catch.
                DataSet dsCharge = bllCharge.GetList("St_ChargeExam='" + ds.Tables[0].Rows[0]["St_Exam"].ToString() + "'");
                string ran = Convert.ToString(Request["ID"]);
                grdPay.DataSource = ds.Tables[0];
                grdPay.Rebind();
                if (ds.Tables[0].Rows.Count != 0)
                {
                   
                    lblName.Text = ds.Tables[0].Rows[0]["St_Name"].ToString();
                    lblPay.Text = ds.Tables[0].Rows[0]["St_Charge_All"].ToString();                  
                    lblderate.Text = ds.Tables[0].Rows[0]["St_derate"].ToString();
                    lblEff.Text = ds.Tables[0].Rows[0]["St_Charge_State"].ToString();
                    ZendaVio.SRMP.EnrolStudents.Model.Es_Student modelStud = new ZendaVio.SRMP.EnrolStudents.Model.Es_Student();
                    modelStud = bllStudent.GetModel(ds.Tables[0].Rows[0]["St_StudentId"].ToString());
                    // The running total is kept as a string and reparsed on each pass. For
                    // example, charges 300 and 450 give "0", then "300", then "750". A value that
                    // is not an integer throws into the catch.
                    string ToTalActuall = "0";
                    for (int i = 0; i < dsCharge.Tables[0].Rows.Count; i++)
                    {
                        //实际总缴费金额
                        ToTalActuall = Convert.ToString(Convert.ToInt32(ToTalActuall) + Convert.ToInt32(dsCharge.Tables[0].Rows[i]["St_Charge"]));

                    }
                    // St_Actual is replaced, not added to, so after each datashow it equals the
                    // sum of the charge rows that currently exist.
                    modelStud.St_Actual = ToTalActuall;
                    bllStudent.Update(modelStud);
                }

                #endregion
            }
            catch (Exception ex)
            {
                string UserErrorLog = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(UserErrorLog, true, Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + "\n" + ex.ToString() + "\n" + "---------" + (Convert.ToString(Session["Eo_UserLog"]) + "\n" + "--------" + DateTime.Now)); sr.WriteLine("---------------------------------------------------------------------------------------------------"); sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }

        #region  BoundColumn
        /// <summary>
        /// Columns are cleared and rebuilt in display order: number, name, amount, time, invoice
        /// number, then the delete button.
        /// </summary>
        public void BoundColumn()
        {
            grdPay.Columns.Clear();
            #region grdTeaching
            GridBoundColumn column;
            column = new GridBoundColumn();
            this.grdPay.MasterTableView.Columns.Add(column);
            column.UniqueName = "St_ChargeSort";
            column.DataField = "St_ChargeSort";
            column.HeaderText = "缴费编号";
            column = new GridBoundColumn();
            this.grdPay.MasterTableView.Columns.Add(column);
            column.UniqueName = "St_ChargeNames";
            column.DataField = "St_ChargeNames";
            column.HeaderText = "缴费名称";
            column = new GridBoundColumn();
            this.grdPay.MasterTableView.Columns.Add(column);
            column.UniqueName = "St_Charge";
            column.DataField = "St_Charge";
            column.HeaderText = "缴费金额";
            // Sums the amount column into the footer after the "总金额：" text.
            column.Aggregate = Telerik.Web.UI.GridAggregateFunction.Sum;
            column.FooterText = "总金额：";
            column = new GridBoundColumn();
            this.grdPay.MasterTableView.Columns.Add(column);
            column.UniqueName = "St_ChargeTime1";
            column.DataField = "St_ChargeTime1";
            column.HeaderText = "缴费时间";
            column = new GridBoundColumn();
            this.grdPay.MasterTableView.Columns.Add(column);
            column.UniqueName = "St_ChargeNum";
            column.DataField = "St_ChargeNum";
            column.HeaderText = "缴费发票号";
            GridButtonColumn ButtonColumn = new GridButtonColumn();
            // CommandName "Delete" makes the grid raise its delete command, handled by
            // grdPay_DeleteCommand, after the user accepts the RadWindow confirm dialog.
            this.grdPay.MasterTableView.Columns.AddAt(this.grdPay.Columns.Count, ButtonColumn);

            ButtonColumn.ButtonType = GridButtonColumnType.ImageButton;
            ButtonColumn.CommandName = "Delete";
            ButtonColumn.HeaderText = "删除";
            ButtonColumn.ConfirmDialogType = GridConfirmDialogType.RadWindow;
            ButtonColumn.ConfirmText = "您是否真的要进行删除？";
            ButtonColumn.ConfirmTitle = "删除成功";
            ButtonColumn.UniqueName = "Delete";


            // The charge id is stored as the row key, so grdPay_DeleteCommand reads it from
            // DataKeyValues rather than from visible cells.
            this.grdPay.MasterTableView.DataKeyNames = new string[] { "St_ChargeId" };
            #endregion
        }
        #endregion
        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Runs CloseAndRebind on the client; no data is changed here.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "mykey", "CloseAndRebind();", true);
        }



        /// <summary>
        /// 页面刷新和清空按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            // StState judges the St_Actual already stored, from the previous datashow; datashow
            // then recomputes it afterwards.
            StState();
            datashow();
        }
        #region Stu
        public void StState()
        {
            try
            {
                DataSet dsXX = bllStudent.BaStuList("St_StudentId='" + Convert.ToString(Request["ID"]).Replace("'", "''") + "'");
                ZendaVio.SRMP.EnrolStudents.Model.Es_Student modelStud = new ZendaVio.SRMP.EnrolStudents.Model.Es_Student();
                modelStud = bllStudent.GetModel(dsXX.Tables[0].Rows[0]["St_StudentId"].ToString());
                // Amount due is St_Charge_All minus St_derate, compared with St_Actual. For
                // example, 1000 − 200 = 800: an actual of 800 sets "是", 600 sets "否", and 900 only
                // shows the overpaid alert, leaving the state as loaded.
                if (Convert.ToInt32(dsXX.Tables[0].Rows[0]["St_Charge_All"]) - Convert.ToInt32(dsXX.Tables[0].Rows[0]["St_derate"]) == Convert.ToInt32(dsXX.Tables[0].Rows[0]["St_Actual"]))
                {
                      modelStud.St_Charge_State="是";
               }
                if ( Convert.ToInt32(dsXX.Tables[0].Rows[0]["St_Charge_All"]) - Convert.ToInt32(dsXX.Tables[0].Rows[0]["St_derate"]) > Convert.ToInt32(dsXX.Tables[0].Rows[0]["St_Actual"]))
                {
                      modelStud.St_Charge_State = "否";
                }
                if (Convert.ToInt32(dsXX.Tables[0].Rows[0]["St_Charge_All"]) - Convert.ToInt32(dsXX.Tables[0].Rows[0]["St_derate"]) < Convert.ToInt32(dsXX.Tables[0].Rows[0]["St_Actual"]))
                {
                        System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('实际缴费已超出应缴费用，请重新核对数据！');", true); 
                }
               
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "clientScript", "alert('费用是否缴清,系统已经自动判定！');", true); 
                // Saves the model loaded from GetModel, changed only in St_Charge_State.
                bllStudent.Update(modelStud);
            }
            catch (Exception ex)
            {
                string UserErrorLog = Server.MapPath("..\\UserError.txt");
                using StreamWriter sr = new StreamWriter(UserErrorLog, true, Encoding.Unicode);
                sr.WriteLine(ex.Message.ToString() + "\n" + ex.ToString() + "\n" + "---------" + (Convert.ToString(Session["Eo_UserLog"]) + "\n" + "--------" + DateTime.Now)); sr.WriteLine("---------------------------------------------------------------------------------------------------"); sr.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        }
        #endregion

        /// <summary>
        /// Paging, grouping and sorting all reload through datashow, which also rewrites St_Actual
        /// each time.
        /// </summary>
        protected void grdPay_PageIndexChanged(object source, Telerik.Web.UI.GridPageChangedEventArgs e)
        {
            datashow();
        }
        protected void RadAjaxManager1_AjaxRequest(object sender, AjaxRequestEventArgs e)
        {

            // Only the "Rebind" argument from the client reloads the data; any other argument does
            // nothing.
            if (e.Argument == "Rebind")
            {
                
                datashow();
            }

        }
        protected void grdPay_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            datashow();
        }
        protected void grdPay_SortCommand(object source, GridSortCommandEventArgs e)
        {
            datashow();
        }
        
        
        protected void grdPay_DeleteCommand(object source, GridCommandEventArgs e)
        {
            // The charge is deleted by the key of the clicked row, and datashow then recomputes
            // St_Actual without it.
            new ZendaVio.SRMP.EnrolStudents.BLL.Es_Charge().Delete(e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["St_ChargeId"].ToString());
            datashow();
        }
    }
}
