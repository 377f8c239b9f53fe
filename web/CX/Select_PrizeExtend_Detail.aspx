<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.CX.Select_PrizeExtend_Detail" %>
<!DOCTYPE html>
<html>
<head><title>发放明细</title>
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
  <p>教工号：<asp:TextBox ID="txtTeacherNo" runat="server" /> 姓名：<asp:TextBox ID="txtTeacherName" runat="server" />
     部门：<asp:DropDownList ID="dropDepartment" runat="server" />
     <asp:Button ID="btnSure" runat="server" Text="查询" OnClick="btnSure_Click" /></p>
  <telerik:RadGrid ID="grdDataShow" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnGroupsChanging="grdDataShow_GroupsChanging" OnPageIndexChanged="grdDataShow_PageIndexChanged" OnSelectedIndexChanged="grdDataShow_SelectedIndexChanged" OnSortCommand="grdDataShow_SortCommand" />
  <asp:Button ID="btnCancel" runat="server" Text="关闭" OnClick="btnCancel_Click" />
</form>
</body>
</html>
