<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.PPM.ZendaVio_SRMP_PPM_2" %>
<!DOCTYPE html>
<html>
<head><title>报修管理</title>
<script type="text/javascript">
function refreshGrid() { $find("RadAjaxManager1").ajaxRequest("Rebind"); }
function openSelectSDetailWin() {
  var items = $find("grdrepairdetail").get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择报修单！"); return; }
  radopen("ZendaVio_SRMP_PPM_3.aspx?Id=" + items[0].getDataKeyValue("tb_repairdetailId"), "Detail");
}
function openSelectRDetailWin() { radopen("ZendaVio_SRMP_PPM_1_2.aspx", "Class"); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  报修时间：<telerik:RadDatePicker ID="dtpStartTime" runat="server" /> 至 <telerik:RadDatePicker ID="dtpEndTime" runat="server" />
  报修部门：<telerik:RadComboBox ID="cbodepartment" runat="server" />
  维修类别：<telerik:RadComboBox ID="cborepairclass" runat="server" />
  回复与否：<telerik:RadComboBox ID="cboreversestate" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></telerik:RadComboBox>
  解决与否：<telerik:RadComboBox ID="cboresolvestate" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></telerik:RadComboBox>
  <asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" />
  <telerik:RadGrid ID="grdrepairdetail" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnGroupsChanging="grdrepairdetail_GroupsChanging" OnPageIndexChanged="grdrepairdetail_PageIndexChanged" OnSortCommand="grdrepairdetail_SortCommand" OnSelectedIndexChanged="grdrepairdetail_SelectedIndexChanged" OnNeedDataSource="grdrepairdetail_NeedDataSource" />
  <asp:Button ID="btnDetail" runat="server" Text="详细" />
  <asp:Button ID="btnClassManage" runat="server" Text="报修类别" />
</form>
</body>
</html>
