/*
 * Tests drive the bonus-payment pages through a signed-in Browser and check both the returned HTML
 * and the rows left behind, read back with Browser.Sql. Staff seeds two departments with one
 * teacher each, card types 501 and 502, prize type 501 and one card, and returns early once f501
 * exists, so any test may call it and the seed is written once per database. Run builds on Staff
 * and adds a payment run under the given id: one share per department at id and id+1, and one 300
 * line for f501. Run inserts on every call without the check Staff makes, and each test passes its
 * own id. The tests then follow the page messages and how the run, share and line totals move.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static SRMP.Tests.Browser;

namespace SRMP.Tests
{
    public class FinanceTests
    {
        /// <summary>会计系 (5011) holds f501, 审计系 (5012) f502; card types 501 and 502, prize type 501; f501 holds card 501 6222-501.</summary>
        private static void Staff()
        {
            // f501 alone is taken as the sign that the whole seed exists; a database holding f501
            // without the other rows would skip every insert below.
            if (Convert.ToInt64(Browser.Sql("select count(*) from Os_User where Eo_UserLog='f501'")) > 0) return;
            Browser.Sql("insert into Os_Structure (StructureNo, StructureName, OrganizationalStructureNo, History) values (5011, '会计系', 1, '否'), (5012, '审计系', 1, '否')");
            Browser.AddUser("f501", "会计教师", "1;");
            Browser.AddUser("f502", "审计教师", "1;");
            Browser.Sql("insert into Os_StructureTeacher (StructureTeacherId, TeachersNo, StructureNo, History) values (5011, 'f501', 5011, '否'), (5012, 'f502', 5012, '否')");
            Browser.Sql("insert into Pe_CardType values (501, '工商银行'), (502, '建设银行')");
            Browser.Sql("insert into Pe_PrizeType values (501, '课时津贴')");
            // f501 holding a type-501 card is what later gives the import test its already-held
            // message and the card list its first row.
            Browser.Sql("insert into Pe_PrizeCard (Id, TeachersNo, TypeNo, CardNo, State) values (501, 'f501', '501', '6222-501', '是')");
        }

        /// <summary>A run of 课时津贴 on 工商银行 cards in 2026年03月 with its two shares and f501's line of 300 in 会计系's share.</summary>
        internal static void Run(int id)
        {
            Staff();
            // The run is for prize type 501 on card type 501, with a total of 300 to match its one
            // line, unaudited ('否'), and DepartmentCheck '是'.
            Browser.Sql("insert into Pe_AllPrizeExtend (PrizeExtendId, PrizeTypeId, CardTypeId, AllMoney, ExtendMonth, Weave, AuditingState, DepartmentCheck) values ("
                + id + ", '501', '501', 300, '2026年03月', '在编', '否', '是')");
            // Share id goes to department 5011 with the full 300 and is already audited, and share
            // id+1 goes to 5012 with 0 and is unaudited. For Run(5501) the shares are 5501 and
            // 5502, and f502 of department 5012 sees only 5502.
            Browser.Sql("insert into Pe_DepartmentPeizeExtend (DepartmentExtendId, PrizeExtendId, DepartmentId, AllMoney, AuditingState) values ("
                + id + ", '" + id + "', '5011', 300, '是'), (" + (id + 1) + ", '" + id + "', '5012', 0, '否')");
            // BoonDepartmentId is the share id as text, which ties f501's 300 to department 5011's
            // share, so the run, the share and the line all start at 300.
            Browser.Sql("insert into Pe_PopPrize (PrizeId, PrizeExtendId, TeacherId, Money, BoonDepartmentId, SpecialPeople) values (" + id + ", '" + id + "', 'f501', 300, '" + id + "', '否')");
        }

        [Fact]
        public void CardAndPrizeTypesAreAddedOnceAndKeptWhileInUse()
        {
            Staff();
            Browser b = Browser.SignedIn();
            // A repeated name gives the duplicate message, and type 501 can't be deleted while
            // f501's card uses it. The newly added type has no card, so it can be deleted.
            Page types = b.Get("DepartmentManage/Run_PrizeCard_CardType.aspx");
            Assert.Contains(">农业银行</option>", b.Click(types, "btnAdd", Fields("txtAddCard", "农业银行")).Html);
            Assert.Contains("与已有类别相同", b.Click(types, "btnAdd", Fields("txtAddCard", "农业银行")).Html);
            Assert.Contains("此卡正在使用当中", b.Click(types, "btnDelete", Fields("lstCardType", "501")).Html);
            // The number of the new type isn't known in advance, so it is read back by name before
            // the delete.
            string added = Browser.Sql("select TypeNo from Pe_CardType where TypeName='农业银行'").ToString();
            Assert.DoesNotContain("农业银行", b.Click(types, "btnDelete", Fields("lstCardType", added)).Html);

            Page prizes = b.Get("DepartmentManage/Run_PrizeCard_PrizeType.aspx");
            Assert.Contains(">年终奖</option>", b.Click(prizes, "btnAdd", Fields("txtAddPrize", "年终奖")).Html);
            // Prize type 501 counts as in use only once a run refers to it, which is why Run comes
            // before the delete attempt.
            Run(5101);
            Assert.Contains("正在使用当中", b.Click(prizes, "btnDelete", Fields("lstPrizeType", "501")).Html);
        }

        [Fact]
        public void CardsAreImportedFromAnXlsForKnownStaffWithoutThatCard()
        {
            Staff();
            Browser b = Browser.SignedIn();
            Page insert = b.Get("DepartmentManage/Run_PrizeCard_Insert.aspx");
            // Only the extension differs from the later posts, and it alone draws the refusal
            // message here.
            Assert.Contains("只可以选择Excel文件", b.Click(insert, "btnSure", Fields("dropCardType", "502"), ("File_SpecialPeople", "cards.txt", new byte[] { 1 })).Html);
            // This sheet mixes a valid row for f502 with an unknown login.
            byte[] bad = StructureTests.Xls(new[] { "教工号", "卡号" }, new[] { "f502", "6227-502" }, new[] { "nobody", "6227-000" });
            Assert.Contains("教工号:nobody不存在", b.Click(insert, "btnSure", Fields("dropCardType", "502"), ("File_SpecialPeople", "cards.xls", bad)).Html);
            byte[] held = StructureTests.Xls(new[] { "教工号", "卡号" }, new[] { "f501", "6222-999" });
            // f501 already holds a type-501 card from Staff, so a second number of that type is
            // refused.
            Assert.Contains("f501已有该类别卡号存在", b.Click(insert, "btnSure", Fields("dropCardType", "501"), ("File_SpecialPeople", "cards.xls", held)).Html);
            // Neither rejected post stored f502's valid row, so one bad row keeps the whole sheet
            // out.
            Assert.Equal(0L, Browser.Sql("select count(*) from Pe_PrizeCard where TeachersNo='f502' and TypeNo='502'"));

            byte[] good = StructureTests.Xls(new[] { "教工号", "卡号" }, new[] { "f502", "6227-502" });
            // CloseAndRebind(); in the response is the dialog's success sign, checked the same way
            // in the later dialog tests.
            Assert.Contains("CloseAndRebind();", b.Click(insert, "btnSure", Fields("dropCardType", "502"), ("File_SpecialPeople", "cards.xls", good)).Html);
            // concat joins CardNo and State so one query checks the number and that the imported
            // card is marked '是'.
            Assert.Equal("6227-502是", Browser.Sql("select concat(CardNo, State) from Pe_PrizeCard where TeachersNo='f502' and TypeNo='502'"));
        }

        [Fact]
        public void TheCardListShowsEveryTypeFiltersByOneAndExportsAndDeletes()
        {
            Staff();
            // f501 gets a second card, of type 502, so the type filter has one row to keep and one
            // to drop.
            Browser.Sql("insert into Pe_PrizeCard (Id, TeachersNo, TypeNo, CardNo, State) values (502, 'f501', '502', '6227-5010', '是')");
            Browser b = Browser.SignedIn();
            Page list = b.Get("FinanceManage/Run_PrizeCard.aspx");
            Assert.Contains("<td>f501</td><td>会计教师</td><td>工商银行</td><td>6222-501</td><td>会计系</td><td>在编</td><td>在职</td>", list.Html);
            Assert.Contains("<td>6227-5010</td>", list.Html);
            list = b.Click(list, "btnSure", Fields("dropCardType", "502", "txtTeacherNo", "f501"));
            Assert.Contains("<td>6227-5010</td>", list.Html);
            // The trailing < makes the check match only a cell ending in 6222-501, not a longer
            // number with the same start.
            Assert.DoesNotContain("6222-501<", list.Html);

            // The export posts the same filter fields, and the spreadsheet XML it returns holds
            // only the filtered row.
            string excel = b.Click(list, "btnEduce", Fields("dropCardType", "502", "txtTeacherNo", "f501")).Html;
            Assert.Contains("<Data ss:Type=\"String\">6227-5010</Data>", excel);
            Assert.DoesNotContain("6222-501<", excel);

            // The row index is looked up by Id rather than fixed, since the grid's order also
            // depends on other cards in the table.
            Assert.DoesNotContain("6227-5010", b.PostBack(list, "grdDataShow", "Command$Delete$" + RowIndex(list, "Id", "502")).Html);
            Assert.Equal(0L, Browser.Sql("select count(*) from Pe_PrizeCard where Id=502"));
        }

        [Fact]
        public void ACardsNumberAndRemarkAreChanged()
        {
            Staff();
            // insert ignore skips the row if Id 503 already exists, so a rerun against the same
            // database doesn't fail here.
            Browser.Sql("insert ignore into Pe_PrizeCard (Id, TeachersNo, TypeNo, CardNo, State) values (503, 'f502', '501', '6222-503', '是')");
            Browser b = Browser.SignedIn();
            // The page shows the holder's name and department, reached from TeachersNo f502.
            Page look = b.Get("DepartmentManage/Run_PrizeCard_Look.aspx?Id=503");
            Assert.Contains("审计教师", look.Html);
            Assert.Contains("审计系", look.Html);
            Assert.Contains("CloseAndRebind();", b.Click(look, "btnSure", Fields("txtCardNum", "6222-777", "txtRemark", "换卡")).Html);
            // TypeNo and State come back unchanged, so the edit touches only the number and the
            // remark.
            Assert.Equal("6222-777换卡501是", Browser.Sql("select concat(CardNo, Remarks, TypeNo, State) from Pe_PrizeCard where Id=503"));
        }

        [Fact]
        public void ARunIsCreatedWithItsSharesAuditedOnceEveryShareIsAndExportsItsPayees()
        {
            Staff();
            Browser b = Browser.SignedIn();
            Page create = b.Get("DepartmentManage/Run_Extend_Import.aspx");
            // The run's month is built from the year and month fields and read back below by its
            // ExtendMonth text.
            Assert.Contains("CloseAndRebind();", b.Click(create, "Btn_Confirm", Fields("DropPrizeType", "501", "DropCardType", "501", "DropWeave", "在编",
                "DropYear", "2026", "DropMonth", "04", "ChkDepartmentCheck", "on")).Html);
            string run = Browser.Sql("select PrizeExtendId from Pe_AllPrizeExtend where ExtendMonth='2026年04月'").ToString();
            // Creating a run adds one zero, unaudited share for each current top-level structure
            // (OrganizationalStructureNo 1, History '否'), so the two counts match.
            Assert.Equal(Browser.Sql("select count(*) from Os_Structure where OrganizationalStructureNo=1 and History='否'"),
                Browser.Sql("select count(*) from Pe_DepartmentPeizeExtend where PrizeExtendId='" + run + "' and AllMoney=0 and AuditingState='否'"));

            // The list search filters card type by its name, not its number.
            Page list = b.Click(b.Get("DepartmentManage/Run_extend.aspx"), "BtnSearch", Fields("DropYear", "2026", "DropMonth", "04", "DropCardType", "工商银行"));
            var selected = Fields("RgAllPrizeExtend", RowIndex(list, "PrizeExtendId", run));
            // Auditing the run is refused while any share is unaudited. After every share is set
            // to '是' directly, export is still refused until the run itself is audited.
            Assert.Contains("还有部门没有审核", b.Click(list, "BtnAudit", selected).Html);
            Browser.Sql("update Pe_DepartmentPeizeExtend set AuditingState='是' where PrizeExtendId='" + run + "'");
            Assert.Contains("本次发放为通过审核", b.Click(list, "BtnExport", selected).Html);
            b.Click(list, "BtnAudit", selected);
            Assert.Equal("是", Browser.Sql("select AuditingState from Pe_AllPrizeExtend where PrizeExtendId=" + run));

            // A line with an empty BoonDepartmentId still exports, with the teacher's card number
            // and department and the money shown to two decimals.
            Browser.Sql("insert into Pe_PopPrize (PrizeId, PrizeExtendId, TeacherId, Money, BoonDepartmentId) values (5201, '" + run + "', 'f501', 88.5, '')");
            string excel = b.Click(list, "BtnExport", selected).Html;
            // Newlines are removed so each .* in the pattern can cross from one cell to the next.
            Assert.Matches("f501.*会计教师.*6222-501.*88.50.*会计系.*在职.*在编", excel.Replace("\n", ""));

            string delete = "Command$Delete$" + RowIndex(list, "PrizeExtendId", run);
            // An audited run can't be deleted. The state is then reset so the delete can be tried
            // by a role limited to the list page and its search.
            Assert.Contains("该记录已经审核，不能进行调整操作", b.PostBack(list, "RgAllPrizeExtend", delete).Html);
            Browser.Sql("update Pe_AllPrizeExtend set AuditingState='否' where PrizeExtendId=" + run);
            Browser.Sql("insert into Os_UserRole (PdmId, PdmName, Remarks) values (520, '发放查看', '')");
            // Role 520 is granted only the function codes for the list page and its search button.
            Browser.Sql("insert into Os_FunctionCollate values (5201, 520, 'SRMP_Run_extend'), (5202, 520, 'SRMP_Run_extend_BtnSearch')");
            Browser.AddUser("f520", "查看教工", "520;");
            Browser viewer = Browser.SignedIn("f520");
            Page viewed = viewer.Click(viewer.Get("DepartmentManage/Run_extend.aspx"), "BtnSearch", Fields("DropYear", "2026", "DropMonth", "04", "DropCardType", "工商银行"));
            // For that role the delete postback ends on the error page and the run stays. The
            // signed-in admin's delete afterwards removes the run's shares as well.
            Assert.EndsWith("/PageError.aspx", viewer.PostBack(viewed, "RgAllPrizeExtend", delete).Url);
            Assert.Equal(1L, Browser.Sql("select count(*) from Pe_AllPrizeExtend where PrizeExtendId=" + run));
            b.PostBack(list, "RgAllPrizeExtend", delete);
            Assert.Equal(0L, Browser.Sql("select count(*) from Pe_DepartmentPeizeExtend where PrizeExtendId='" + run + "'"));
        }

        [Fact]
        public void BonusPagesRefuseASignedOutOrUnentitledRequest()
        {
            Run(5331);
            Browser b = Browser.SignedIn();
            Page special = b.Get("DepartmentManage/Run_Extend_SpecialUpdate.aspx?ID=5331");
            // Each page is fetched while signed in, and its form is handed to Refused with the
            // post to try.
            Refused(x => x.Click(special, "BtnConfirm", Fields("TxtMoney", "999")));
            Page update = b.Get("DepartmentManage/Run_Extend_Update.aspx?ID=5331");
            Refused(x => x.Click(update, "BtnConfirm", Fields("RdpAccountTime", "2026-12-01")));
            Page cards = b.Get("DepartmentManage/Run_PrizeCard_Insert.aspx");
            Refused(x => x.Click(cards, "btnSure", Fields("dropCardType", "502"), ("File_SpecialPeople", "cards.xls", StructureTests.Xls(new[] { "教工号", "卡号" }, new[] { "f502", "6227-530" }))));
            Page cardTypes = b.Get("DepartmentManage/Run_PrizeCard_CardType.aspx");
            Refused(x => x.Click(cardTypes, "btnAdd", Fields("txtAddCard", "无权银行")));
            Page prizeTypes = b.Get("DepartmentManage/Run_PrizeCard_PrizeType.aspx");
            Refused(x => x.Click(prizeTypes, "btnAdd", Fields("txtAddPrize", "无权奖金")));
            // The final queries show the line still holds 300, no card was added and neither new
            // type name exists.
            Assert.Equal(300m, Browser.Sql("select Money from Pe_PopPrize where PrizeId=5331"));
            Assert.Equal(0L, Browser.Sql("select count(*) from Pe_PrizeCard where CardNo='6227-530'"));
            // Both counts are added in one query, so a single zero covers the two type tables.
            Assert.Equal(0L, Browser.Sql("select (select count(*) from Pe_CardType where TypeName='无权银行') + (select count(*) from Pe_PrizeType where PrizeName='无权奖金')"));
        }

        [Fact]
        public void SpecialPeopleAreImportedChangedAndDeletedTheRunTotalFollowing()
        {
            Run(5301);
            Browser b = Browser.SignedIn();
            Page update = b.Get("DepartmentManage/Run_Extend_Update.aspx?ID=5301");
            // This post carries only the account time; the special-people file is posted
            // separately on the same form.
            Assert.Contains("CloseAndRebind();", b.Click(update, "BtnConfirm", Fields("RdpAccountTime", "2026-04-15")).Html);
            Assert.Equal("2026-04-15", Browser.Sql("select AccountTime from Pe_AllPrizeExtend where PrizeExtendId=5301"));
            byte[] special = StructureTests.Xls(new[] { "教工号", "金额" }, new[] { "f501", "50" }, new[] { "f502", "20" });
            // f501 already has a line in this run, so a sheet naming f501 is refused; the retry
            // drops f501.
            Assert.Contains("f501已经考核过", b.Click(update, "BtnConfirm", null, ("File_SpecialPeople", "special.xls", special)).Html);
            special = StructureTests.Xls(new[] { "教工号", "金额" }, new[] { "f502", "20" });
            // Before the retry, f502 is given a card of the run's card type 501.
            Browser.Sql("insert ignore into Pe_PrizeCard (Id, TeachersNo, TypeNo, CardNo, State) values (504, 'f502', '501', '6222-504', '是')");
            Assert.Contains("CloseAndRebind();", b.Click(update, "BtnConfirm", null, ("File_SpecialPeople", "special.xls", special)).Html);
            // The run total grows by the imported amount: 300 + 20 = 320.
            Assert.Equal(320m, Browser.Sql("select AllMoney from Pe_AllPrizeExtend where PrizeExtendId=5301"));

            Page people = b.Get("DepartmentManage/Run_Extend_Special.aspx?ID=5301");
            Assert.Contains("<td>f502</td><td>审计教师</td><td>20.00</td>", people.Html);
            // The special list shows f502's imported line but not f501's line from Run, which has
            // SpecialPeople '否'.
            Assert.DoesNotContain(">f501<", people.Html);
            string prize = Browser.Sql("select PrizeId from Pe_PopPrize where PrizeExtendId='5301' and TeacherId='f502'").ToString();
            Page change = b.Get("DepartmentManage/Run_Extend_SpecialUpdate.aspx?ID=" + prize);
            Assert.Contains("CloseAndRebind();", b.Click(change, "BtnConfirm", Fields("TxtMoney", "45")).Html);
            // Changing 20 to 45 moves the total by the difference: 320 + 25 = 345.
            Assert.Equal(345m, Browser.Sql("select AllMoney from Pe_AllPrizeExtend where PrizeExtendId=5301"));
            Browser.Sql("update Pe_AllPrizeExtend set AuditingState='是' where PrizeExtendId=5301");
            // Deleting is refused while the run is audited. Once it is reset, deleting row 0,
            // f502's only line, brings the total back to 300.
            Assert.Contains("该记录已经审核", b.PostBack(people, "RgSpecialPeople", "Command$Delete$0").Html);
            Browser.Sql("update Pe_AllPrizeExtend set AuditingState='否' where PrizeExtendId=5301");
            Assert.DoesNotContain(">f502<", b.PostBack(people, "RgSpecialPeople", "Command$Delete$0").Html);
            Assert.Equal(300m, Browser.Sql("select AllMoney from Pe_AllPrizeExtend where PrizeExtendId=5301"));
        }

        [Fact]
        public void ARunsSharesAndAShareLinesShowWithTheirSums()
        {
            Run(5401);
            Browser b = Browser.SignedIn();
            Page shares = b.Get("DepartmentManage/Run_Extend_Detail.aspx?ID=5401");
            // 5402 is department 5012's empty share, and the footer sums the shares to 300.
            Assert.Contains("<td>会计系</td><td>300.00</td><td>是</td>", shares.Html);
            Assert.Contains("data-key-DepartmentExtendId=\"5402\"", shares.Html);
            Assert.Contains("<td>总金额：300.00</td>", shares.Html);
            Page lines = b.Get("DepartmentManage/Run_Extend_Detail_Detail.aspx?ID=5401");
            Assert.Contains("<td>f501</td><td>会计教师</td><td>会计系</td><td>300.00</td>", lines.Html);
            // Searching by part of f502's name leaves out f501's line.
            Assert.DoesNotContain(">f501<", b.Click(lines, "BtnSearch", Fields("TxtUserName", "审计")).Html);
        }
    
        [Fact]
        public void ADepartmentImportsChangesAndDeletesItsPeopleAndAuditsItsShareTheTotalsFollowing()
        {
            Run(5501);
            // f502 is given a card of the run's card type before the import.
            Browser.Sql("insert ignore into Pe_PrizeCard (Id, TeachersNo, TypeNo, CardNo, State) values (5501, 'f502', '501', '6222-5501', '是')");
            // Signed in as f502, the audit list shows only the share of f502's department, 5012.
            Browser b = Browser.SignedIn("f502");
            Page shares = b.Get("DepartmentManage/Run_deparentment_audit.aspx");
            Assert.Contains("data-key-DepartmentExtendId=\"5502\"", shares.Html);
            Assert.DoesNotContain("data-key-DepartmentExtendId=\"5501\"", shares.Html);

            Page import = b.Get("DepartmentManage/Run_deparentment_auditImport.aspx?ID=5502");
            Assert.Contains("课时津贴", import.Html);
            byte[] sheet = StructureTests.Xls(new[] { "教工号", "金额" }, new[] { "f502", "100" }, new[] { "f501", "50" });
            // A sheet naming someone outside the share's department is refused as a whole. The
            // retry imports f502 alone for 100, which raises the run from 300 to 400.
            Assert.Contains("f501不在本部门", b.Click(import, "BtnConfirm", null, ("File_SpecialPeople", "people.xls", sheet)).Html);
            sheet = StructureTests.Xls(new[] { "教工号", "金额" }, new[] { "f502", "100" });
            Assert.Contains("CloseAndRebind();", b.Click(import, "BtnConfirm", null, ("File_SpecialPeople", "people.xls", sheet)).Html);
            Assert.Equal(400m, Browser.Sql("select AllMoney from Pe_AllPrizeExtend where PrizeExtendId=5501"));

            Page lines = b.Get("GL/Run_deparentment_auditViewDetails.aspx?ID=5502");
            Assert.Contains("<td>f502</td><td>审计教师</td><td>100.00</td>", lines.Html);
            // The imported line's BoonDepartmentId is the share id 5502, and that finds its
            // PrizeId.
            string prize = Browser.Sql("select PrizeId from Pe_PopPrize where BoonDepartmentId='5502'").ToString();
            Assert.Contains("CloseAndRebind();", b.Click(b.Get("DepartmentManage/Run_Department_auditUpdate.aspx?ID=" + prize), "BtnConfirm", Fields("TxtMoney", "120")).Html);
            // Raising 100 to 120 moves both the share and the run by 20, which gives
            // 120.00/420.00.
            Assert.Equal("120.00/420.00", Browser.Sql("select concat(D.AllMoney, '/', A.AllMoney) from Pe_DepartmentPeizeExtend D join Pe_AllPrizeExtend A on A.PrizeExtendId=D.PrizeExtendId where D.DepartmentExtendId=5502"));

            b.Click(shares, "BtnAudit", Fields("RgDeparentment", RowIndex(shares, "DepartmentExtendId", "5502")));
            // Auditing marks the share '是' and stamps it with the current day, compared here as
            // yyyy-MM-dd text.
            Assert.Equal("是" + DateTime.Now.ToString("yyyy-MM-dd"), Browser.Sql("select concat(AuditingState, AuditingTime) from Pe_DepartmentPeizeExtend where DepartmentExtendId=5502"));
            // An audited share refuses the delete. After a reset, deleting the line takes 120 from
            // both totals, which gives 0.00/300.00.
            Assert.Contains("该记录已经审核", b.PostBack(lines, "RgDeparentmentDetail", "Command$Delete$0").Html);
            Browser.Sql("update Pe_DepartmentPeizeExtend set AuditingState='否' where DepartmentExtendId=5502");
            Assert.DoesNotContain(">f502<", b.PostBack(lines, "RgDeparentmentDetail", "Command$Delete$0").Html);
            Assert.Equal("0.00/300.00", Browser.Sql("select concat(D.AllMoney, '/', A.AllMoney) from Pe_DepartmentPeizeExtend D join Pe_AllPrizeExtend A on A.PrizeExtendId=D.PrizeExtendId where D.DepartmentExtendId=5502"));
        }

        [Fact]
        public void AShareIsClearedAndItsAuditKeptOnceTheRunIsAudited()
        {
            Run(5601);
            // A 40 line is attached to share 5602 directly, and the share's AllMoney is left at
            // its 0 from Run.
            Browser.Sql("insert into Pe_PopPrize (PrizeId, PrizeExtendId, TeacherId, Money, BoonDepartmentId) values (5602, '5601', 'f502', 40, '5602')");
            Browser b = Browser.SignedIn("f502");
            Page shares = b.Get("DepartmentManage/Run_deparentment_audit.aspx");
            var share = Fields("RgDeparentment", RowIndex(shares, "DepartmentExtendId", "5602"));
            Assert.Contains("<Data ss:Type=\"String\">f502</Data>", b.Click(shares, "BtnExport", share).Html);
            // Clearing removes the share's lines and leaves its total at 0.00. The left join still
            // returns the share row when no lines remain, so the count reads 0.
            Assert.Contains("清除考核人员成功", b.Click(shares, "btnClear", share).Html);
            Assert.Equal("0/0.00", Browser.Sql("select concat(count(P.PrizeId), '/', D.AllMoney) from Pe_DepartmentPeizeExtend D left join Pe_PopPrize P on P.BoonDepartmentId='5602' where D.DepartmentExtendId=5602"));

            Browser.Sql("update Pe_DepartmentPeizeExtend set AuditingState='是' where DepartmentExtendId=5602");
            Browser.Sql("update Pe_AllPrizeExtend set AuditingState='是' where PrizeExtendId=5601");
            // Once the run is audited, cancelling a share's audit is refused and the share stays
            // '是'.
            Assert.Contains("本次发放已经审核", b.Click(shares, "BtnCancelAudit", share).Html);
            Assert.Equal("是", Browser.Sql("select AuditingState from Pe_DepartmentPeizeExtend where DepartmentExtendId=5602"));
        }

        [Fact]
        public void TheFinanceLookupAndItsReportShowTheSameLines()
        {
            Run(5701);
            Browser b = Browser.SignedIn();
            // The partial number f50 still finds f501.
            var filter = Fields("DropYear", "2026", "DropMonth", "03", "txtTeacherNo", "f50");
            Page lookup = b.Click(b.Get("FinanceManage/Run_ExtendLookPop.aspx"), "btnSure", filter);
            Assert.Contains("<td>f501</td><td>会计教师</td><td>会计系</td><td>300.00</td><td>2026年03月</td>", lookup.Html);
            // The report opens on its own page from the same filter, and its f501 cells must equal
            // the lookup's in number.
            Page report = b.Click(lookup, "btnPopExtendReport", filter);
            Assert.Contains("/reports/reportPopExtend.aspx", report.Url);
            Assert.Equal(Regex.Matches(lookup.Html, "<td>f501</td>").Count, Regex.Matches(report.Html, "<td>f501</td>").Count);
            string excel = b.Click(report, "btnExport").Html;
            // The header cell appears once, so the export has a single header row.
            Assert.Single(Regex.Matches(excel, ">教工号<"));
            Assert.Contains("<Data ss:Type=\"String\">f501</Data>", excel);
        }

        [Fact]
        public void TheAuditedRunsListAndARunsPeopleShowWithTheirSums()
        {
            Run(5801);
            // The run is moved to another month and marked audited, so the month filter below
            // finds it there and not under its old month.
            Browser.Sql("update Pe_AllPrizeExtend set ExtendMonth='2026年05月', AuditingState='是' where PrizeExtendId=5801");
            Browser b = Browser.SignedIn();
            Page runs = b.Click(b.Get("CX/Select_PrizeExtend.aspx"), "btnSure", Fields("DropYear", "2026", "dropMonth", "05", "dropPrizeType", "501"));
            Assert.Contains("data-key-PrizeExtendId=\"5801\"", runs.Html);
            Assert.Contains("<td>2026年05月</td>", runs.Html);
            Assert.DoesNotContain("2026年03月", runs.Html);
            Page people = b.Get("CX/Select_PrizeExtend_Detail.aspx?PrizeExtendId=5801");
            Assert.Contains("<td>f501</td><td>会计教师</td><td>会计系</td><td>300.00</td>", people.Html);
            // Filtering by department 5012 leaves out f501, whose line belongs to 5011's share.
            Assert.DoesNotContain(">f501<", b.Click(people, "btnSure", Fields("dropDepartment", "5012")).Html);
        }

        [Fact]
        public void ATeacherSeesOnlyTheirOwnAuditedPaymentsAndCards()
        {
            Run(5901);
            Browser.Sql("update Pe_AllPrizeExtend set ExtendMonth='2026年06月', AuditingState='是' where PrizeExtendId=5901");
            // f502 gets a 60 line in the same audited run; the personal page must show it and not
            // f501's 300.
            Browser.Sql("insert into Pe_PopPrize (PrizeId, PrizeExtendId, TeacherId, Money, BoonDepartmentId) values (5902, '5901', 'f502', 60, '5902')");
            Browser b = Browser.SignedIn("f502");
            Page own = b.Click(b.Get("CX/Select_PersonalPrize.aspx"), "btnSure", Fields("dropYear", "2026", "dropMonth", "06"));
            Assert.Contains("<td>课时津贴</td><td>2026年06月</td><td>60.00</td>", own.Html);
            Assert.DoesNotContain("300.00", own.Html);
            // Tab 1 of the strip holds the card view, and f501's card must not appear there.
            Page cards = b.PostBack(own, "RadTabStrip1", "1");
            Assert.DoesNotContain("6222-501<", cards.Html);
            Browser.Sql("insert ignore into Pe_PrizeCard (Id, TeachersNo, TypeNo, CardNo, State) values (5901, 'f502', '501', '6222-5901', '是')");
            // The card shows once f502 has been given one and the type filter is posted.
            Assert.Contains("<td>工商银行</td><td>6222-5901</td>", b.Click(cards, "btnCardSure", Fields("dropPriceCard", "501")).Html);
        }
}
}
