<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Structure.Per_Manage_4" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>添加教工</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <p>教工号：<asp:TextBox ID="txtLog" runat="server" />　教工姓名：<asp:TextBox ID="txtName" runat="server" /></p>
  <p>在职情况：<asp:DropDownList ID="drpState" runat="server"><asp:ListItem>在职</asp:ListItem><asp:ListItem>退休</asp:ListItem><asp:ListItem>离职</asp:ListItem></asp:DropDownList>
     在编与否：<asp:DropDownList ID="drpZState" runat="server"><asp:ListItem>在编</asp:ListItem><asp:ListItem>不在编</asp:ListItem></asp:DropDownList></p>
  <p>备注：<telerik:RadTextBox ID="txtRemarks" runat="server" TextMode="MultiLine" /></p>
  <asp:Button ID="btnConfirm" runat="server" Text="确定" OnClick="btnConfirm_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
