<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Base_13" %>
<!DOCTYPE html>
<html>
<head><title>班级</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>班级：<asp:TextBox ID="TxtClassName" runat="server" /></p>
  <p>状态：<asp:RadioButtonList ID="RadBtnState" runat="server" RepeatLayout="Flow"><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></asp:RadioButtonList></p>
  <p>备注：<asp:TextBox ID="TxtNotes" runat="server" /></p>
  <asp:Button ID="BtnConfirm" runat="server" Text="确定" OnClick="BtnConfirm_Click" />
  <asp:Button ID="BtnCancel" runat="server" Text="取消" OnClick="btnTab1Confirm1_Click" />
</form>
</body>
</html>
