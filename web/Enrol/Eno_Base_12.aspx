<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Base_12" %>
<!DOCTYPE html>
<html>
<head><title>添加班级</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>年度：<asp:DropDownList ID="DropClYear" runat="server" /></p>
  <p>班级：<asp:TextBox ID="TxtClassName" runat="server" /></p>
  <p>备注：<asp:TextBox ID="TxtNotes" runat="server" /></p>
  <asp:Button ID="BtnConfirm" runat="server" Text="确定" OnClick="BtnConfirm_Click" />
  <asp:Button ID="BtnCancel" runat="server" Text="取消" OnClick="btnTab1Confirm1_Click" />
</form>
</body>
</html>
