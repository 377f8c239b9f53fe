<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_InforWrite_1" %>
<!DOCTYPE html>
<html>
<head><title>学生信息</title>
<script type="text/javascript">
function refreshGrid() { $find("RadAjaxManager1").ajaxRequest("Rebind"); }
function openStudent(grid, page, name) {
  var items = $find(grid).get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择相关数据！"); return; }
  radopen(page + "?ID=" + items[0].getDataKeyValue("St_StudentId"), name);
}
function openShowDetailWin() { radopen("Eno_Infor_Write_1_0.aspx", "Add"); }
function openShowDetailWin2() { openStudent("grdBaseInfor", "Eno_Infor_Write_1_1.aspx", "Infor"); }
function openShowDetailWin3() { openStudent("grdChargeInfor", "Eno_Pay_Infor_1.aspx", "Pay"); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadStyleSheetManager ID="RadStyleSheetManager1" runat="server" />
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <asp:Label ID="lblTitle" runat="server" Text="学生信息" />
  <telerik:RadTabStrip ID="RadTabStrip1" runat="server" MultiPageID="RadMultiPage1">
    <Tabs><telerik:RadTab Text="基本信息" /><telerik:RadTab Text="缴费信息" /></Tabs>
  </telerik:RadTabStrip>
  <telerik:RadMultiPage ID="RadMultiPage1" runat="server">
    <telerik:RadPageView ID="RadPageView1" runat="server">
      <p><asp:Label ID="lblAdmYear" runat="server" Text="年度：" /><asp:DropDownList ID="DropAdmYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropAdmYear_SelectedIndexChanged" />
         <asp:Label ID="lblTerTime0" runat="server" Text="是否有效：" /><asp:DropDownList ID="DropEff" runat="server"><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></asp:DropDownList>
         <asp:Label ID="lblTime" runat="server" Text="缴费时间：" /><telerik:RadDatePicker ID="dtpStarTime" runat="server" />
         <asp:Label ID="lblTerTime" runat="server" Text="至" /><telerik:RadDatePicker ID="dtpEndTime" runat="server" /></p>
      <p><asp:Label ID="lblName" runat="server" Text="姓名：" /><asp:TextBox ID="txtName1" runat="server" />
         <asp:Label ID="lblNumber" runat="server" Text="准考证号：" /><asp:TextBox ID="txtNumber1" runat="server" />
         <asp:Button ID="btnInquire1" runat="server" Text="查询" OnClick="btnInquire1_Click1" /></p>
      <telerik:RadGrid ID="grdBaseInfor" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
        OnPageIndexChanged="grdBaseInfor_PageIndexChanged" OnGroupsChanging="grdBaseInfor_GroupsChanging" OnSortCommand="grdBaseInfor_SortCommand" OnDeleteCommand="grdBaseInfor_DeleteCommand" />
      <asp:Label ID="LblTip" runat="server" />
      <asp:Button ID="btnAddStuInf" runat="server" Text="添加学生" />
      <asp:Button ID="btnInfor1" runat="server" Text="学生信息" />
    </telerik:RadPageView>
    <telerik:RadPageView ID="RadPageView2" runat="server">
      <p><asp:Label ID="Label13" runat="server" Text="年度：" /><asp:DropDownList ID="DropTheYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropTheYear_SelectedIndexChanged" />
         <asp:Label ID="Label14" runat="server" Text="班级：" /><asp:DropDownList ID="DropClass" runat="server" />
         <asp:Label ID="Label5" runat="server" Text="是否交清：" /><asp:DropDownList ID="DropCroClear" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></asp:DropDownList></p>
      <p><asp:Label ID="Label2" runat="server" Text="姓名：" /><asp:TextBox ID="txtName2" runat="server" />
         <asp:Label ID="Label3" runat="server" Text="准考证号：" /><asp:TextBox ID="txtNumber2" runat="server" />
         <asp:Button ID="btnInquire2" runat="server" Text="查询" OnClick="btnInquire2_Click" /></p>
      <telerik:RadGrid ID="grdChargeInfor" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
        OnPageIndexChanged="grdChargeInfor_PageIndexChanged" OnGroupsChanging="grdChargeInfor_GroupsChanging" OnSortCommand="grdChargeInfor_SortCommand">
        <MasterTableView DataKeyNames="St_StudentId" />
      </telerik:RadGrid>
      <asp:Button ID="btnInfor2" runat="server" Text="缴费情况" />
    </telerik:RadPageView>
  </telerik:RadMultiPage>
</form>
</body>
</html>
