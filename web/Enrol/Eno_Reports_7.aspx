<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Reports_7" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>报表</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <asp:XmlDataSource ID="St_1" runat="server" DataFile="~/Enrol/St_1.xml" />
  <telerik:RadGrid ID="RadGrid1" runat="server" DataSourceID="St_1" />
  <asp:Button ID="btnTab4Export" runat="server" Text="导出" />
  <asp:Button ID="btnTab1Export0" runat="server" Text="关闭" OnClick="btnTab1Export0_Click" />
</form>
</body>
</html>
