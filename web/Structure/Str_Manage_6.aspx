<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Structure.Str_Manage_6" %>
<!DOCTYPE html>
<html>
<head><title>添加组织类别</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>类别名称：<asp:TextBox ID="txtTypeName" runat="server" /></p>
  <p>类别：<asp:RadioButtonList ID="rbtnAdministrator" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
    <asp:ListItem Text="行政" Value="是" /><asp:ListItem Text="其他" Value="否" /><asp:ListItem Text="教研室" Value="教研室" /></asp:RadioButtonList></p>
  <p>备注：<asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" /></p>
  <asp:Button ID="btnConfirm" runat="server" Text="确定" OnClick="btnConfirm_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
