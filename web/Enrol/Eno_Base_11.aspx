<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Base_11" %>
<!DOCTYPE html>
<html>
<head><title>年度</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form2" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadStyleSheetManager ID="RadStyleSheetManager1" runat="server" />
  <p>年度名称：<asp:TextBox ID="TxtYearName" runat="server" /></p>
  <p>开始时间：<telerik:RadDatePicker ID="RadDateStart" runat="server" /> <asp:Label ID="lblTimeD" runat="server" Text="结束时间：" /><telerik:RadDatePicker ID="RadDateEnd" runat="server" /></p>
  <p>状态：<asp:DropDownList ID="DropState" runat="server"><asp:ListItem>激活</asp:ListItem><asp:ListItem>没激活</asp:ListItem></asp:DropDownList>
     录入：<asp:DropDownList ID="DropInput" runat="server"><asp:ListItem>可录入</asp:ListItem><asp:ListItem>不可录入</asp:ListItem></asp:DropDownList></p>
  <p>管理：<asp:RadioButtonList ID="RadManage" runat="server" RepeatLayout="Flow"><asp:ListItem>招生人员</asp:ListItem><asp:ListItem>全部人员</asp:ListItem></asp:RadioButtonList>
     <asp:RadioButtonList ID="RadUser" runat="server" RepeatLayout="Flow" /></p>
  <p>备注：<asp:TextBox ID="TxtNotes" runat="server" /></p>
  <asp:Button ID="BtnConfirm" runat="server" Text="确定" OnClick="BtnConfirm_Click" />
  <asp:Button ID="BtnCancel" runat="server" Text="取消" OnClick="btnTab1Confirm1_Click" />
</form>
</body>
</html>
