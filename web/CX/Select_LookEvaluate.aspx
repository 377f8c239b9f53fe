<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.CX.Select_LookEvaluate" %>
<!DOCTYPE html>
<html>
<head><title>听课评价</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <asp:Label ID="lblClassName" runat="server" Text="课程名：" /><asp:TextBox ID="txtClassName" runat="server" />
  <asp:Label ID="lblTeacherName" runat="server" Text="开课教师：" /><asp:TextBox ID="txtTeacherName" runat="server" />
  <asp:Button ID="btnSure" runat="server" Text="查询" OnClick="btnSure_Click" />
  <telerik:RadGrid ID="gridShowData" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnPageIndexChanged="gridShowData_PageIndexChanged" OnSortCommand="gridShowData_SortCommand" OnGroupsChanging="gridShowData_GroupsChanging" />
  <asp:Button ID="btnCancel" runat="server" Text="关闭" OnClick="btnCancel_Click" />
</form>
</body>
</html>
