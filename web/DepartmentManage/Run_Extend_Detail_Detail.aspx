<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.DepartmentManage.Run_Extend_Detail_Detail" %>
<!DOCTYPE html>
<html>
<head><title>人员明细</title>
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
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <p>教工号：<asp:TextBox ID="TxtUserLog" runat="server" /> 姓名：<asp:TextBox ID="TxtUserName" runat="server" />
     <asp:Button ID="BtnSearch" runat="server" Text="查询" OnClick="BtnSearch_Click" /></p>
  <telerik:RadGrid ID="RgD_Detail" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnSortCommand="RgD_Detail_SortCommand" OnPageIndexChanged="RgD_Detail_PageIndexChanged" OnGroupsChanging="RgD_Detail_GroupsChanging" />
  <asp:Button ID="BtnCacel" runat="server" Text="关闭" OnClick="BtnCacel_Click" />
</form>
</body>
</html>
