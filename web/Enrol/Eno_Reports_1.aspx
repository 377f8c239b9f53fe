<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Enrol.Eno_Reports_1" %>
<!DOCTYPE html>
<html>
<head><title>招生报表</title>
<script type="text/javascript">
function val(id) { var e = document.getElementById(id); return e == null || e.disabled ? "" : e.value; }
function filter(name, id) { var v = val(id); return v == "" || v == "全部" || v == "尚未添加" ? "" : "&" + name + "=" + encodeURIComponent(v); }
function title(year, text) { var e = document.getElementById(year); return e.options[e.selectedIndex].text + text; }
function report(page, titleName, title, filters) { radopen(page + "?" + titleName + "=" + encodeURIComponent(title) + filters, "Report"); }
function dates(from, to) { return filter("St_TimeStart", from) + filter("St_TimeEnd", to); }
function openShowDetailWin1() {
  report("Eno_Reports_11.aspx", "queryString1", title("DropYear", "学生信息"), filter("St_StudentYear", "DropYear") + filter("St_State", "DropState") + filter("St_SchoolPopedom", "DropRegional")
    + filter("St_School", "DropSchool") + filter("St_Speciality", "DropProCategories") + filter("St_SpecialityLog", "DropProfessiona") + dates("DtpDataStart", "DtpDateEnd"));
}
function openShowDetailWin2() {
  report("Eno_Reports_9.aspx", "queryString1", title("DropYear0", "缴费信息"), filter("St_StudentYear", "DropYear0") + filter("St_Student_Class", "DropClass")
    + filter("St_Exam", "txtStudentNum") + filter("St_Name", "txtStudentName"));
}
function openShowDetailWin3() { report("Eno_Reports_3.aspx", "queryString2", title("DropYear1", "毕业学校统计"), filter("St_StudentYear", "DropYear1") + filter("St_SchoolPopedom", "DropRegional1") + filter("St_School", "DropSchool1") + dates("DtpDataStart1", "DtpDateEnd1")); }
function openShowDetailWin4() { report("Eno_Reports_4.aspx", "queryString2", title("DropYear2", "专业统计"), filter("St_StudentYear", "DropYear2") + filter("St_Speciality", "DropProCategories1") + filter("St_SpecialityLog", "DropProfessiona1") + dates("DtpDataStart2", "DtpDateEnd2")); }
function openShowDetailWin5() { report("Eno_Reports_5.aspx", "queryString2", title("DropYear3", "区域统计"), filter("St_StudentYear", "DropYear3") + filter("St_SchoolPopedom", "DropRegional2") + dates("DtpDataStart3", "DtpDateEnd3")); }
function openShowDetailWin6() { radopen("Eno_Reports_6.aspx", "SelectClass"); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" />
  <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
  <fieldset><legend>学生信息</legend>
    <p>年度：<asp:DropDownList ID="DropYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropYear_SelectedIndexChanged" /> 是否有效：<asp:DropDownList ID="DropState" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></asp:DropDownList>
       区域：<asp:DropDownList ID="DropRegional" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropRegional_SelectedIndexChanged" /> 毕业学校：<asp:DropDownList ID="DropSchool" runat="server" /></p>
    <p>专业大类：<asp:DropDownList ID="DropProCategories" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropProCategories_SelectedIndexChanged" /> 专业：<asp:DropDownList ID="DropProfessiona" runat="server" /></p>
    <p>录入时间：<telerik:RadDatePicker ID="DtpDataStart" runat="server" /> 至 <telerik:RadDatePicker ID="DtpDateEnd" runat="server" /> <asp:Button ID="btnTab1Confirm" runat="server" Text="确定" /></p>
  </fieldset>
  <fieldset><legend>班级缴费</legend>
    <p>年度：<asp:DropDownList ID="DropYear0" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropYear0_SelectedIndexChanged" /> 班级：<asp:DropDownList ID="DropClass" runat="server" /> 学生姓名：<asp:TextBox ID="txtStudentName" runat="server" /> 准考证号：<asp:TextBox ID="txtStudentNum" runat="server" />
       <asp:Button ID="btnTab5Confirm" runat="server" Text="确定" /> <asp:LinkButton ID="lbtnSelectclass" runat="server" Text="选择班级" /></p>
  </fieldset>
  <fieldset><legend>毕业学校统计</legend>
    <p>年度：<asp:DropDownList ID="DropYear1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropYear1_SelectedIndexChanged" /> 区域：<asp:DropDownList ID="DropRegional1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropRegional1_SelectedIndexChanged" /> 毕业学校：<asp:DropDownList ID="DropSchool1" runat="server" /></p>
    <p>录入时间：<telerik:RadDatePicker ID="DtpDataStart1" runat="server" /> 至 <telerik:RadDatePicker ID="DtpDateEnd1" runat="server" /> <asp:Button ID="btnTab2Confirm" runat="server" Text="确定" /></p>
  </fieldset>
  <fieldset><legend>专业统计</legend>
    <p>年度：<asp:DropDownList ID="DropYear2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropYear2_SelectedIndexChanged" /> 专业大类：<asp:DropDownList ID="DropProCategories1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropProCategories1_SelectedIndexChanged" /> 专业：<asp:DropDownList ID="DropProfessiona1" runat="server" /></p>
    <p>录入时间：<telerik:RadDatePicker ID="DtpDataStart2" runat="server" /> 至 <telerik:RadDatePicker ID="DtpDateEnd2" runat="server" /> <asp:Button ID="btnTab3Confirm" runat="server" Text="确定" /></p>
  </fieldset>
  <fieldset><legend>区域统计</legend>
    <p>年度：<asp:DropDownList ID="DropYear3" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropYear3_SelectedIndexChanged" /> 区域：<asp:DropDownList ID="DropRegional2" runat="server" /></p>
    <p>录入时间：<telerik:RadDatePicker ID="DtpDataStart3" runat="server" /> 至 <telerik:RadDatePicker ID="DtpDateEnd3" runat="server" /> <asp:Button ID="btnTab4Confirm" runat="server" Text="确定" /></p>
  </fieldset>
</form>
</body>
</html>
