<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.CX.Select_PersonalPrize" %>
<!DOCTYPE html>
<html>
<head><title>个人奖金与卡</title></head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <telerik:RadTabStrip ID="RadTabStrip1" runat="server" MultiPageID="RadMultiPage1">
    <Tabs><telerik:RadTab Text="奖金" /><telerik:RadTab Text="卡" /></Tabs>
  </telerik:RadTabStrip>
  <telerik:RadMultiPage ID="RadMultiPage1" runat="server">
    <telerik:RadPageView ID="RadPageView1" runat="server">
      年：<asp:DropDownList ID="dropYear" runat="server"><asp:ListItem>2020</asp:ListItem><asp:ListItem>2021</asp:ListItem><asp:ListItem>2022</asp:ListItem><asp:ListItem>2023</asp:ListItem><asp:ListItem>2024</asp:ListItem><asp:ListItem>2025</asp:ListItem><asp:ListItem>2026</asp:ListItem><asp:ListItem>2027</asp:ListItem><asp:ListItem>2028</asp:ListItem><asp:ListItem>2029</asp:ListItem><asp:ListItem>2030</asp:ListItem></asp:DropDownList>
      月：<asp:DropDownList ID="dropMonth" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>01</asp:ListItem><asp:ListItem>02</asp:ListItem><asp:ListItem>03</asp:ListItem><asp:ListItem>04</asp:ListItem><asp:ListItem>05</asp:ListItem><asp:ListItem>06</asp:ListItem><asp:ListItem>07</asp:ListItem><asp:ListItem>08</asp:ListItem><asp:ListItem>09</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem></asp:DropDownList>
      奖金类别：<asp:DropDownList ID="dropPriceType" runat="server" />
      <asp:Button ID="btnSure" runat="server" Text="查询" OnClick="btnSure_Click" />
      <telerik:RadGrid ID="grdShow" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
        OnGroupsChanging="grdShow_GroupsChanging" OnPageIndexChanged="grdShow_PageIndexChanged" OnSelectedIndexChanged="grdShow_SelectedIndexChanged" OnSortCommand="grdShow_SortCommand" />
    </telerik:RadPageView>
    <telerik:RadPageView ID="RadPageView2" runat="server">
      卡类别：<asp:DropDownList ID="dropPriceCard" runat="server" />
      <asp:Button ID="btnCardSure" runat="server" Text="查询" OnClick="btnCardSure_Click" />
      <telerik:RadGrid ID="grdGroup" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
        OnGroupsChanging="grdGroup_GroupsChanging" OnPageIndexChanged="grdGroup_PageIndexChanged" OnSelectedIndexChanged="grdGroup_SelectedIndexChanged" OnSortCommand="grdGroup_SortCommand" />
    </telerik:RadPageView>
  </telerik:RadMultiPage>
</form>
</body>
</html>
