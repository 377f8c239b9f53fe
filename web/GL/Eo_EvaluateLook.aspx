<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.GL.Eo_EvaluateLook" %>
<!DOCTYPE html>
<html>
<head><title>听课评价</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <asp:Label ID="Label1" runat="server" Text="听课教师：" /><asp:TextBox ID="txtQueryTeacher" runat="server" />
  <asp:Label ID="Label2" runat="server" Text="部门：" /><asp:DropDownList ID="dropDepartment" runat="server" />
  <asp:Label ID="Label3" runat="server" Text="教研室：" /><asp:DropDownList ID="dropGroup" runat="server" />
  <asp:Button ID="btnSure" runat="server" Text="查询" OnClick="btnSure_Click" />
  <telerik:RadGrid ID="grdDataShow" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnSortCommand="grdDataShow_SortCommand" OnPageIndexChanged="grdDataShow_PageIndexChanged" OnGroupsChanging="grdDataShow_OnGroupsChanging" OnSelectedIndexChanged="grdDataShow_SelectedIndexChanged" />
  <asp:Button ID="btnClose" runat="server" Text="关闭" OnClick="btnClose_Click" />
</form>
</body>
</html>
