<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Original_1" %>
<!DOCTYPE html>
<html>
<head><title>原始资料</title>
<script type="text/javascript">
function refreshGrid() { $find("RadAjaxManager1").ajaxRequest("Rebind"); }
function openSelectUpload() { radopen("Eno_Original_Upload.aspx", "Upload"); }
function openShowDetailWin1() {
  var items = $find("RgdOriginal").get_masterTableView().get_selectedItems();
  if (items.length == 0) { alert("请先选择相关数据！"); return; }
  radopen("Eno_Original_View.aspx?ID=" + items[0].getDataKeyValue("St_OriginalId"), "View");
}
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" OnAjaxRequest="RadAjaxManager1_AjaxRequest" />
  <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <p>文件名称：<asp:TextBox ID="TxtFileName" runat="server" /> 时间：<telerik:RadDatePicker ID="RdpStart" runat="server" /> 至 <telerik:RadDatePicker ID="RdpEnd" runat="server" />
     <asp:Button ID="BtnSelect" runat="server" Text="查询" OnClick="BtnSelect_Click" /></p>
  <telerik:RadGrid ID="RgdOriginal" runat="server" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnGroupsChanging="RgdOriginal_GroupsChanging" OnSortCommand="RgdOriginal_SortCommand" OnPageIndexChanged="RgdOriginal_PageIndexChanged" OnDeleteCommand="RgdOriginal_DeleteCommand" />
  <asp:Button ID="BtnUpload" runat="server" Text="上传" />
  <asp:Button ID="BtnDownload" runat="server" Text="下载" OnClick="BtnDownload_Click" />
  <asp:Button ID="BtnView" runat="server" Text="查看" />
</form>
</body>
</html>
