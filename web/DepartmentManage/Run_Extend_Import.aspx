<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.DepartmentManage.Run_Extend_Import" %>
<!DOCTYPE html>
<html>
<head><title>新建发放</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <p>奖金类别：<asp:DropDownList ID="DropPrizeType" runat="server" /> 卡类别：<asp:DropDownList ID="DropCardType" runat="server" /></p>
  <p>编制：<asp:DropDownList ID="DropWeave" runat="server"><asp:ListItem>在编</asp:ListItem><asp:ListItem>不在编</asp:ListItem></asp:DropDownList>
     <asp:CheckBox ID="ChkDepartmentCheck" runat="server" Text="部门审核" /></p>
  <p>应发月份：<asp:DropDownList ID="DropYear" runat="server"><asp:ListItem>2020</asp:ListItem><asp:ListItem>2021</asp:ListItem><asp:ListItem>2022</asp:ListItem><asp:ListItem>2023</asp:ListItem><asp:ListItem>2024</asp:ListItem><asp:ListItem>2025</asp:ListItem><asp:ListItem>2026</asp:ListItem><asp:ListItem>2027</asp:ListItem><asp:ListItem>2028</asp:ListItem><asp:ListItem>2029</asp:ListItem><asp:ListItem>2030</asp:ListItem></asp:DropDownList>年<asp:DropDownList ID="DropMonth" runat="server"><asp:ListItem>01</asp:ListItem><asp:ListItem>02</asp:ListItem><asp:ListItem>03</asp:ListItem><asp:ListItem>04</asp:ListItem><asp:ListItem>05</asp:ListItem><asp:ListItem>06</asp:ListItem><asp:ListItem>07</asp:ListItem><asp:ListItem>08</asp:ListItem><asp:ListItem>09</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem></asp:DropDownList>月</p>
  <asp:Button ID="Btn_Confirm" runat="server" Text="确定" OnClick="Btn_Confirm_Click" />
  <asp:Button ID="Btn_Cancel" runat="server" Text="取消" OnClick="Btn_Cancel_Click" />
</form>
</body>
</html>
