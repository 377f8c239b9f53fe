<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Reports_8" %>
<!DOCTYPE html>
<html>
<head><title>班级缴费信息</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function openShowDetailWin() {
  var items = $find("grdDataShow").get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择相关数据！"); return; }
  radopen("Eno_Reports_1_1.aspx?ID=" + encodeURIComponent(items[0].getDataKeyValue("St_Exam")), "Detail");
}
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <telerik:RadGrid ID="grdDataShow" runat="server" OnSelectedIndexChanged="grdDataShow_SelectedIndexChanged" OnSortCommand="grdDataShow_SortCommand"
    OnPageIndexChanged="grdDataShow_PageIndexChanged" OnItemUpdated="grdDataShow_ItemUpdated" OnGroupsChanging="grdDataShow_OnGroupsChanging"
    OnExcelMLExportStylesCreated="grdDataShow_ExcelMLExportStylesCreated"><MasterTableView DataKeyNames="St_Exam" /></telerik:RadGrid>
  <asp:Button ID="btnTab1Detail" runat="server" Text="缴费明细" />
  <asp:Button ID="btnTabExport" runat="server" Text="导出" OnClick="btnTabExport_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="关闭" OnClick="btnTab1Export0_Click" />
</form>
</body>
</html>
