/*
 * Lists uploaded enrolment files in a Telerik grid, filtered by a date range and part of the file
 * name, and lets the user delete a row or download its stored file. Each filter or grid event
 * first runs LoadData, which appends SQL conditions to the shared queryString field. It then runs
 * datashow, which rebuilds the columns and rebinds the grid from the business layer. A download
 * reads the row's byte column, writes it to a uniquely named file under ../File and streams that
 * file back. A failure caught in a handler is logged to UserError.txt and then redirected to the
 * error page.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZendaVio.SRMP_BLL.BLL;
using ZendaVio.SRMP_BLL.Model;
using Telerik.Web.UI;
using Telerik.Web.UI.Grid;
using Telerik.Web.UI.GridExcelBuilder;
using System.Text;
using System.IO;
using ZendaVio.SRMP.EnrolStudents;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Data.OleDb;
using ZendaVio.SRMP.EnrolStudents.BLL;


namespace SRMP.Enrol
{
    public class Eno_Original_1 : System.Web.UI.Page 
    {
        protected HtmlForm form1;
        protected RadScriptManager RadScriptManager1;
        protected RadWindowManager RadWindowManager1;
        protected TextBox TxtFileName;
        protected RadDatePicker RdpStart;
        protected RadDatePicker RdpEnd;
        protected Button BtnSelect;
        protected RadGrid RgdOriginal;
        protected Button BtnUpload;
        protected Button BtnDownload;
        protected Button BtnView;
        protected RadAjaxManager RadAjaxManager1;
        protected RadAjaxLoadingPanel RadAjaxLoadingPanel1;

        /// <summary>
        /// Filter text that LoadData builds and datashow reads. A new page instance per request
        /// starts it empty, but LoadData appends to it, so calling LoadData twice in one request
        /// would repeat every condition.
        /// </summary>
        string queryString = "";
        /// <summary>
        /// Holds the key of the row chosen for download between reading the grid and querying for
        /// the file.
        /// </summary>
        object id = null;
        /// <summary>
        /// Business-layer object shared by datashow for listing and by the delete handler.
        /// </summary>
        ZendaVio.SRMP.EnrolStudents.BLL.Es_Original Original = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Original();
        ZendaVio.SRMP.EnrolStudents.Model.Es_Original Originall = new ZendaVio.SRMP.EnrolStudents.Model.Es_Original();

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Runs only on the first request. It sets a window covering the last fifteen days
                // and then binds while queryString is still empty, because LoadData is not called
                // here.
                if (!IsPostBack)
                {
                    RdpStart.DbSelectedDate = DateTime.Now.AddDays(-15);
                    RdpEnd.DbSelectedDate = DateTime.Now;
                    datashow();
                }
                // Set on every request. Returning false cancels the postback, so these buttons
                // only run the client functions that open the upload and detail windows.
                BtnUpload.Attributes["onclick"] = "openSelectUpload();return false;";
                BtnView.Attributes["onclick"] = "openShowDetailWin1();return false;";
            }
            catch (Exception errer)// 捕获错误
            {
                // Appends the message, the full exception text, the logged-in user from Session
                // and the current time to a Unicode log one folder up. It then redirects with the
                // message in the query string, and Response.Redirect ends the request by throwing
                // ThreadAbortException.
                string path = Server.MapPath("..\\UserError.txt");// 指定要写入的文件
                using StreamWriter sw = new StreamWriter(path, true, System.Text.Encoding.Unicode);// 指定编码格式
                sw.WriteLine(errer.Message.ToString() + errer.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);//编辑用户信息
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + errer.Message.ToString() + ",请与管理员联系！");// 页面跳转
            }
        }

        // 创建列
        private void BoundColumn()
        {
            try
            {
                // Clearing first matters because datashow calls this on every rebind; without it
                // each reload would add another full set of columns.
                RgdOriginal.Columns.Clear(); // 清除表格中的所有内容
                GridBoundColumn myBoundColumn;
                myBoundColumn = new GridBoundColumn();
                RgdOriginal.MasterTableView.Columns.Add(myBoundColumn);
                myBoundColumn.UniqueName = "St_OriginalId";
                myBoundColumn.DataField = "St_OriginalId";
                myBoundColumn.HeaderText = "管理号";
                myBoundColumn = new GridBoundColumn();
                RgdOriginal.MasterTableView.Columns.Add(myBoundColumn);
                myBoundColumn.UniqueName = "St_OriginalName";
                myBoundColumn.DataField = "St_OriginalName";
                myBoundColumn.HeaderText = "文件名称";
                myBoundColumn = new GridBoundColumn();
                RgdOriginal.MasterTableView.Columns.Add(myBoundColumn);
                myBoundColumn.UniqueName = "St_OriginalDate";
                myBoundColumn.DataField = "St_OriginalDate";
                myBoundColumn.HeaderText = "时间";
                myBoundColumn = new GridBoundColumn();
                RgdOriginal.MasterTableView.Columns.Add(myBoundColumn);
                myBoundColumn.UniqueName = "St_OriginalRemark";
                myBoundColumn.DataField = "St_OriginalRemark";
                myBoundColumn.HeaderText = "备注";

                GridButtonColumn delete = new GridButtonColumn();
                // Added at the current column count, so the delete button always comes after the
                // four bound columns.
                RgdOriginal.MasterTableView.Columns.AddAt(RgdOriginal.Columns.Count, delete);
                delete.ButtonType = GridButtonColumnType.ImageButton;
                // The "Delete" command name is what routes a click to RgdOriginal_DeleteCommand.
                delete.CommandName = "Delete";
                delete.HeaderText = "删除";
                delete.ConfirmDialogType = GridConfirmDialogType.RadWindow;
                delete.ConfirmText = "您是否真的要进行删除？";
                delete.ConfirmTitle = "删除成功!";
                delete.UniqueName = "Delete";

                // St_OriginalId must be listed here so the DataKeyValues lookups in the download
                // and delete handlers can return the row's key.
                RgdOriginal.MasterTableView.DataKeyNames = new string[] { "St_OriginalId" };

            }
            catch (Exception errer)// 捕获错误
            {
                string path = Server.MapPath("..\\UserError.txt");// 指定要写入的文件
                using StreamWriter sw = new StreamWriter(path, true, System.Text.Encoding.Unicode);// 指定编码格式
                sw.WriteLine(errer.Message.ToString() + errer.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);//编辑用户信息
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + errer.Message.ToString() + ",请与管理员联系！");// 页面跳转
            }
        }

        private void LoadData()
        {
            try
            {
                // Dates are formatted as yyyy-MM-dd. A blank start falls back to
                // DateTime.MinValue, so the lower bound excludes nothing.
                queryString = queryString + " St_OriginalDate >= '" + (RdpStart.SelectedDate ?? DateTime.MinValue).ToString("yyyy-MM-dd") + "'";
                // The end bound gets " 23:59:59" appended so that records stamped at any time on
                // the end day are included. A blank end uses DateTime.MaxValue.
                queryString = queryString + "  and  St_OriginalDate <= '" + (RdpEnd.SelectedDate ?? DateTime.MaxValue).ToString("yyyy-MM-dd") + " 23:59:59'";
                if (TxtFileName.Text.ToString() != "")
                {
                    // Single quotes are doubled so a name containing ' stays inside the LIKE
                    // literal. The % on both sides matches the text anywhere in the file name.
                    queryString = queryString + " and  St_OriginalName like '%" + TxtFileName.Text.ToString().Replace("'", "''") + "%'";
                }
                // A nullable date with no value converts to an empty string, so these checks catch
                // exactly one blank date. The alert is written only after the date conditions have
                // already been appended to queryString.
                if (RdpStart.SelectedDate.ToString() != "" && RdpEnd.SelectedDate.ToString() == "")
                {
                    Response.Write("<script>alert('结束时间段不能为空!')</script>");
                    return;
                }
                if (RdpStart.SelectedDate.ToString() == "" && RdpEnd.SelectedDate.ToString() != "")
                {
                    Response.Write("<script>alert('开始时间段不能为空!')</script>");
                    return;
                }
            }
            catch (Exception errer)// 捕获错误
            {
                string path = Server.MapPath("..\\UserError.txt");// 指定要写入的文件
                using StreamWriter sw = new StreamWriter(path, true, System.Text.Encoding.Unicode);// 指定编码格式
                sw.WriteLine(errer.Message.ToString() + errer.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);//编辑用户信息
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + errer.Message.ToString() + ",请与管理员联系！");// 页面跳转
            }
        }

        // DataBind;
        public void datashow()
        {
            try
            {
                BoundColumn();   
                
                // Whatever queryString holds is passed straight to GetList, and only the first
                // table of the returned DataSet is bound.
                DataSet ds = Original.GetList(queryString);
             
                RgdOriginal.DataSource = ds.Tables[0];
                // Rebind repeats the grid's binding so that paging, sorting and grouping apply to
                // the new data source.
                RgdOriginal.Rebind();
            }
            catch (Exception errer)// 捕获错误
            {
                string path = Server.MapPath("..\\UserError.txt");// 指定要写入的文件
                using StreamWriter sw = new StreamWriter(path, true, System.Text.Encoding.Unicode);// 指定编码格式
                sw.WriteLine(errer.Message.ToString() + errer.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);//编辑用户信息
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + errer.Message.ToString() + ",请与管理员联系！");// 页面跳转
            }
        }

        /// <summary>
        /// The order matters: LoadData has to build the filter before datashow reads it.
        /// </summary>
        protected void BtnSelect_Click(object sender, EventArgs e)
        {
            LoadData();  
            datashow();
        }

        protected void RadAjaxManager1_AjaxRequest(object sender, Telerik.Web.UI.AjaxRequestEventArgs e)
        {
            try 
            {
                // Only the "Rebind" argument refreshes the grid; any other argument does nothing.
                if (e.Argument == "Rebind")
                {
                    LoadData();
                    datashow();
                }
            }
            catch (Exception errer)// 捕获错误
            {
                string path = Server.MapPath("..\\UserError.txt");// 指定要写入的文件
                using StreamWriter sw = new StreamWriter(path, true, System.Text.Encoding.Unicode);// 指定编码格式
                sw.WriteLine(errer.Message.ToString() + errer.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);//编辑用户信息
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + errer.Message.ToString() + ",请与管理员联系！");// 页面跳转
            }
        }

        /// <summary>
        /// Returns one digit from 0 to 8, because the upper bound of Next is exclusive. The digit
        /// is added to the temporary file name.
        /// </summary>
        private string random()
        {
            Random ran = new Random(); //实例化一个随机数
            return ran.Next(0, 9).ToString();
        }

        protected void BtnDownload_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, the handler alerts, rebuilds the filter and stops without
                // downloading.
                if (RgdOriginal.SelectedIndexes.Count == 0)
                {
                    Response.Write("<script>window.alert('请先选择数据,下载失败！')</script>");
                    LoadData();  
                    return;
                }

                string ftemp;//临时文件

                // Only the first selected row is used. Its key is read from DataKeyValues at the
                // item's index within its table.
                id = RgdOriginal.SelectedItems[0].OwnerTableView.DataKeyValues[RgdOriginal.SelectedItems[0].ItemIndex]["St_OriginalId"];//得到文件需要的ID

                ZendaVio.SRMP.EnrolStudents.BLL.Es_Original Originale = new ZendaVio.SRMP.EnrolStudents.BLL.Es_Original();
                // A separate business object loads the single row with that key, including the
                // file bytes.
                DataSet ds = Originale.GetList("St_OriginalId='" + id + "'");

                if (ds.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>window.alert('没用可以下载的数据')</script>");
                    LoadData();  
                    return;
                }
                else
                {
                    // If the St_OriginalFile column holds DBNull, this cast throws and control
                    // goes to the general catch.
                    byte[] blob = (Byte[])ds.Tables[0].Rows[0]["St_OriginalFile"];
                    // GetUpperBound(0) + 1 equals the array length, for example 2048 for a
                    // 2048-byte file. The same value is sent as Content-Length.
                    int len = blob.GetUpperBound(0) + 1;
                    // The name is built from a timestamp to the second, then the millisecond count
                    // (not zero-padded), then one random digit, then the trimmed St_OriginalTemp
                    // value. For example, 12 ms and digit 5 give the timestamp, then "125", then
                    // St_OriginalTemp.
                    ftemp = DateTime.Now.ToString("yyyyMMddHHmmss") + DateTime.Now.Millisecond.ToString() + random() + ds.Tables[0].Rows[0]["St_OriginalTemp"].ToString().Trim();
                    string fileaddress = Server.MapPath("../File/" + ftemp);

                    // FileMode.Create overwrites any existing file with the same name.
                    FileStream fstream = new FileStream(fileaddress, FileMode.Create);
                    BinaryWriter bw = new BinaryWriter(fstream);
                    bw.Write(blob, 0, len);
                    bw.Close();
                    fstream.Close();
                    Response.Clear();
                    Response.ClearHeaders();
                    // With buffering off, the file is streamed out as it is written rather than
                    // held until the end.
                    Response.Buffer = false;
                    Response.ContentType = "application/octet-stream";
                    // The name the browser suggests is St_OriginalName followed by
                    // St_OriginalTemp, not the temporary name used on disk.
                    Response.AppendHeader("Content-Disposition", "attachment;filename=" + ds.Tables[0].Rows[0]["St_OriginalName"].ToString().Trim() + ds.Tables[0].Rows[0]["St_OriginalTemp"].ToString().Trim());
                    Response.AppendHeader("Content-Length", len.ToString());
                    Response.WriteFile(fileaddress);//此句将文件作为输出流直接输出。
                    Response.Flush();
                    // Response.End stops the page by throwing ThreadAbortException. The catch just
                    // below swallows it, so a completed download is not logged and redirected as
                    // an error.
                    Response.End();
                    Response.Close();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                //Response.End 结束下载
            }
            catch (Exception errer)// 捕获错误
            {
                string path = Server.MapPath("..\\UserError.txt");// 指定要写入的文件
                using StreamWriter sw = new StreamWriter(path, true, System.Text.Encoding.Unicode);// 指定编码格式
                sw.WriteLine(errer.Message.ToString() + errer.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + System.DateTime.Now);//编辑用户信息
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + errer.Message.ToString() + ",请与管理员联系！");// 页面跳转

            }
        }

        /// <summary>
        /// The grid's data is set in code and is not kept across postbacks, so grouping, sorting
        /// and paging each rebuild the filter and query again.
        /// </summary>
        protected void RgdOriginal_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            LoadData();
            datashow();
        }

        protected void RgdOriginal_SortCommand(object source, GridSortCommandEventArgs e)
        {
            LoadData();
            datashow();
        }

        protected void RgdOriginal_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            LoadData();
            datashow(); 
        }

        protected void RgdOriginal_DeleteCommand(object source, GridCommandEventArgs e)
        {
            // Deletes the row whose St_OriginalId was clicked, using the shared business object,
            // then reloads. The button column's confirm dialog appears on the client before this
            // event fires.
            Original.Delete(e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["St_OriginalId"].ToString());
            LoadData();
            datashow();
        }
    }
}
