<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Structure.Per_Manage_3" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>流动详细</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  组织类别：<asp:DropDownList ID="drpStructure" runat="server" />
  是否历史：<asp:DropDownList ID="drpTime" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></asp:DropDownList>
  <asp:Button ID="btnConfirm" runat="server" Text="查询" OnClick="btnConfirm_Click" />
  <telerik:RadGrid ID="grdDataShow" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnGroupsChanging="grdDataShow_GroupsChanging" OnPageIndexChanged="grdDataShow_PageIndexChanged" OnPageSizeChanged="grdDataShow_PageSizeChanged"
    OnSelectedIndexChanged="grdDataShow_SelectedIndexChanged" OnSortCommand="grdDataShow_SortCommand" />
  <asp:Button ID="btnCancel" runat="server" Text="关闭" OnClick="btnCancel_Click" />
</form>
</body>
</html>
