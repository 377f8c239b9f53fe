<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.DepartmentManage.Run_Department_auditUpdate" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>调整</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>教工号：<asp:Label ID="LblTeacherId" runat="server" /></p>
  <p>姓名：<asp:TextBox ID="TxtName" runat="server" /></p>
  <p>金额：<asp:TextBox ID="TxtMoney" runat="server" /></p>
  <asp:Button ID="BtnConfirm" runat="server" Text="确定" OnClick="BtnConfirm_Click" />
  <asp:Button ID="BtnCancel" runat="server" Text="取消" OnClick="BtnCancel_Click" />
</form>
</body>
</html>
