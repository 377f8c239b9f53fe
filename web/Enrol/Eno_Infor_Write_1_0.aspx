<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Infor_Write_1_0" %>
<!DOCTYPE html>
<html>
<head><title>添加学生</title>
<script type="text/javascript">
function GetRadWindow() { return { close: function () { window.close(); }, BrowserWindow: window.opener }; }
function CancelEdit() { GetRadWindow().close(); }
function CloseAndRebind() { GetRadWindow().BrowserWindow.refreshGrid(); GetRadWindow().close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>学生姓名：<asp:TextBox ID="txtStuName" runat="server" /> 性别：<asp:RadioButtonList ID="radSex" runat="server" RepeatLayout="Flow"><asp:ListItem Selected="True">男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:RadioButtonList></p>
  <p>准考证号：<asp:TextBox ID="txtExamNumber" runat="server" /> 身份证号：<asp:TextBox ID="txtIDNumber" runat="server" /> 出生日期：<telerik:RadDatePicker ID="dtpBirth" runat="server" /></p>
  <p>是否住宿：<asp:RadioButtonList ID="radStay" runat="server" RepeatLayout="Flow"><asp:ListItem Selected="True">是</asp:ListItem><asp:ListItem>否</asp:ListItem></asp:RadioButtonList>
     政治面貌：<asp:RadioButtonList ID="radAccFace" runat="server" RepeatLayout="Flow"><asp:ListItem Selected="True">团员</asp:ListItem><asp:ListItem>群众</asp:ListItem></asp:RadioButtonList></p>
  <p>中考总分：<asp:TextBox ID="txtExamTotal" runat="server" /> 家庭住址：<asp:TextBox ID="txtAddress" runat="server" /> 邮政编码：<asp:TextBox ID="txtPostcode" runat="server" /> 联系电话：<asp:TextBox ID="txtTell" runat="server" /></p>
  <p>应缴费用：<asp:TextBox ID="txtFeepayable" runat="server" /> 减免费用：<asp:TextBox ID="txtderate" runat="server" /></p>
  <p>缴费名称：<asp:TextBox ID="txtPayName" runat="server" /> 收费金额：<asp:TextBox ID="txtPay" runat="server" /> 缴费时间：<telerik:RadDatePicker ID="dtpPayTime" runat="server" /> 发票号：<asp:TextBox ID="txtPayNum" runat="server" /></p>
  <p>所属年度：<asp:DropDownList ID="dropTheYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dropTheYear_SelectedIndexChanged" /></p>
  <p>志愿一：<asp:DropDownList ID="dropSpeciality1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dropSpeciality1_SelectedIndexChanged" /> <asp:DropDownList ID="dropSpecialty1" runat="server" /></p>
  <p>志愿二：<asp:DropDownList ID="dropSpeciality2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dropSpeciality2_SelectedIndexChanged" /> <asp:DropDownList ID="dropSpecialty2" runat="server" /></p>
  <p>所在区域：<asp:DropDownList ID="dropGraSchool" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dropGraSchool_SelectedIndexChanged" /> 毕业学校：<asp:DropDownList ID="dropSchool" runat="server" /></p>
  <p>语文：<asp:TextBox ID="txtExamC" runat="server" /> 数学：<asp:TextBox ID="txtExamM" runat="server" /> 英语：<asp:TextBox ID="txtExamE" runat="server" /> 物理：<asp:TextBox ID="txtExamP" runat="server" /></p>
  <p>化学：<asp:TextBox ID="txtExamCh" runat="server" /> 政治：<asp:TextBox ID="txtExamPo" runat="server" /> 历史：<asp:TextBox ID="txtExamH" runat="server" /> 加分：<asp:TextBox ID="txtExamAdd" runat="server" /></p>
  <p>家长称谓一：<asp:TextBox ID="txtParentLitile1" runat="server" /> 姓名：<asp:TextBox ID="txtParentName1" runat="server" /> 工作单位：<asp:TextBox ID="txtParentJop1" runat="server" /> 电话：<asp:TextBox ID="txtParentTel1" runat="server" /></p>
  <p>家长称谓二：<asp:TextBox ID="txtParentLitile2" runat="server" /> 姓名：<asp:TextBox ID="txtParentName2" runat="server" /> 工作单位：<asp:TextBox ID="txtParentJop2" runat="server" /> 电话：<asp:TextBox ID="txtParentTel2" runat="server" /></p>
  <p>毕业学校备注：<asp:TextBox ID="txtRemarks" runat="server" /> 学生特长：<asp:TextBox ID="txtStuForte" runat="server" /></p>
  <asp:Button ID="btnNext" runat="server" Text="下一个" OnClick="btnNext_Click" />
  <asp:Button ID="btnCom" runat="server" Text="完成" OnClick="btnCom_Click" />
  <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="Button3_Click1" />
</form>
</body>
</html>
