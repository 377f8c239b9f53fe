<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.DepartmentManage.Run_PrizeCard_PrizeType" %>
<!DOCTYPE html>
<html>
<head><title>奖金类别</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>奖金类别：<asp:TextBox ID="txtAddPrize" runat="server" /><asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" /></p>
  <p><asp:ListBox ID="lstPrizeType" runat="server" Rows="10" /></p>
  <asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="关闭" OnClick="btnCancel_Click" />
</form>
</body>
</html>
