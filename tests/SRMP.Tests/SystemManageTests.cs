using System.Text.RegularExpressions;
using Xunit;
using static SRMP.Tests.Browser;

namespace SRMP.Tests
{
    /// <summary>
    /// Each test inserts its own rows with ids and logins that no other test uses (901–910,
    /// t901–t910), so tests do not depend on each other's data.
    /// </summary>
    public class SystemManageTests
    {
        [Fact]
        public void TheRoleListRebindsAndDeletesTheChosenRoleThatNobodyHolds()
        {
            Browser.Sql("insert into Os_UserRole (PdmId, PdmName, Remarks) values (901, '临时角色', '')");
            Browser b = Browser.SignedIn();
            Page list = b.Get("SystemManage/Run_UserManage.aspx");
            Assert.Contains("临时角色", list.Html);
            Assert.Contains("openSelectAddWin();return false;", list.Html);

            // This role is added after the list was first rendered, so it can only show up if the
            // Rebind postback queries the table again.
            Browser.Sql("insert into Os_UserRole (PdmId, PdmName, Remarks) values (902, '后加角色', '')");
            list = b.PostBack(list, "RadAjaxManager1", "Rebind");
            Assert.Contains("后加角色", list.Html);

            // The test does not assume which way the first sort goes. It records the order of two
            // names, then requires the second sort to reverse it.
            list = b.PostBack(list, "grdDataShow", "Sort$PdmName");
            bool ascending = list.Html.IndexOf("系统管理员") < list.Html.IndexOf("后加角色");
            list = b.PostBack(list, "grdDataShow", "Sort$PdmName");
            Assert.NotEqual(ascending, list.Html.IndexOf("系统管理员") < list.Html.IndexOf("后加角色"));

            // A user's roles are stored as ids, each followed by ';'. This user holds 902, so
            // deleting 902 must be refused, while 901 stays unheld.
            Browser.AddUser("t901", "角色教工", "1;902;");
            // The result of the refused delete is thrown away. The next postback is made from the
            // page as it was before that delete.
            Assert.Contains("该角色中已有人员，不能删除！", b.PostBack(list, "grdDataShow", "Command$Delete$" + RowIndex(list, "PdmId", "902")).Html);
            list = b.PostBack(list, "grdDataShow", "Command$Delete$" + RowIndex(list, "PdmId", "901"));
            Assert.DoesNotContain("临时角色", list.Html);
            Assert.Contains("后加角色", list.Html);
            Assert.Equal(0L, Browser.Sql("select count(*) from Os_UserRole where PdmId=901"));
        }

        [Fact]
        public void APageTheRoleMayNotUseRedirectsToPageError()
        {
            Browser.Sql("insert into Os_UserRole (PdmId, PdmName, Remarks) values (903, '无权角色', '')");
            Browser.AddUser("t903", "无权教工", "903;");
            Page page = Browser.SignedIn("t903").Get("SystemManage/Run_UserManage.aspx");
            Assert.EndsWith("/PageError.aspx", page.Url);
            Assert.Contains("您没有此模块的使用权限", page.Html);
        }

        [Fact]
        public void AddingARoleRefusesAnEmptyNameAndSavesANamedOne()
        {
            Browser b = Browser.SignedIn();
            Page add = b.Get("SystemManage/Run_UserManage_Add.aspx");
            Assert.Contains("角色名称没有输入", b.Click(add, "btnAdd", Fields("txtPopedom", "")).Html);
            Page saved = b.Click(add, "btnAdd", Fields("txtPopedom", "教务员", "txtRemarks", "教务处"));
            Assert.Contains("CloseAndRebind();", saved.Html);
            Assert.Equal("教务处", Browser.Sql("select Remarks from Os_UserRole where PdmName='教务员'"));
        }

        [Fact]
        public void ARolesNewFunctionsGrantAccessOnTheNextSignIn()
        {
            Browser.Sql("insert into Os_UserRole (PdmId, PdmName, Remarks) values (904, '听课员', '')");
            Browser.AddUser("t904", "听课教工", "904;");
            // Role 904 has no functions yet, so its holder is sent to PageError.
            Assert.EndsWith("/PageError.aspx", Browser.SignedIn("t904").Get("YH/User_manage.aspx").Url);

            Browser b = Browser.SignedIn();
            Page detail = b.Get("SystemManage/Run_PopedomManage_Detail.aspx?ID=904");
            Assert.Contains("<option value=\"SRMP_User_manage\">(SRMP_User_manage)修改密码</option>", detail.Html);
            // btnDelete moves the chosen function from lstStaySelect into lstAlreadySelect.
            detail = b.Click(detail, "btnDelete", Fields("lstStaySelect", "SRMP_User_manage"));
            // [^/]* cannot cross a closing tag, so the match only succeeds if this option comes
            // before any '/' after the list's name.
            Assert.Matches("lstAlreadySelect[^/]*<option[^>]*value=\"SRMP_User_manage\"", detail.Html);
            Assert.Contains("CloseAndRebind();", b.Click(detail, "btnSure", Fields("txtRealName", "改密员")).Html);
            Assert.Equal("改密员", Browser.Sql("select PdmName from Os_UserRole where PdmId=904"));
            // group_concat returns exactly this value only when one function row was saved.
            Assert.Equal("SRMP_User_manage", Browser.Sql("select group_concat(FunctionNum) from Os_FunctionCollate where RoleId=904"));

            // A new sign-in is used, because the function grant is checked on the next sign-in.
            Page own = Browser.SignedIn("t904").Get("YH/User_manage.aspx");
            Assert.Contains("听课教工", own.Html);
            // The page opens for this role but has no btnSave, which the role-1 user in the
            // password test does get.
            Assert.DoesNotContain("btnSave", own.Html);
        }

        [Fact]
        public void TheStaffListFiltersByNameAndOffersTheUnitsOfACategory()
        {
            Browser.Sql("insert into Os_Structure (StructureNo, StructureName, OrganizationalStructureNo, History) values (9011, '测试系', 1, '否')");
            Browser.AddUser("t905", "筛选教工", "");
            Browser.AddUser("t906", "其他教工", "");
            Browser.Sql("insert into Os_StructureTeacher (StructureTeacherId, TeachersNo, StructureNo, History) values (9051, 't905', 9011, '否'), (9061, 't906', 9011, '否')");

            Browser b = Browser.SignedIn();
            Page list = b.Get("SystemManage/Run_PopedomManage.aspx");
            Assert.Contains("data-key-Eo_UserLog=\"t906\"", list.Html);
            // "筛选" matches part of the name of t905 and nothing in the name of t906.
            Page found = b.Click(list, "btnSure", Fields("txtName", "筛选"));
            Assert.Contains("data-key-Eo_UserLog=\"t905\"", found.Html);
            Assert.DoesNotContain("t906", found.Html);

            // This posts from the unfiltered list, so the name filter has no effect on the unit
            // choices.
            Page units = b.PostBack(list, "dropOrgStructure", "", Fields("dropOrgStructure", "1"));
            // 全部 must come first, and the new unit 9011 may follow any number of other options.
            Assert.Matches("drpXStructure[^/]*<option value=\"全部\">全部</option>(\\s*<option[^>]*>[^<]*</option>)*\\s*<option value=\"9011\">测试系</option>", units.Html);
        }

        [Fact]
        public void AnAccountGetsANewPasswordAndRoles()
        {
            Browser.Sql("insert into Os_UserRole (PdmId, PdmName, Remarks) values (907, '班主任', '')");
            Browser.AddUser("t907", "新教工", "");
            Browser b = Browser.SignedIn();
            Page detail = b.Get("SystemManage/Run_UserManage_Detail.aspx?ID=t907");
            Assert.Contains("新教工", detail.Html);
            detail = b.Click(detail, "btnAdd", Fields("lstSelectionRole", "907"));
            Assert.Matches("lstUserRole[^/]*<option[^>]*value=\"907\">班主任</option>", detail.Html);
            Assert.Contains("CloseAndRebind();", b.Click(detail, "btnSure", Fields("txtPassWord", "abcdef")).Html);
            Assert.Equal("907;", Browser.Sql("select Eo_UserPopedom from Os_User where Eo_UserLog='t907'"));
            // Signing in with "abcdef" shows that the new password was saved together with the
            // role.
            Assert.Contains("角色：班主任;", Browser.SignedIn("t907", "abcdef").Get("Top.aspx").Html);

            Browser.Sql("insert into Os_UserRole (PdmId, PdmName, Remarks) values (909, '教务主任', '')");
            detail = b.Get("SystemManage/Run_UserManage_Detail.aspx?ID=t907");
            // Removing 907 and adding it back after 909 puts the roles in the order they were
            // added, not in id order.
            detail = b.Click(detail, "btnDelete", Fields("lstUserRole", "907"));
            detail = b.Click(detail, "btnAdd", Fields("lstSelectionRole", "909"));
            detail = b.Click(detail, "btnAdd", Fields("lstSelectionRole", "907"));
            Assert.Matches("lstUserRole[^/]*<option[^>]*value=\"909\">教务主任</option>\\s*<option[^>]*value=\"907\">班主任</option>", detail.Html);
            Assert.Contains("CloseAndRebind();", b.Click(detail, "btnSure").Html);
            // The stored value keeps the list order, each id followed by ';'.
            Assert.Equal("909;907;", Browser.Sql("select Eo_UserPopedom from Os_User where Eo_UserLog='t907'"));
        }

        [Fact]
        public void SystemPagesRefuseASignedOutOrUnentitledRequest()
        {
            Browser.Sql("insert into Os_UserRole (PdmId, PdmName, Remarks) values (910, '保留角色', '')");
            Browser.AddUser("t910", "保留教工", "");
            Browser b = Browser.SignedIn();
            Page roles = b.Get("SystemManage/Run_UserManage.aspx");
            // Each refused request replays a page that the administrator loaded.
            Refused(x => x.PostBack(roles, "grdDataShow", "Command$Delete$" + RowIndex(roles, "PdmId", "910")));
            Refused(x => x.Get("SystemManage/Run_PopedomManage.aspx"));
            Page staff = b.Get("SystemManage/Run_PopedomManage.aspx");
            Refused(x => x.Click(staff, "btnSure", Fields("txtName", "保留")));
            Page functions = b.Get("SystemManage/Run_PopedomManage_Detail.aspx?ID=910");
            Refused(x => x.Click(functions, "btnSure", Fields("txtRealName", "无权改名")));
            Page account = b.Get("SystemManage/Run_UserManage_Detail.aspx?ID=t910");
            Refused(x => x.Click(account, "btnSure", Fields("txtPassWord", "abcdef")));
            // The role still exists under its old name, so both the refused delete and the refused
            // rename left it unchanged.
            Assert.Equal("保留角色", Browser.Sql("select PdmName from Os_UserRole where PdmId=910"));
            // t910 can still sign in as before, so the refused password change was not applied.
            Browser.SignedIn("t910");
        }

        [Fact]
        public void OnesOwnPasswordChangesOnlyWhenTypedTwiceAlikeAndLongEnough()
        {
            Browser.AddUser("t908", "改密教工", "1;");
            Browser b = Browser.SignedIn("t908");
            Page own = b.Get("YH/User_manage.aspx");
            Assert.Contains("两次输入的密码不一样", b.Click(own, "btnSave", Fields("txtPassWord", "newpass1", "txtAgian", "newpass2")).Html);
            Assert.Contains("密码必须大于6位", b.Click(own, "btnSave", Fields("txtPassWord", "abc", "txtAgian", "abc")).Html);
            Assert.Contains("修改密码成功", b.Click(own, "btnSave", Fields("txtPassWord", "newpass1", "txtAgian", "newpass1")).Html);

            // A fresh Browser is used so that the session still signed in does not affect the
            // login check.
            Browser again = new Browser();
            Page old = again.Click(again.Get("login.aspx"), "Btn_Login", Fields("txtUsernameLogin", "t908", "txtPasswordLogin", "123456"));
            Assert.Contains("用户名或密码不正确!", old.Html);
            Browser.SignedIn("t908", "newpass1");
        }
    }
}
