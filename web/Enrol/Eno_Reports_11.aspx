<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Reports_11" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>学生信息</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function openSelectBDetailWin() {
  var items = $find("grdDataShow").get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择相关数据！"); return; }
  radopen("Eno_Reports_1_0.aspx?ID=" + items[0].getDataKeyValue("St_StudentId"), "Detail");
}
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <p><asp:Label ID="lalname" runat="server" /></p>
  <telerik:RadGrid ID="grdDataShow" runat="server" OnExcelMLExportStylesCreated="grdDataShow_ExcelMLExportStylesCreated"><MasterTableView DataKeyNames="St_StudentId" /></telerik:RadGrid>
  <asp:Button ID="btnTab1Detail" runat="server" Text="详细信息" />
  <asp:Button ID="btnTabExport" runat="server" Text="导出" OnClick="btnTabExport_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="关闭" OnClick="btnTab1Export0_Click" />
</form>
</body>
</html>
