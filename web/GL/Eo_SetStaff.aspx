<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.GL.Eo_SetStaff" %>
<!DOCTYPE html>
<html>
<head><title>听课教师</title>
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
  <p><asp:Label ID="lblDepartment" runat="server" Text="部门：" /><asp:DropDownList ID="dropDepartment" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dropDepartment_SelectedIndexChanged" />
     <asp:Label ID="lblTeaching" runat="server" Text="教研室：" /><asp:DropDownList ID="dropTeaching" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dropTeaching_SelectedIndexChanged" /></p>
  <table><tr>
    <td><asp:Label ID="lblStaySelect" runat="server" Text="待选教师" /><br /><asp:ListBox ID="lstStaySelect" runat="server" Rows="12" /></td>
    <td><asp:Button ID="btnAdd" runat="server" Text="添加 →" OnClick="btnAdd_Click" /><br /><asp:Button ID="btnDelete" runat="server" Text="← 移除" OnClick="btnDelete_Click" /></td>
    <td><asp:Label ID="lblAlreadySelect" runat="server" Text="已选教师" /><br /><asp:ListBox ID="lstAlreadySelect" runat="server" Rows="12" /></td>
  </tr></table>
  <asp:Button ID="btnCanCel" runat="server" Text="完成" OnClick="btnCanCel_Click" />
</form>
</body>
</html>
