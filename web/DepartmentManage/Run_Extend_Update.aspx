<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.DepartmentManage.Run_Extend_Update" %>
<!DOCTYPE html>
<html>
<head><title>修改发放</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <p>奖金类别：<asp:DropDownList ID="DropPrizeType" runat="server" /> 卡类别：<asp:DropDownList ID="DropCardType" runat="server" /></p>
  <p>编制：<asp:DropDownList ID="DropWeave" runat="server"><asp:ListItem>在编</asp:ListItem><asp:ListItem>不在编</asp:ListItem></asp:DropDownList>
     <asp:CheckBox ID="ChkDepartmentCheck" runat="server" Text="部门审核" /></p>
  <p>应发月份：<asp:DropDownList ID="DropYear" runat="server" />年<asp:DropDownList ID="DropMonth" runat="server" />月</p>
  <p>实到日期：<telerik:RadDatePicker ID="RdpAccountTime" runat="server" /></p>
  <p>特殊人员（教工号、金额）：<asp:FileUpload ID="File_SpecialPeople" runat="server" /></p>
  <asp:Button ID="BtnConfirm" runat="server" Text="确定" OnClick="BtnConfirm_Click" />
  <asp:Button ID="BtnCancel" runat="server" Text="取消" OnClick="BtnCancel_Click" />
</form>
</body>
</html>
