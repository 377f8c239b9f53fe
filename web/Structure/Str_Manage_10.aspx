<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Structure.Str_Manage_10" %>
<!DOCTYPE html>
<html>
<head><title>职位管理</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" />
  <p>组织类别：<asp:DropDownList ID="dropStrType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dropStrType_SelectedIndexChanged" /></p>
  <p>职位名称：<asp:TextBox ID="txtAddJob" runat="server" /> <asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" /></p>
  <p><asp:ListBox ID="lstSelectedJob" runat="server" Rows="10" /> <asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" /></p>
  <asp:Button ID="btnCancel" runat="server" Text="关闭" OnClick="btnCancel_Click" />
</form>
</body>
</html>
