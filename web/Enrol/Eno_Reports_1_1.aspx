<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Reports_1_1" %>
<!DOCTYPE html>
<html>
<head><title>缴费明细</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" />
  <p>学生姓名：<asp:Label ID="st_Name" runat="server" /> 应收费用：<asp:Label ID="st_Fees" runat="server" />
     费用减免：<asp:Label ID="st_Reduce" runat="server" /> 是否缴清：<asp:Label ID="st_Paid" runat="server" /></p>
  <telerik:RadGrid ID="grdDataShow" runat="server" OnSortCommand="grdDataShow_SortCommand" OnGroupsChanging="grdDataShow_GroupsChanging" />
  <asp:Button ID="Btn_Cancel" runat="server" Text="关闭" OnClick="Button4_Click" />
</form>
</body>
</html>
