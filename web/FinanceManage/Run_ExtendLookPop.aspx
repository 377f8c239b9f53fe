<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.FinanceManage.Run_ExtendLookPop" %>
<!DOCTYPE html>
<html>
<head><title>奖金发放查询</title></head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <p>年：<asp:DropDownList ID="DropYear" runat="server"><asp:ListItem>2020</asp:ListItem><asp:ListItem>2021</asp:ListItem><asp:ListItem>2022</asp:ListItem><asp:ListItem>2023</asp:ListItem><asp:ListItem>2024</asp:ListItem><asp:ListItem>2025</asp:ListItem><asp:ListItem>2026</asp:ListItem><asp:ListItem>2027</asp:ListItem><asp:ListItem>2028</asp:ListItem><asp:ListItem>2029</asp:ListItem><asp:ListItem>2030</asp:ListItem></asp:DropDownList>
     月：<asp:DropDownList ID="DropMonth" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>01</asp:ListItem><asp:ListItem>02</asp:ListItem><asp:ListItem>03</asp:ListItem><asp:ListItem>04</asp:ListItem><asp:ListItem>05</asp:ListItem><asp:ListItem>06</asp:ListItem><asp:ListItem>07</asp:ListItem><asp:ListItem>08</asp:ListItem><asp:ListItem>09</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem></asp:DropDownList>
     教工号：<asp:TextBox ID="txtTeacherNo" runat="server" /> 姓名：<asp:TextBox ID="txtTeacherName" runat="server" />
     <asp:Button ID="btnSure" runat="server" Text="查询" OnClick="btnSure_Click" /></p>
  <telerik:RadGrid ID="RadDataShow" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnGroupsChanging="RadDataShow_GroupsChanging" OnPageIndexChanged="RadDataShow_PageIndexChanged" OnSortCommand="RadDataShow_SortCommand" />
  <asp:Button ID="btnPopExtendReport" runat="server" Text="打印" OnClick="btnPopExtendReport_Click" />
</form>
</body>
</html>
