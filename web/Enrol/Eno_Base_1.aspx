<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Base_1" %>
<!DOCTYPE html>
<html>
<head><title>招生基础数据</title>
<script type="text/javascript">
function refreshGrid() { $find("RadAjaxManager1").ajaxRequest("Rebind"); }
function CloseAndRebind() { refreshGrid(); }
function listKey(list) {
  var l = document.getElementById(list);
  if (l.selectedIndex < 0) { alert("请先选择相关数据！"); return null; }
  return l.options[l.selectedIndex].value;
}
function gridKey(grid, key) {
  var items = $find(grid).get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择相关数据！"); return null; }
  return items[0].getDataKeyValue(key);
}
function openKeyed(page, name, key) { if (key) radopen(page + key, name); }
function openShowDetailWin() { radopen("Eno_Base_2.aspx", "Specialtys"); }
function openShowDetailWin1() { openKeyed("Eno_Base_3.aspx?IDD=", "Specialtys", listKey("LstSpecialtys")); }
function openShowDetailWin2() { radopen("Eno_Base_4.aspx", "Specialty"); }
function openShowDetailWin3() { openKeyed("Eno_Base_5.aspx?ID=", "Specialty", gridKey("RGrdSpecialty", "St_SpecialityId")); }
function openShowDetailWin4() { openKeyed("Eno_Base_61.aspx?IDD=", "Area", listKey("LstArea")); }
function openShowDetailWin5() { radopen("Eno_Base_6.aspx", "Area"); }
function openShowDetailWin6() { openKeyed("Eno_Base_8.aspx?ID=", "School", gridKey("RGrdSchool", "St_SchoolId")); }
function openShowDetailWin7() { radopen("Eno_Base_9.aspx", "School"); }
function openShowDetailWin8() { radopen("Eno_Base_10.aspx", "Year"); }
function openShowDetailWin9() { openKeyed("Eno_Base_11.aspx?ID=", "Year", gridKey("RGdYear", "St_YearId")); }
function openShowDetailWin10() { radopen("Eno_Base_12.aspx", "Class"); }
function openShowDetailWin11() { openKeyed("Eno_Base_13.aspx?IDD=", "Class", listKey("LstClass")); }
function openShowDetailWin13() { radopen("Eno_Base_15.aspx", "Transfer"); }
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <telerik:RadTabStrip ID="TabSBase" runat="server" MultiPageID="RadMultiPage1">
    <Tabs><telerik:RadTab Text="年度" /><telerik:RadTab Text="区域与学校" /><telerik:RadTab Text="专业" /><telerik:RadTab Text="班级" /></Tabs>
  </telerik:RadTabStrip>
  <telerik:RadMultiPage ID="RadMultiPage1" runat="server">
    <telerik:RadPageView ID="RadPageView1" runat="server">
      <telerik:RadGrid ID="RGdYear" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
        OnGroupsChanging="RGdYear_GroupsChanging" OnPageIndexChanged="RGdYear_PageIndexChanged" OnSortCommand="RGdYear_SortCommand" OnDeleteCommand="RGdYear_DeleteCommand" />
      <asp:Button ID="BtnAddYear" runat="server" Text="添加年度" />
      <asp:Button ID="BtnViewYear" runat="server" Text="查看年度" />
    </telerik:RadPageView>
    <telerik:RadPageView ID="RadPageView2" runat="server">
      <p>年度：<asp:DropDownList ID="DropAYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropAYear_SelectedIndexChanged" /></p>
      <asp:ListBox ID="LstArea" runat="server" Rows="8" />
      <asp:Button ID="BtnAddArea" runat="server" Text="添加区域" />
      <asp:Button ID="BtnViewArea" runat="server" Text="查看区域" OnClick="BtnViewArea_Click" />
      <asp:Button ID="BtnDelete" runat="server" Text="删除区域" OnClick="BtnDelete_Click" />
      <p>年度：<asp:DropDownList ID="DropSYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropSYear_SelectedIndexChanged" />
         区域：<asp:DropDownList ID="DropSArea" runat="server" /> 学校：<asp:TextBox ID="TxtSName" runat="server" />
         <asp:Button ID="BtnSSelect" runat="server" Text="查询" OnClick="BtnSSelect_Click" /></p>
      <telerik:RadGrid ID="RGrdSchool" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
        OnGroupsChanging="RGrdSchool_GroupsChanging" OnPageIndexChanged="RGrdSchool_PageIndexChanged" OnSortCommand="RGrdSchool_SortCommand" OnDeleteCommand="RGrdSchool_DeleteCommand" />
      <asp:Button ID="BtnAddSchool" runat="server" Text="添加学校" />
      <asp:Button ID="BtnViewSchool" runat="server" Text="查看学校" />
    </telerik:RadPageView>
    <telerik:RadPageView ID="RadPageView3" runat="server">
      <p>年度：<asp:DropDownList ID="DropSpsYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropSpsYear_SelectedIndexChanged" /></p>
      <asp:ListBox ID="LstSpecialtys" runat="server" Rows="8" />
      <asp:Button ID="BtnAddSpecialtys" runat="server" Text="添加专业大类" />
      <asp:Button ID="BtnViewSpecialtys" runat="server" Text="查看专业大类" OnClick="BtnViewSpecialtys_Click" />
      <asp:Button ID="BtnDelSpecialtys" runat="server" Text="删除专业大类" OnClick="BtnDelSpecialtys_Click" />
      <p>年度：<asp:DropDownList ID="DropSpYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropSpYear_SelectedIndexChanged" />
         专业大类：<asp:DropDownList ID="DropSpecialtys" runat="server" /> 专业：<asp:TextBox ID="TxtSpecialty" runat="server" />
         <asp:Button ID="BtnSpSelect" runat="server" Text="查询" OnClick="BtnSpSelect_Click" /></p>
      <telerik:RadGrid ID="RGrdSpecialty" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
        OnGroupsChanging="RGrdSpecialty_GroupsChanging" OnPageIndexChanged="RGrdSpecialty_PageIndexChanged" OnSortCommand="RGrdSpecialty_SortCommand" OnDeleteCommand="RGrdSpecialty_DeleteCommand" />
      <asp:Button ID="BtnAddSpecialty" runat="server" Text="添加专业" />
      <asp:Button ID="BtnViewSpecialty" runat="server" Text="查看专业" />
    </telerik:RadPageView>
    <telerik:RadPageView ID="RadPageView4" runat="server">
      <p>年度：<asp:DropDownList ID="DropClYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropClYear_SelectedIndexChanged" /></p>
      <asp:ListBox ID="LstClass" runat="server" Rows="8" />
      <asp:Button ID="BtnAddClass" runat="server" Text="添加班级" />
      <asp:Button ID="BtnViewClass" runat="server" Text="查看班级" OnClick="BtnViewClass_Click" />
      <asp:Button ID="BtnDelClass" runat="server" Text="删除班级" OnClick="BtnDelClass_Click" />
      <asp:Button ID="BtnTransfer" runat="server" Text="学生调班" />
      <p>分班导入（准考证号、班级名称）：<asp:FileUpload ID="FileUpClass" runat="server" />
         <asp:Button ID="BtnUpStudent" runat="server" Text="导入" OnClick="BtnUpStudent_Click" />
         <asp:HyperLink ID="lnkTabFiles" runat="server" NavigateUrl="~/Template/Eno_Base_1.xls" Text="导入模板：准考证号、班级名称" /></p>
    </telerik:RadPageView>
  </telerik:RadMultiPage>
</form>
</body>
</html>
