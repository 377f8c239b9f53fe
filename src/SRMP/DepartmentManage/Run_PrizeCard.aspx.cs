/*
 * Lists prize card records in a Telerik grid, filters them, deletes them and exports them to an
 * Excel file. Page_Load checks the login session and the permission keys through
 * PublicClass.PublicMuster on each request. On the first load it then builds the grid columns and
 * fills the card type and department lists before binding. chaxun turns the filter controls into a
 * SQL condition fragment held in queryString, which datashow and btnEduce_Click append to
 * State='是' before calling GetfiveResult. Because the grid's DataSource is set by hand, every grid
 * event handled here and the Rebind AJAX request go back through datashow.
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
using System.Xml.Linq;
using System.IO;
using System.Reflection;
using Microsoft.Office.Interop.Excel;
using ZendaVio.SRMP_BLL.BLL;
using ZendaVio.SRMP_BLL.Tool;
using Telerik.Web.UI;
using Model = ZendaVio.SRMP_BLL.Model;

namespace SRMP.DepartmentManage
{
    public partial class Run_PrizeCard : System.Web.UI.Page
    {
        #region START
        /// <summary>
        /// Business-layer objects shared by the methods below: card queries and deletes prize
        /// cards, cardlei supplies the card types, and Structure and teacher supply the
        /// organizational rows behind the department list.
        /// </summary>
        Pe_PrizeCard card = new Pe_PrizeCard();
        Model.Pe_PrizeCard modelcard = new Model.Pe_PrizeCard();
        Os_Structure teacher = new Os_Structure();
        Model.Os_Structure modelcher = new Model.Os_Structure();
        Os_User user = new Os_User();
        Model.Os_User modeluser = new Model.Os_User();
        Pe_CardType cardlei = new Pe_CardType();
        Model.Pe_CardType modellei = new Model.Pe_CardType();
        Os_OrganizationalStructure Structure = new Os_OrganizationalStructure();
        Model.Os_OrganizationalStructure modelture = new Model.Os_OrganizationalStructure();
        /// <summary>
        /// SQL condition fragment built by chaxun; each part begins with "and" so it can follow the
        /// State='是' condition directly. It lives on the page instance, so it starts empty on each
        /// request.
        /// </summary>
        string queryString = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a login session the script alerts, moves the parent window to the login
            // page, and Response.End stops the request so nothing below runs.
            if (Session["Eo_UserLog"] == null)
            {
                Response.Write("<script>alert('请先登录！')</script>");
                Response.Write("<script>window.parent.location='../login.aspx'</script>"); 
                Response.End();
               
            }
            else
            {
                PublicClass pbcs=new PublicClass ();
                 // The page key must appear in the permission string kept in session, or the user
                 // is redirected to the error page; each button below is then made visible only if
                 // its own key is granted.
                 bool isExit = pbcs.PublicMuster(Session["Eo_UserPopedom"].ToString(),"SRMP_Run_PrizeCard");
                    if (isExit == false)//判断是否存在该按钮的权限
                    {
                        Response.Redirect("../PageError.aspx");
                    }
                    else
                    {
                            btnSure.Visible = pbcs.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_btnSure");
                            btnDetail.Visible = pbcs.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_btnDetail");
                            btnCardType.Visible = pbcs.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_btnCardType");
                            btnPrizeType.Visible = pbcs.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_btnPrizeType");
                            btnInsert.Visible = pbcs.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_btnInsert");
                            btnEduce.Visible = pbcs.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_Run_PrizeCard_btnEduce");
                       
                try
                {
                    // Setup runs on the first load only; on postbacks the grid keeps its
                    // programmatic columns and the drop-down lists keep their items through view
                    // state.
                    if (!IsPostBack)
                    {
                        // These buttons call client script functions and return false, so a click
                        // never posts the page back.
                        this.btnDetail.Attributes["onclick"] = "openSelectReceiversWin();return false;";
                        this.btnCardType.Attributes["onclick"] = "openSelectRDetailWin();return false;";
                        this.btnPrizeType.Attributes["onclick"] = "openSelectaADetailWin();return false;";
                        this.btnInsert.Attributes["onclick"] = "openSelectBDetailWin();return false;";
                        boundcolumn();
                        dropdepartment();
                        dropcardtype();
                        datashow();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure during setup, for example dropdepartment finding no structure
                    // marked '是', is appended with the logged-in user and the time to
                    // UserError.txt one folder up, and the user is redirected to the error page
                    // with the message in the query string.
                    string content = Server.MapPath("..\\UserError.txt");
                    using StreamWriter sw = new StreamWriter(content, true, System.Text.Encoding.Unicode);
                    sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                    sw.WriteLine("---------------------------------------------------------------------------------------------------");
                    sw.Close();
                    Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
                }
                    }
            }
        }
        /// <summary>
        /// Adds seven data columns in display order, then a delete button column. Each column is
        /// put into the collection before its properties are set, which Telerik grids need so that
        /// programmatic columns keep their settings in view state across postbacks. The DataField
        /// names must match the column names returned by GetfiveResult.
        /// </summary>
        private void boundcolumn()
        {
            GridBoundColumn boundcolumn5 = new GridBoundColumn();//教工号
            this.grdDataShow.MasterTableView.Columns.Add(boundcolumn5);
            boundcolumn5.UniqueName = "TeachersNo";
            boundcolumn5.DataField = "TeachersNo";
            boundcolumn5.HeaderText = "教工号";

            GridBoundColumn boundcolumn1 = new GridBoundColumn();//教工姓名
            this.grdDataShow.MasterTableView.Columns.Add(boundcolumn1);
            boundcolumn1.UniqueName = "Eo_UserName";
            boundcolumn1.DataField = "Eo_UserName";
            boundcolumn1.HeaderText = "教工姓名";

            GridBoundColumn boundcolumn2 = new GridBoundColumn();//卡类别
            this.grdDataShow.MasterTableView.Columns.Add(boundcolumn2);
            boundcolumn2.UniqueName = "TypeName";
            boundcolumn2.DataField = "TypeName";
            boundcolumn2.HeaderText = "卡类别";

            GridBoundColumn boundcolumn3 = new GridBoundColumn();//卡号
            this.grdDataShow.MasterTableView.Columns.Add(boundcolumn3);
            boundcolumn3.UniqueName = "CardNo";
            boundcolumn3.DataField = "CardNo";
            boundcolumn3.HeaderText = "卡号";

            GridBoundColumn boundcolumn4 = new GridBoundColumn();//部门
            this.grdDataShow.MasterTableView.Columns.Add(boundcolumn4);
            boundcolumn4.UniqueName = "StructureName";
            boundcolumn4.DataField = "StructureName";
            boundcolumn4.HeaderText = "部门名称";

            GridBoundColumn boundcolumn6 = new GridBoundColumn();//在编
            this.grdDataShow.MasterTableView.Columns.Add(boundcolumn6);
            boundcolumn6.UniqueName = "Eo_UserWeave";
            boundcolumn6.DataField = "Eo_UserWeave";
            boundcolumn6.HeaderText = "在编与否";

            GridBoundColumn boundcolumn7 = new GridBoundColumn();//在职状态
            this.grdDataShow.MasterTableView.Columns.Add(boundcolumn7);
            boundcolumn7.UniqueName = "Eo_UserState";
            boundcolumn7.DataField = "Eo_UserState";
            boundcolumn7.HeaderText = "在职状态";


            GridButtonColumn btn_del = new GridButtonColumn();
            // AddAt at the current column count places the delete column after the seven data
            // columns.
            this.grdDataShow.MasterTableView.Columns.AddAt(this.grdDataShow.Columns.Count, btn_del);
            btn_del.ButtonType = GridButtonColumnType.ImageButton;
            // CommandName Delete routes the click to grdDataShow_DeleteCommand once the user
            // confirms in a RadWindow dialog.
            btn_del.CommandName = "Delete";
            btn_del.HeaderText = "删除";
            btn_del.ConfirmDialogType = GridConfirmDialogType.RadWindow;
            btn_del.ConfirmText = "您是否真的要进行删除？";
            btn_del.ConfirmTitle = "删除成功";
            btn_del.UniqueName = "Delete"; 
            // DataKeyNames keeps each row's Id so grdDataShow_DeleteCommand can read back which
            // card was clicked.
            this.grdDataShow.MasterTableView.DataKeyNames = new string[] { "Id" };
        }
         /// <summary>
         /// Rebuilds the filter and rebinds the grid from the first table of the result; only rows
         /// with State '是' are shown, narrowed further by whatever chaxun added.
         /// </summary>
         public void datashow()
        {
            chaxun();
            DataSet ds = card.GetfiveResult("State='是'" + queryString);//初始化数据
            grdDataShow.DataSource = ds.Tables[0];
            grdDataShow.Rebind();
        }

        protected void btnSure_Click(object sender, EventArgs e)
        {
            datashow();
        }

        /// <summary>
        /// Adds one condition for each filter that is set: the three drop-down lists are skipped
        /// when '全部' is selected and the three text boxes when empty. Example: with card type value
        /// T01 and teacher number 1002 and everything else unset, queryString becomes "and
        /// T9.TypeNo like '%T01%' and TeachersNo like '%1002%'".
        /// </summary>
        private void chaxun()
        {
            try
            {
                if (dropCardType.SelectedValue != "全部")
                {
                    // On a DropDownList, Text returns the selected value, so the filter matches
                    // TypeNo rather than the shown type name. Single quotes are doubled so a typed
                    // value stays inside the SQL string literal. This branch assigns rather than
                    // appends, so it has to stay first or it would overwrite the earlier parts.
                    queryString = "and  T9.TypeNo like '%" + dropCardType.Text.ToString().Replace("'", "''") + "%'";
                    }
                if (dropDepartment.SelectedValue != "全部")
                {
                    queryString = queryString + " and  StructureNo like '%" + dropDepartment.Text.ToString().Replace("'", "''") + "%'";
                }
                if (dropWeave.SelectedValue != "全部")
                {
                    // The staffing filter compares exactly, while the other fields use substring
                    // LIKE matches.
                    queryString = queryString + " and  Eo_UserWeave ='" + dropWeave.Text.ToString().Replace("'", "''") + "'";
                }
                if (txtTeacherNo.Text.ToString() != "")
                {
                    queryString = queryString + " and TeachersNo like '%" + txtTeacherNo.Text.ToString().Replace("'", "''") + "%'";
                }
                if (txtTeacherName.Text.ToString() != "")
                {
                    queryString = queryString + " and Eo_UserName like '%" + txtTeacherName.Text.ToString().Replace("'", "''") + "%'";
                }
                if (txtCardNum.Text.ToString() != "")
                {
                    queryString = queryString + " and  CardNo like '%" + txtCardNum.Text.ToString().Replace("'", "''") + "%'";
                }


            }
            catch (Exception ex)
            {
                string content = Server.MapPath("..\\UserError.txt");
                using StreamWriter sw = new StreamWriter(content, true, System.Text.Encoding.Unicode);
                sw.WriteLine(ex.Message.ToString() + ex.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"]) + "--------" + DateTime.Now);
                sw.WriteLine("---------------------------------------------------------------------------------------------------");
                sw.Close();
                Response.Redirect("../PageError.aspx?ErrorId=" + ex.Message.ToString() + ",请与管理员联系！");
            }
        
        }

        /// <summary>
        /// Refills the card type list. It starts with '全部' as both text and value, which chaxun
        /// treats as no filter, then adds one item per returned row with TypeNo as value and
        /// TypeName as text. Clearing first keeps repeated calls from the Rebind request from
        /// duplicating items.
        /// </summary>
        protected void dropcardtype()
        {
            {
                dropCardType.Items.Clear();
                dropCardType.Items.Add("全部");
                DataSet ds1 = cardlei.GetList("");
                ListItem aitem = new ListItem();
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    aitem = new ListItem();
                    aitem.Value = ds1.Tables[0].Rows[i]["TypeNo"].ToString();
                    aitem.Text = ds1.Tables[0].Rows[i]["TypeName"].ToString();
                    dropCardType.Items.Add(aitem);   
                }
            }
        }

        /// <summary>
        /// Takes the first Os_OrganizationalStructure row marked Administrator='是' and lists its
        /// Os_Structure rows with History='否', using StructureNo as the value chaxun filters on. If
        /// no row is marked '是', Rows[0] throws and Page_Load's catch handles it. Str_Manage_6
        /// refuses to add a '是' category when one already exists, and Str_Manage_7 creates
        /// structures with History '否' so they appear here.
        /// </summary>
        protected void dropdepartment()
        {
            dropDepartment.Items.Clear();
            DataSet ds = Structure.GetList("Administrator='是'");
            DataSet ds1 = teacher.GetList("OrganizationalStructureNo='" + ds.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString() + "' and History='否'");
            ListItem aitem = new ListItem();
                  aitem.Value =  "全部";
                  aitem.Text = "全部";
                  dropDepartment.Items.Add(aitem);
            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
            {
                aitem = new ListItem();
                aitem.Value = ds1.Tables[0].Rows[i]["StructureNo"].ToString();
                aitem.Text = ds1.Tables[0].Rows[i]["StructureName"].ToString();
                dropDepartment.Items.Add(aitem);   
            }
        }
	
        #endregion

        /// <summary>
        /// The grid has no data source of its own, so after a selection, update, grouping, paging
        /// or sorting event the rows are fetched again with the current filters and rebound.
        /// </summary>
        protected void grdDataShow_SelectedIndexChanged(object sender, EventArgs e)
        {
            datashow();
        }

        protected void grdDataShow_ItemUpdated(object source, GridUpdatedEventArgs e)
        {
            datashow();
        }

        protected void grdDataShow_OnGroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            datashow();
        }

        protected void grdDataShow_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            datashow();
        }

        protected void grdDataShow_SortCommand(object source, GridSortCommandEventArgs e)
        {
            datashow();
        }

        /// <summary>
        /// Client script can send an AJAX request with the argument Rebind; the card type list and
        /// the grid are both reloaded, so newly added types and cards show up without a full page
        /// reload.
        /// </summary>
        protected void RadAjaxManager1_AjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            if (e.Argument == "Rebind")
            {
                dropcardtype();
                datashow();
            }
        }
        
        /// <summary>
        /// Exports the same filtered rows as the grid to an .xls file through Excel automation and
        /// sends it as a download; chaxun runs first so queryString reflects the current filter
        /// controls.
        /// </summary>
        protected void btnEduce_Click(object sender, EventArgs e)
        {
            chaxun();
            Microsoft.Office.Interop.Excel.ApplicationClass exApp = new Microsoft.Office.Interop.Excel.ApplicationClass();

            Microsoft.Office.Interop.Excel.WorkbookClass exBook = (Microsoft.Office.Interop.Excel.WorkbookClass)exApp.Workbooks.Add(System.Reflection.Missing.Value);

            ZendaVio.SRMP_BLL.BLL.Pe_PrizeCard card = new ZendaVio.SRMP_BLL.BLL.Pe_PrizeCard();
            ZendaVio.SRMP_BLL.Model.Pe_PrizeCard Model = new ZendaVio.SRMP_BLL.Model.Pe_PrizeCard();
            DataSet ds = card.GetfiveResult(" State ='是'"+queryString);
        
            // Removing the key and code columns leaves the display columns in the order the header
            // row below expects.
            ds.Tables[0].Columns.Remove("Id");
            ds.Tables[0].Columns.Remove("TypeNo");
            ds.Tables[0].Columns.Remove("StructureNo");
            // Row 1 holds the headers; Excel cell indexes start at 1.
            exApp.Cells[1, 1] = "教工号";
            exApp.Cells[1, 2] = "教工姓名";
            exApp.Cells[1, 3] = "卡类别";
            exApp.Cells[1, 4] = "卡号";
            exApp.Cells[1, 5] = "部门名称";
            exApp.Cells[1, 6] = "在编与否";
            exApp.Cells[1, 7] = "在职状态";
            exApp.Cells[1, 8] = "备注";
            // Table row i-1 goes to sheet row i+1 below the headers and table column j-1 to sheet
            // column j, so the first record's first field lands in cell (2, 1). The leading
            // apostrophe makes Excel keep each value as text, so numbers such as card numbers keep
            // their leading zeros.
            for (int i = 1; i <= ds.Tables[0].Rows.Count; i++)
            {
                for (int j = 1; j <= ds.Tables[0].Columns.Count; j++)
                {
                    exApp.Cells[i + 1, j] = "'" + ds.Tables[0].Rows[i - 1][j - 1].ToString();

                }
            }

            string fileExtend = ".xls";
            // The name is the current time as yyyyMMddHHmmss followed by the millisecond count,
            // which has one to three digits, then .xls.
            string newFileName = DateTime.Now.ToString("yyyyMMddHHmmss") + DateTime.Now.Millisecond + fileExtend;
            string path = Server.MapPath("../File/" + newFileName);

            // Marking the workbook saved lets Close run without a save prompt; SaveCopyAs is what
            // writes the file to disk.
            exBook.Saved = true;
            exApp.ActiveWorkbook.SaveCopyAs(path);
            exBook.Close(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            exApp.Quit();
            // The file goes out as a binary attachment with a UTF-8 URL-encoded name and a length
            // read from disk, and Response.End then stops the request.
            Response.ClearHeaders();
            Response.Buffer = false;
            Response.ContentType = "application/octet-stream";
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(newFileName, System.Text.Encoding.UTF8));
            Response.AppendHeader("Content-Length", new FileInfo(path).Length.ToString());
            Response.WriteFile(Server.MapPath("../File/" + newFileName));
            Response.Flush();
            Response.Close();
            Response.End();




            datashow();
        }
        /// <summary>
        /// Reads the clicked row's Id from DataKeyValues, deletes that card and rebinds so the row
        /// disappears.
        /// </summary>
        protected void grdDataShow_DeleteCommand(object source, GridCommandEventArgs e)
        {
            card.Delete(e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["Id"].ToString());
            datashow();
        }
    }
}
