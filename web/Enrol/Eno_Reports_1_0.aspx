<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Reports_1_0" %>
<!DOCTYPE html>
<html>
<head><title>学生详细信息</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <p>学生姓名：<asp:Label ID="lblName" runat="server" /> 性别：<asp:Label ID="lblSex" runat="server" /> 准考证号：<asp:Label ID="lblExam" runat="server" /> 身份证号：<asp:Label ID="lblID" runat="server" /></p>
  <p>是否住宿：<asp:Label ID="lblAccommodation" runat="server" /> 政治面貌：<asp:Label ID="lblFace" runat="server" /> 中考总分：<asp:Label ID="lblTotal" runat="server" /> 语文：<asp:Label ID="lblLanguages" runat="server" /></p>
  <p>数学：<asp:Label ID="lblMath" runat="server" /> 英语：<asp:Label ID="lblEnglish" runat="server" /> 物理：<asp:Label ID="lblPhysics" runat="server" /> 化学：<asp:Label ID="lblChemistry" runat="server" /></p>
  <p>政治：<asp:Label ID="lblPolitical" runat="server" /> 历史：<asp:Label ID="lblHistroy" runat="server" /> 加分：<asp:Label ID="lblAdd" runat="server" /> 志愿一大类：<asp:Label ID="lblSpeciality" runat="server" /></p>
  <p>志愿一专业：<asp:Label ID="lblProfessional" runat="server" /> 志愿二大类：<asp:Label ID="lblSpeciality0" runat="server" /> 志愿二专业：<asp:Label ID="lblProfessional0" runat="server" /> 所属区域：<asp:Label ID="lblarea" runat="server" /></p>
  <p>毕业学校：<asp:Label ID="lblSchoolLog" runat="server" /> 毕业学校备注：<asp:Label ID="lblSchoolNotes" runat="server" /> 学生特长：<asp:Label ID="lblInterests" runat="server" /> 家庭电话：<asp:Label ID="lblTelephone" runat="server" /></p>
  <p>邮政编码：<asp:Label ID="lblPost" runat="server" /> 家长称谓一：<asp:Label ID="lblTitle1" runat="server" /> 家长姓名一：<asp:Label ID="lblName1" runat="server" /> 工作单位一：<asp:Label ID="lblWork1" runat="server" /></p>
  <p>联系电话一：<asp:Label ID="lblPhone1" runat="server" /> 家长称谓二：<asp:Label ID="lblTitle2" runat="server" /> 家长姓名二：<asp:Label ID="lblName2" runat="server" /> 工作单位二：<asp:Label ID="lblWork2" runat="server" /></p>
  <p>联系电话二：<asp:Label ID="lblPhone2" runat="server" /> 应收费用：<asp:Label ID="lblFees" runat="server" /></p>
  <asp:Button ID="Btn_Cancel" runat="server" Text="关闭" OnClick="Button1_Click" />
</form>
</body>
</html>
