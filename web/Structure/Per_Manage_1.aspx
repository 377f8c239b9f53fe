<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Structure.PersonnelManage" %>
<!DOCTYPE html>
<html>
<head><title>人事管理</title>
<script type="text/javascript">
function refreshGrid() { $find("RadAjaxManager1").ajaxRequest("Rebind"); }
function selectedUser() {
  var items = $find("grdDataShow").get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择相关数据！"); return null; }
  return items[0].getDataKeyValue("Eo_UserId");
}
function openShowDetailWin1() { var id = selectedUser(); if (id) radopen("Per_Manage_2.aspx?Eo_UserId=" + id, "Detail"); }
function openShowDetailWin2() { var id = selectedUser(); if (id) radopen("Per_Manage_3.aspx?Eo_UserId=" + id, "History"); }
function openShowDetailWin3() { radopen("Per_Manage_4.aspx", "Add"); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadStyleSheetManager ID="RadStyleSheetManager1" runat="server" />
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  教工号：<asp:TextBox ID="txtLog" runat="server" />
  教师名称：<asp:TextBox ID="txtName" runat="server" />
  <asp:DropDownList ID="drpStructure" runat="server" Visible="false" AutoPostBack="true" OnSelectedIndexChanged="drpStructure_SelectedIndexChanged" />
  行政部门：<asp:DropDownList ID="drpXStructure" runat="server" />
  在职情况：<asp:DropDownList ID="drpState" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>在职</asp:ListItem><asp:ListItem>退休</asp:ListItem><asp:ListItem>离职</asp:ListItem></asp:DropDownList>
  在编与否：<asp:DropDownList ID="drpZState" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>在编</asp:ListItem><asp:ListItem>不在编</asp:ListItem></asp:DropDownList>
  <asp:Button ID="btnTabConfirm" runat="server" Text="查询" OnClick="btnTabConfirm_Click" />
  <telerik:RadGrid ID="grdDataShow" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnGroupsChanging="grdDataShow_GroupsChanging" OnSelectedIndexChanged="grdDataShow_SelectedIndexChanged" OnSortCommand="grdDataShow_SortCommand"
    OnPageIndexChanged="grdDataShow_PageIndexChanged" OnPageSizeChanged="grdDataShow_PageSizeChanged" OnDeleteCommand="grdDataShow_DeleteCommand" />
  <asp:Button ID="btnTabTeachersDetail" runat="server" Text="教工详细" OnClick="btnTabTeachersDetail_Click" />
  <asp:Button ID="btnTabTransferDetail" runat="server" Text="流动详细" OnClick="btnTabTransferDetail_Click" />
  <asp:Button ID="btnAddTeacher" runat="server" Text="添加教工" OnClick="btnAddTeacher_Click" />
  <p>导入教工（.xls，Sheet1 首行：教工号、教师名称、教师状态、教师编制、备注）：<asp:FileUpload ID="inptFlie" runat="server" />
    <asp:Button ID="btnTabFormFile" runat="server" Text="导入" OnClick="btnTabFormFile_Click" />
    <asp:HyperLink ID="lnkTabFiles" runat="server" NavigateUrl="~/Template/Per_Manage_1.xls" Text="导入模板：教工号、教师名称、教师状态、教师编制、备注" />
    <asp:Button ID="btnTabExportData" runat="server" Text="导出" OnClick="btnTabExportData_Click" /></p>
</form>
</body>
</html>
