<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Reports_3" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>毕业学校统计</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <p><asp:Label ID="lalname" runat="server" /></p>
  <telerik:RadGrid ID="grdDataShow1" runat="server" OnExcelMLExportStylesCreated="grdDataShow1_ExcelMLExportStylesCreated" />
  <asp:Button ID="btnTabExport" runat="server" Text="导出" OnClick="btnTabExport_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="关闭" OnClick="btnTab1Export0_Click" />
</form>
</body>
</html>
