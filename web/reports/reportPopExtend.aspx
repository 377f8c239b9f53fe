<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.reports.reportPopExtend" %>
<!DOCTYPE html>
<html>
<head><title>人员月工资报表</title></head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <asp:Button ID="btnExport" runat="server" Text="导出" OnClick="btnExport_Click" />
  <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" />
  <telerik:RadGrid ID="RadDataShow" runat="server" OnExcelMLExportStylesCreated="grdGroup_ExcelMLExportStylesCreated" />
</form>
</body>
</html>
