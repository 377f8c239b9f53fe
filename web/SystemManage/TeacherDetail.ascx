<%@ Control Language="C#" AutoEventWireup="true" Inherits="SRMP.SystemManage.TeacherDetail" %>
<p><asp:Label ID="lblTeacherNoTit" runat="server" Text="教工号：" /><asp:Label ID="lblTeacherNo" runat="server" />
   <asp:Label ID="lblTeacherNameTit" runat="server" Text="教工姓名：" /><asp:Label ID="lblTeacherName" runat="server" /></p>
<p><asp:Label ID="lblStructureNameTit" runat="server" Text="所在组织：" /><asp:Label ID="lblStructureName" runat="server" /></p>
<p><asp:Label ID="lblRoleTit" runat="server" Text="角色：" /><asp:Label ID="lblRoleName" runat="server" /></p>
