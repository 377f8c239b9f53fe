<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.CX.Select_DepartmentPeople" %>
<!DOCTYPE html>
<html>
<head><title>部门人员</title></head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <asp:Label ID="lblTeacherNo" runat="server" Text="教工号：" /><asp:TextBox ID="txtTeacherNo" runat="server" />
  <asp:Label ID="lblTeacherName" runat="server" Text="姓名：" /><asp:TextBox ID="txtTeacherName" runat="server" />
  <asp:Label ID="lblWeave" runat="server" Text="编制：" /><asp:DropDownList ID="dropWeave" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>在编</asp:ListItem><asp:ListItem>不在编</asp:ListItem></asp:DropDownList>
  <asp:Button ID="btnSure" runat="server" Text="查询" OnClick="brnSure_Click" />
  <telerik:RadGrid ID="grdDataShow" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnSortCommand="grdDataShow_SortCommand" OnGroupsChanging="grdDataShow_GroupsChanging" OnPageIndexChanged="grdDataShow_PageIndexChanged" />
  <asp:Button ID="btnImport" runat="server" Text="导出" OnClick="btnImport_Click" />
</form>
</body>
</html>
