<%@ Page Language="C#" AutoEventWireup="true" Inherits="SRMP.Navigator" %>
<!DOCTYPE html>
<html>
<head><title>SRMP</title></head>
<body>
<form id="form1" runat="server">
  <telerik:RadPanelBar ID="RadPanelBar1" runat="server">
    <Items>
      <telerik:RadPanelItem Text="个人首页" NavigateUrl="content.aspx" Target="mainFrame" />
      <telerik:RadPanelItem Text="教学评价">
        <Items>
          <telerik:RadPanelItem Text="学期管理" NavigateUrl="GL/Run_Term.aspx" Target="mainFrame" />
          <telerik:RadPanelItem Text="公开课管理" NavigateUrl="GL/Eo_OpenDivision.aspx" Target="mainFrame" />
          <telerik:RadPanelItem Text="听课评价" NavigateUrl="YH/Eo_Evaluate.aspx" Target="mainFrame" />
          <telerik:RadPanelItem Text="教案上传" NavigateUrl="YH/User_UpPlan.aspx" Target="mainFrame" />
        </Items>
      </telerik:RadPanelItem>
      <telerik:RadPanelItem Text="查询">
        <Items>
          <telerik:RadPanelItem Text="公开课查询" NavigateUrl="CX/Select_Evaluatel.aspx" Target="mainFrame" />
          <telerik:RadPanelItem Text="全校听课统计" NavigateUrl="CX/Select_Query.aspx" Target="mainFrame" />
          <telerik:RadPanelItem Text="部门听课统计" NavigateUrl="CX/Select_Department.aspx" Target="mainFrame" />
          <telerik:RadPanelItem Text="教研室听课统计" NavigateUrl="CX/Select_Group.aspx" Target="mainFrame" />
          <telerik:RadPanelItem Text="部门人员" NavigateUrl="CX/Select_DepartmentPeople.aspx" Target="mainFrame" />
        </Items>
      </telerik:RadPanelItem>
      <telerik:RadPanelItem Text="组织人事">
        <Items>
          <telerik:RadPanelItem Text="组织结构" NavigateUrl="Structure/Str_Manage_1.aspx" Target="mainFrame" />
          <telerik:RadPanelItem Text="人事管理" NavigateUrl="Structure/Per_Manage_1.aspx" Target="mainFrame" />
        </Items>
      </telerik:RadPanelItem>
      <telerik:RadPanelItem Text="奖金与卡">
        <Items>
          <telerik:RadPanelItem Text="卡管理" NavigateUrl="FinanceManage/Run_PrizeCard.aspx" Target="mainFrame" />
          <telerik:RadPanelItem Text="奖金发放" NavigateUrl="DepartmentManage/Run_extend.aspx" Target="mainFrame" />
          <telerik:RadPanelItem Text="部门奖金考核" NavigateUrl="DepartmentManage/Run_deparentment_audit.aspx" Target="mainFrame" />
          <telerik:RadPanelItem Text="奖金发放查询" NavigateUrl="FinanceManage/Run_ExtendLookPop.aspx" Target="mainFrame" />
          <telerik:RadPanelItem Text="部门奖励发放查询" NavigateUrl="CX/Select_PrizeExtend.aspx" Target="mainFrame" />
          <telerik:RadPanelItem Text="个人奖金与卡" NavigateUrl="CX/Select_PersonalPrize.aspx" Target="mainFrame" />
        </Items>
      </telerik:RadPanelItem>
      <telerik:RadPanelItem Text="招生">
        <Items>
          <telerik:RadPanelItem Text="基础数据" NavigateUrl="Enrol/Eno_Base_1.aspx" Target="mainFrame" />
          <telerik:RadPanelItem Text="学生信息" NavigateUrl="Enrol/Eno_InforWrite_1.aspx" Target="mainFrame" />
          <telerik:RadPanelItem Text="原始资料" NavigateUrl="Enrol/Eno_Original_1.aspx" Target="mainFrame" />
          <telerik:RadPanelItem Text="招生报表" NavigateUrl="Enrol/Eno_Reports_1.aspx" Target="mainFrame" />
        </Items>
      </telerik:RadPanelItem>
      <telerik:RadPanelItem Text="报修">
        <Items>
          <telerik:RadPanelItem Text="我的报修" NavigateUrl="PPM/ZendaVio_SRMP_PPM_1.aspx" Target="mainFrame" />
          <telerik:RadPanelItem Text="报修管理" NavigateUrl="PPM/ZendaVio_SRMP_PPM_2.aspx" Target="mainFrame" />
        </Items>
      </telerik:RadPanelItem>
      <telerik:RadPanelItem Text="系统管理">
        <Items>
          <telerik:RadPanelItem Text="角色管理" NavigateUrl="SystemManage/Run_UserManage.aspx" Target="mainFrame" />
          <telerik:RadPanelItem Text="用户管理" NavigateUrl="SystemManage/Run_PopedomManage.aspx" Target="mainFrame" />
          <telerik:RadPanelItem Text="修改密码" NavigateUrl="YH/User_manage.aspx" Target="mainFrame" />
        </Items>
      </telerik:RadPanelItem>
    </Items>
  </telerik:RadPanelBar>
</form>
</body>
</html>
