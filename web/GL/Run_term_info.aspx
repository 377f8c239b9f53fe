<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.GL.Run_term_info" %>
<!DOCTYPE html>
<html>
<head><title>学期设置</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <p><asp:Label ID="lblYear" runat="server" Text="学期名称：" /><asp:TextBox ID="txtTerm" runat="server" /></p>
  <p>状态：<asp:DropDownList ID="dropState" runat="server"><asp:ListItem Value="1" Text="开" /><asp:ListItem Value="0" Text="关" /></asp:DropDownList></p>
  <p>开始时间：<telerik:RadDatePicker ID="rdpTimeS" runat="server" />　结束时间：<telerik:RadDatePicker ID="rdpTimeD" runat="server" /></p>
  <asp:Button ID="btnConfirm" runat="server" Text="确定" OnClick="btnConfirm_Click" />
  <asp:Button ID="btnOut" runat="server" Text="取消" OnClick="btnOut_Click" />
</form>
</body>
</html>
