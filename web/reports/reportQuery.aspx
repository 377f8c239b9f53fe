<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.reports.reportQuery" %>
<!DOCTYPE html>
<html>
<head><title>全校公开课报表</title></head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <asp:Button ID="btnExport" runat="server" Text="导出" OnClick="btnExport_Click" />
  <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="Button1_Click" />
  <telerik:RadGrid ID="grdGroup" runat="server" OnExcelMLExportStylesCreated="grdGroup_ExcelMLExportStylesCreated" OnExcelMLExportRowCreated="grdGroup_ExcelMLExportRowCreated" />
</form>
</body>
</html>
