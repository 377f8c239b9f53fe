<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Structure.Str_Manage5" %>
<!DOCTYPE html>
<html>
<head><title>组织详细资料</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>组织名称：<asp:Label ID="lblStructureName" runat="server" /></p>
  <p>组织类别：<asp:Label ID="lblOgStructureName" runat="server" /></p>
  <p>成立时间：<asp:Label ID="lblEstablishedTime" runat="server" /></p>
  <p>结束时间：<asp:Label ID="lblEndTime" runat="server" /></p>
  <p>备注：<asp:Label ID="lblRemarks" runat="server" /></p>
  <asp:Button ID="btnCancel" runat="server" Text="关闭" OnClick="btnCancel_Click" />
</form>
</body>
</html>
