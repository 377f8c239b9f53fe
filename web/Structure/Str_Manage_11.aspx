<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Structure.Str_Manage_11" %>
<!DOCTYPE html>
<html>
<head><title>组织人员</title>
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
  <asp:Label ID="Label1" runat="server" Text="教工号：" /><asp:TextBox ID="txtTeacherNo" runat="server" />
  <asp:Label ID="Label2" runat="server" Text="教工姓名：" /><asp:TextBox ID="txtTeacherName" runat="server" />
  <asp:Button ID="btnSelect" runat="server" Text="查询" OnClick="btnSelect_Click" />
  <telerik:RadGrid ID="grdDataShow" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnPageIndexChanged="grdDataShow_PageIndexChanged" OnSortCommand="grdDataShow_SortCommand" OnGroupsChanging="grdDataShow_GroupsChanging" />
  <asp:Button ID="btnCancel" runat="server" Text="关闭" OnClick="btnCancel_Click" />
</form>
</body>
</html>
