/*
 * Lists repair records in a grid, filtered by a date window, reply state, resolve state,
 * department and repair class. On the first request Page_Load fills the department and class combo
 * boxes, builds the grid columns and loads data. That order matters because DataLoad reads each
 * combo's selected item. Button visibility is then set from permission checks on every request.
 * DataLoad rebuilds the condition string in queryString on each call and binds the business
 * layer's result. Grid events, the query button and an Ajax "Rebind" request all reload through
 * DataLoad.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using ZendaVio.SRMP_PPM.BLL;
using  ZendaVio.SRMP_BLL.BLL;

namespace SRMP.PPM
{
    public class ZendaVio_SRMP_PPM_2 : System.Web.UI.Page
    {
         protected HtmlForm form1;
         protected RadDatePicker dtpStartTime;
         protected RadDatePicker dtpEndTime;
         protected RadComboBox cbodepartment;
         protected RadComboBox cborepairclass;
         protected RadComboBox cboreversestate;
         protected RadComboBox cboresolvestate;
         protected Button btnQuery;
         protected RadGrid grdrepairdetail;
         protected Button btnDetail;
         protected Button btnClassManage;
         protected RadScriptManager RadScriptManager1;
         protected RadWindowManager RadWindowManager1;
         protected RadAjaxManager RadAjaxManager1;

         /// <summary>
         /// Holds the condition string; DataLoad overwrites it on each call rather than appending
         /// to it.
         /// </summary>
         private string queryString = "";
         #region 窗体加载
         protected void Page_Load(object sender, EventArgs e)
         {
             // Without a login entry in session the page alerts, sends the parent window to the
             // login page, and Response.End stops all further processing.
             if (Session["Eo_UserLog"] == null)
             {
                 Response.Write("<script>alert('请先登录！')</script>");
                 Response.Write("<script>window.parent.location='../login.aspx'</script>");
                 Response.End();
             }
             else
             {
                 PublicClass cls = new PublicClass();
                 // The page-level permission key must pass before any setup runs; otherwise the
                 // user is sent to the error page.
                 if (cls.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_2") == false)
                 {
                     Response.Redirect("../PageError.aspx");
                 }
                 else
                 {
                     try
                     {
                         if (!IsPostBack)
                         {
                             // The default window is 15 days either side of the current time, set
                             // only on the first request so user changes survive postbacks.
                             dtpStartTime.DbSelectedDate = System.DateTime.Now.AddDays(-15);
                             dtpEndTime.DbSelectedDate = System.DateTime.Now.AddDays(15);

                             // DataDepartment and Dataclass must run before DataLoad, which reads
                             // SelectedItem on all four combos.
                             DataDepartment();
                             Dataclass();
                             BoundColumn();
                             DataLoad();
                             // Each button calls a page script function and returns false so it
                             // opens a window without posting back; these are assigned only on the
                             // first request.
                             btnClassManage.Attributes["onclick"] = "openSelectRDetailWin(); return false;";
                             btnDetail.Attributes["onclick"] = "openSelectSDetailWin(); return false;";

                         }
                     }
                     catch (Exception ee)
                     {
                         // Same log format as elsewhere: appended UTF-16 entry with message, full
                         // exception, session login value and time, then a separator line and a
                         // redirect carrying the message.
                         string mapPath = Server.MapPath(@"..\\UserError.txt");
                         using StreamWriter sw = new StreamWriter(mapPath, true, Encoding.Unicode);
                         sw.WriteLine(ee.Message.ToString() + ee.ToString() + "---------" + Convert.ToString(Session["Eo_UserLog"])
                         + "--------" + System.DateTime.Now);
                         sw.WriteLine("---------------------------------------------------------------------------------------------------");
                         sw.Close();
                         Response.Redirect("../PageError.aspx?ErrorId=" + ee.Message.ToString() + ",请与管理员联系！");
                     }

                     //查询权限控制
                     this.btnQuery.Visible = cls.PublicMuster(Session["Eo_UserPopedom"].ToString(),"SRMP_ZendaVio_SRMP_PPM_2_btnQuery");

                     this.btnDetail.Visible = cls.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_2_btnDetail");

                     //维修类别
                     this.btnClassManage.Visible = cls.PublicMuster(Session["Eo_UserPopedom"].ToString(), "SRMP_ZendaVio_SRMP_PPM_2_btnClassManage");


                 }
             }
         }
         #endregion

         #region 所需函数
         //绑定字段列
         private void BoundColumn()
         {


             // Each column is added before its properties are set. The record id appears as the
             // first column and is also the row key.
             GridBoundColumn BoundColumn_ID = new GridBoundColumn();//管理号
             this.grdrepairdetail.MasterTableView.Columns.Add(BoundColumn_ID);
             BoundColumn_ID.UniqueName = "tb_repairdetailId";
             BoundColumn_ID.DataField = "tb_repairdetailId";
             BoundColumn_ID.HeaderText = "管理号";


             GridBoundColumn BoundColumn_tb_repairtime = new GridBoundColumn();//报修时间
             this.grdrepairdetail.MasterTableView.Columns.Add(BoundColumn_tb_repairtime);
             BoundColumn_tb_repairtime.UniqueName = "tb_repairtime";
             BoundColumn_tb_repairtime.DataField = "tb_repairtime";
             BoundColumn_tb_repairtime.HeaderText = "报修时间";


             GridBoundColumn BoundColumn_tb_repairdepartment = new GridBoundColumn();//报修部门
             this.grdrepairdetail.MasterTableView.Columns.Add(BoundColumn_tb_repairdepartment);
             BoundColumn_tb_repairdepartment.UniqueName = "tb_repairdepartment";
             // This column displays StructureName, the department name returned by the joined
             // query, while its UniqueName stays tb_repairdepartment.
             BoundColumn_tb_repairdepartment.DataField = "StructureName";
             BoundColumn_tb_repairdepartment.HeaderText = "报修部门";

             GridBoundColumn BoundColumn_tb_repairclass = new GridBoundColumn();//维修类型
             this.grdrepairdetail.MasterTableView.Columns.Add(BoundColumn_tb_repairclass);
             BoundColumn_tb_repairclass.UniqueName = "tb_repairclass";
             BoundColumn_tb_repairclass.DataField = "tb_repairclass";
             BoundColumn_tb_repairclass.HeaderText = "维修类别";


             GridBoundColumn BoundColumn_tb_grade = new GridBoundColumn();//班级
             this.grdrepairdetail.MasterTableView.Columns.Add(BoundColumn_tb_grade);
             BoundColumn_tb_grade.UniqueName = "tb_grade";
             BoundColumn_tb_grade.DataField = "tb_grade";
             BoundColumn_tb_grade.HeaderText = "班级";

             GridBoundColumn BoundColumn_tb_address = new GridBoundColumn();//地点
             this.grdrepairdetail.MasterTableView.Columns.Add(BoundColumn_tb_address);
             BoundColumn_tb_address.UniqueName = "tb_address";
             BoundColumn_tb_address.DataField = "tb_address";
             BoundColumn_tb_address.HeaderText = "地点";

             GridBoundColumn BoundColumn_tb_repairreversestate = new GridBoundColumn();//回复状态
             this.grdrepairdetail.MasterTableView.Columns.Add(BoundColumn_tb_repairreversestate);
             BoundColumn_tb_repairreversestate.UniqueName = "tb_repairreversestate";
             BoundColumn_tb_repairreversestate.DataField = "tb_repairreversestate";
             BoundColumn_tb_repairreversestate.HeaderText = "回复与否";

             GridBoundColumn BoundColumn_tb_repairresolvestate = new GridBoundColumn();//解决状态
             this.grdrepairdetail.MasterTableView.Columns.Add(BoundColumn_tb_repairresolvestate);
             BoundColumn_tb_repairresolvestate.UniqueName = "tb_repairresolvestate";
             BoundColumn_tb_repairresolvestate.DataField = "tb_repairresolvestate";
             BoundColumn_tb_repairresolvestate.HeaderText = "解决与否";


             //指定主键，管理号为主键 
             this.grdrepairdetail.MasterTableView.DataKeyNames = new string[] { "tb_repairdetailId" };


         }

        private void DataDepartment()
        {
            //初始化系部
            Os_OrganizationalStructure DN_Structure = new Os_OrganizationalStructure();
            //通过查询Administrator='是'的主任部门编号，为下面的系部服务
            DataSet dsTemp = DN_Structure.GetList("Administrator='是'");


            //查询系部
            Os_Structure DN_Depart = new Os_Structure();

            // Only the first structure row marked Administrator='是' is used; if there is none,
            // Rows[0] throws and the caller's catch logs it. Departments under it marked
            // History='否' are listed.
            DataSet ds = DN_Depart.GetList("OrganizationalStructureNo='" + dsTemp.Tables[0].Rows[0]["OrganizationalStructureNo"].ToString() + "' and History='否'");


            // The first item "全部", with identical text and value, means no department filter in
            // DataLoad. The list is not cleared first, so it is filled only from the first-request
            // branch.
            RadComboBoxItem itemDepart = new RadComboBoxItem();

            itemDepart.Text = "全部";
            itemDepart.Value = "全部";
            this.cbodepartment.Items.Add(itemDepart);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {

                itemDepart = new RadComboBoxItem();
                // The value holds StructureNo, which DataLoad matches against the StructureNo
                // column; the text shows the name.
                itemDepart.Value = ds.Tables[0].Rows[i]["StructureNo"].ToString();
                itemDepart.Text = ds.Tables[0].Rows[i]["StructureName"].ToString();
                this.cbodepartment.Items.Add(itemDepart);
            }
        }
         private void Dataclass()
         {
             // Clearing first lets the Ajax Rebind handler refill the list without duplicate
             // items.
             this.cborepairclass.Items.Clear();

             PPM_repairclass DN_PPM_repairclass = new PPM_repairclass();
             // A blank condition is passed to fetch every repair class.
             DataSet ds = DN_PPM_repairclass.GetList(" ");

             RadComboBoxItem item = new RadComboBoxItem();
             item.Text = "全部";
             item.Value = "全部";
             this.cborepairclass.Items.Add(item);

             for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
             {
                 item = new RadComboBoxItem();
                 // The value is the class id that DataLoad compares with tb_repairclassId.
                 item.Value = ds.Tables[0].Rows[i]["tb_repairclassId"].ToString();
                 item.Text = ds.Tables[0].Rows[i]["tb_repairclass"].ToString();
                 this.cborepairclass.Items.Add(item);

             }
         }


        private void DataLoad()
         {
             // The condition always starts with the date range. Empty pickers become 0001-01-01
             // and 9999-12-31, so an open end still gives a complete range.
             queryString = "  tb_repairtime >= '" + (dtpStartTime.SelectedDate ?? DateTime.MinValue).ToString("yyyy-MM-dd") + "' and tb_repairtime <= '" + (dtpEndTime.SelectedDate ?? DateTime.MaxValue).ToString("yyyy-MM-dd") + "'";

            // A filter is added only when the selected item's text is not "全部". Reply and resolve
            // states match on the trimmed combo text with single quotes doubled, while department
            // and class match on SelectedValue.
            if (cboreversestate.SelectedItem.Text != "全部")
            {
                queryString = queryString + "and tb_repairreversestate = '" + cboreversestate.Text.Trim().Replace("'", "''") + "'";
            }

            if (cboresolvestate.SelectedItem.Text != "全部")
            {
                queryString = queryString +" and tb_repairresolvestate = '" + cboresolvestate.Text.Trim().Replace("'", "''") + "'";
            }

            if (cbodepartment.SelectedItem.Text != "全部")
            {
                queryString = queryString + " and StructureNo = '" + cbodepartment.SelectedValue.Replace("'", "''") + "'";
            }

            if (cborepairclass.SelectedItem.Text != "全部")
            {
                queryString = queryString + " and tb_repairclassId = '" + cborepairclass.SelectedValue.Replace("'", "''") + "'";
            }
      
             //在repairdetail里加入query,主要为了加入联表来查询STructureName，即系部
             PPM_repairdetail DN_PPM_repairdetail = new PPM_repairdetail();
             // With only a department of value 12 chosen, the condition reads the date range
             // followed by and StructureNo = '12'.
             DataSet ds = DN_PPM_repairdetail.GetList1(queryString);

             this.grdrepairdetail.DataSource = ds.Tables[0];

             this.grdrepairdetail.Rebind();
            
    }


#endregion

         #region 隐藏
        //分组
         protected void grdrepairdetail_GroupsChanging(object source, Telerik.Web.UI.GridGroupsChangingEventArgs e)
         {
             // The grid is bound by DataSource plus Rebind, so grouping, paging, selection and
             // sorting each call DataLoad again to have rows.
             DataLoad();
         }
        //翻页
         protected void grdrepairdetail_PageIndexChanged(object source, Telerik.Web.UI.GridPageChangedEventArgs e)
         {
             DataLoad();
            
         }
         protected void grdrepairdetail_SelectedIndexChanged(object sender, EventArgs e)
         {
             DataLoad();
            
         }
        //排序
         protected void grdrepairdetail_SortCommand(object source, Telerik.Web.UI.GridSortCommandEventArgs e)
         {
             DataLoad();
          
         }
        #endregion
       
        protected void btnQuery_Click(object sender, EventArgs e)
        {
             // Reloads with whatever dates and combo selections are current.
             DataLoad();
        }

        protected void grdrepairdetail_NeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            
        }


        #region RAD控件事件
         //new,edit,delete时重新绑定
        protected void RadAjaxManager1_AjaxRequest(object sender, Telerik.Web.UI.AjaxRequestEventArgs e)
        {
            // "Rebind" refills the class combo before reloading, so both the class list and the
            // grid reflect current data; other arguments are ignored.
            if (e.Argument == "Rebind")
            {
                Dataclass();
                DataLoad();
            }

        }

        #endregion
         
    }
}
