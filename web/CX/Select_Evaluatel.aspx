<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.CX.Select_Evaluatel" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>公开课查询</title>
<script type="text/javascript">
function openShowDetailWin1() {
  var items = $find("grdDataShow").get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择相关数据！"); return; }
  radopen("../GL/Eo_EvaluateLook.aspx?Eo_OpenDivisionId=" + items[0].getDataKeyValue("Eo_OpenDivisionId"), "Look");
}
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadStyleSheetManager ID="RadStyleSheetManager1" runat="server" />
  <telerik:RadScriptManager ID="ScriptManager1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <p><asp:Label ID="lblQueryClass" runat="server" Text="课程名：" /><asp:TextBox ID="txtQueryClass" runat="server" />
     <asp:Label ID="lblQueryTeacher" runat="server" Text="开课教师：" /><asp:TextBox ID="txtQueryTeacher" runat="server" />
     <asp:Label ID="lblGroup" runat="server" Text="教研室：" /><asp:DropDownList ID="dropGroup" runat="server" />
     <asp:Label ID="lblDepartment" runat="server" Text="部门：" /><asp:DropDownList ID="dropDepartment" runat="server" /></p>
  <p><asp:Label ID="Label1" runat="server" Text="课序：" /><asp:DropDownList ID="dropClassNum" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>1-2节</asp:ListItem><asp:ListItem>3-4节</asp:ListItem><asp:ListItem>5-6节</asp:ListItem><asp:ListItem>7-8节</asp:ListItem><asp:ListItem>9-10节</asp:ListItem></asp:DropDownList>
     <asp:Label ID="lblClassType" runat="server" Text="类别：" /><asp:DropDownList ID="dropDivisionType" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>公开课</asp:ListItem><asp:ListItem>示范课</asp:ListItem><asp:ListItem>观摩课</asp:ListItem></asp:DropDownList>
     <asp:Label ID="lblStartTime" runat="server" Text="开课时间：" /><telerik:RadDatePicker ID="dtpStartTime" runat="server" />
     <asp:Label ID="lblEndTime" runat="server" Text="至" /><telerik:RadDatePicker ID="dtpEndTime" runat="server" />
     <asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" /></p>
  <telerik:RadGrid ID="grdDataShow" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnSortCommand="grdDataShow_SortCommand" OnPageIndexChanged="grdDataShow_PageIndexChanged" OnGroupsChanging="grdDataShow_GroupsChanging" />
  <asp:Button ID="btnClass" runat="server" Text="下载课件" OnClick="btnClass_Click" />
  <asp:Button ID="btnTeachingPlan" runat="server" Text="下载教案" OnClick="btnTeachingPlan_Click" />
  <asp:Button ID="btnkan" runat="server" Text="查看" />
</form>
</body>
</html>
