/*
 * Integration tests that drive the shop's role, member, level-rule, card, enquiry, guestbook and
 * business managers against the database, then check the results through fresh manager instances
 * or raw SQL through Db. Every row a test creates carries its instance's random tag or a new Guid,
 * so assertions filter shared tables down to their own rows instead of expecting empty ones.
 * NewUser writes [User] rows with plain SQL, NewOrder writes orders through a manager's data
 * context, and Rows narrows a result set to chosen users. The "shop" collection keeps these tests
 * from running in parallel with each other or with other classes in that collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cosmetic.DataEntity;
using Cosmetic.Logic;
using Xunit;

namespace Cosmetic.Tests
{
    [Collection("shop")]
    public class MemberTests
    {
        /// <summary>
        /// Shared by all tests; it picks the level thresholds in U4 and the month in U9 so separate
        /// runs rarely collide.
        /// </summary>
        private static readonly Random random = new Random();
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own ten hex characters to
        /// append to names, emails and card numbers.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 10);

        /// <summary>A [User] row (no job here writes them: the shop's sign-up is not in the first commit).</summary>
        private static Guid NewUser(string email = null, DateTime? birthday = null, string sex = null, Guid? referee = null, string tel = null)
        {
            // Optional arguments left null are stored as NULL; Integral starts at 0 and MemberCard
            // is "M" plus the first eight hex digits of the id, which U3 reads back through
            // GetMemberCard.
            Guid id = Guid.NewGuid();
            Db.Scalar("INSERT INTO [User] (UserId, Email, Birthday, Sex, Referee, tel, Integral, MemberCard) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, 0, @p6)",
                id, email, birthday, sex, referee, tel, "M" + id.ToString("N").Substring(0, 8));
            return id;
        }

        private static void NewOrder(Guid user, decimal price, string state)
        {
            // The order is submitted at once, so any later manager or SQL read sees it.
            xUserManager manager = new xUserManager();
            manager.m_CosmeticDC.Orders.InsertOnSubmit(new Order { OrderId = Guid.NewGuid(), UserId = user, CreateTime = DateTime.Now, Price = price, State = state });
            manager.m_CosmeticDC.SubmitChanges();
        }

        private static List<DataRow> Rows(DataSet set, params Guid[] users)
        {
            // Keeps only rows of the first table whose UserId is one of the given users, so a
            // search over the whole shared table can be judged by this test's users alone.
            return set.Tables[0].Rows.Cast<DataRow>().Where(r => users.Contains((Guid)r["UserId"])).ToList();
        }

        [Fact]
        public void U1_Roles_LinkedUsersChecked_AndListedByRole()
        {
            Guid a = NewUser(), b = NewUser();
            RoleManager roles = new RoleManager();
            // The link is kept in a variable so its UserRoleId can be looked up and the link
            // deleted at the end.
            UserRole link = new UserRole { UserRoleId = Guid.NewGuid(), UserId = a, RoleCategoryId = roles.GetRoleCategoryByName(RoleManager.ERole.Admin).CategoryId };
            roles.Insert(link);
            roles.Insert(new UserRole { UserRoleId = Guid.NewGuid(), UserId = b, RoleCategoryId = roles.GetRoleCategoryByName(RoleManager.ERole.Blog).CategoryId });
            // Each check uses a new RoleManager, so the answer comes from the database and not
            // from state held in roles.
            Assert.True(new RoleManager().CheckUserRole(a, RoleManager.ERole.Admin));
            Assert.False(new RoleManager().CheckUserRole(b, RoleManager.ERole.Admin));
            List<User> admins = new RoleManager().GetUserByRole(RoleManager.ERole.Admin);
            Assert.Contains(admins, u => u.UserId == a);
            Assert.DoesNotContain(admins, u => u.UserId == b);
            Assert.Contains(new RoleManager().GetUserRoleByRole(RoleManager.ERole.Blog), r => r.UserId == b);
            Assert.Equal(a, new RoleManager().GetUserRoleById(link.UserRoleId).UserId);
            // Category names are sorted before comparing, so the check holds whatever order the
            // rows come back in.
            Assert.Equal(new[] { "Admin", "Blog", "Product" }, new RoleManager().GetAll().Select(c => c.Name).OrderBy(n => n));
            roles.Delete(link);
            // After Delete, a loses the role it was checked to have above.
            Assert.False(new RoleManager().CheckUserRole(a, RoleManager.ERole.Admin));
        }

        [Fact]
        public void U1_RoleChecks_UnknownUserAndLink_RoleCategoriesMadeOnce()
        {
            RoleManager roles = new RoleManager();
            // Called twice to show a second call adds no categories: the count is still three.
            roles.CheckRoleCategory();
            roles.CheckRoleCategory();
            Assert.Equal(3, new RoleManager().GetAll().Count);
            // An unknown user is answered with false and an unknown link id with null, not with an
            // exception.
            Assert.False(roles.CheckUserRole(Guid.NewGuid(), RoleManager.ERole.Product));
            Assert.Null(roles.GetUserRoleById(Guid.NewGuid()));
        }

        [Fact]
        public void U2_SiteUsers_ByTelNameEmailReferrer_Level_Consumption()
        {
            xUserManager manager = new xUserManager();
            Guid owner = Guid.NewGuid();
            // first and second share the tel "T"+tag; first and the third user both have tuserid
            // owner, while second's tuserid points at first.
            xuser first = new xuser { id = Guid.NewGuid(), name = "U2a" + tag, email = "a" + tag + "@x.cn", mima = "pw", tel = "T" + tag, time = DateTime.Now.AddDays(-1), tuserid = owner };
            xuser second = new xuser { id = Guid.NewGuid(), name = "U2b" + tag, email = "b" + tag + "@x.cn", mima = "pw", tel = "T" + tag, time = DateTime.Now, tuserid = first.id };
            manager.Insert(first);
            manager.Insert(second);
            manager.Insert(new xuser { id = Guid.NewGuid(), name = "U2c" + tag, tel = "O" + tag, time = DateTime.Now, tuserid = owner });
            xUserManager read = new xUserManager();
            // Both users with that tel come back, the one with the later time first: second (now)
            // before first (a day ago).
            Assert.Equal(new[] { second.id, first.id }, read.GetAlles("T" + tag).Select(u => u.id));
            Assert.Equal(first.id, read.LoginValidate("U2a" + tag, "pw").id);
            // A wrong mima gives null rather than throwing.
            Assert.Null(read.LoginValidate("U2a" + tag, "wrong"));
            Assert.Equal(second.id, read.GetUserByEmail("b" + tag + "@x.cn").id);
            Assert.Equal("b" + tag + "@x.cn", read.GetUserByname("U2b" + tag).email);
            // GetAlles10(owner) counts users whose tuserid is owner: first and the third one, so
            // 2.
            Assert.Equal(2, read.GetAlles10(owner).Count);
            // The row for second must carry, under "tname", the name of first, the user its
            // tuserid points to.
            Assert.Equal("U2a" + tag, Repo.Field(read.GetAllnumbers().Cast<object>().Single(r => (Guid)Repo.Field(r, "id") == second.id), "tname"));
            Assert.Contains(read.GetAlles1(), u => u.id == second.id);
            // UpdateInformations is static and writes jibie, read back through a new manager.
            xUserManager.UpdateInformations(first.id, "VIP");
            Assert.Equal("VIP", new xUserManager().GetUserById(first.id).jibie);

            Guid buyer = NewUser(), other = NewUser();
            NewOrder(buyer, 100m, "完成");
            NewOrder(buyer, 40m, "取消");
            NewOrder(other, 7m, "取消");
            // buyer has orders of 100 and 40 in two different states, so GetAccConsume's 140
            // counts both, and other's 7 is left out.
            Assert.Equal(140m, read.GetAccConsume(buyer));
            // GetAccBack counts only the 40 order, the one in the second state.
            Assert.Equal(40m, read.GetAccBack(buyer));
            new DiscountCardManger().Insert(new DiscountCard { Id = "U2" + tag, UserId = buyer });
            Assert.Equal("U2" + tag, read.GetDiscountCardByUserId(buyer).Single().Id);
            Assert.Equal(buyer, read.GetDiscountCardById("U2" + tag).UserId);
            // An unknown card id throws instead of returning null.
            Assert.Throws<InvalidOperationException>(() => read.GetDiscountCardById("none" + tag));
            manager.Delete(second);
            // After Delete, GetUserByIds returns null for the removed user.
            Assert.Null(new xUserManager().GetUserByIds(second.id));
        }

        [Fact]
        public void U3_Members_SearchFilters_Level_Password_Card()
        {
            string mail = "m" + tag + "@x.cn";
            // a is the referee of both b and c; c has no email, birthday or sex.
            Guid a = NewUser(mail, new DateTime(1990, 5, 1), "女");
            Guid b = NewUser("n" + tag + "@x.cn", new DateTime(1991, 6, 1), "男", a);
            Guid c = NewUser(null, null, null, a);
            // Only a gets a UserInfo row, so only a's row can show an Address.
            Db.Scalar("INSERT INTO UserInfo (UserId, Address) VALUES (@p0, @p1)", a, "上海" + tag + "路");
            NewOrder(a, 100m, "完成");
            NewOrder(a, 50m, "完成");
            NewOrder(a, 30m, "取消");
            NewOrder(b, 20m, "完成");
            // Returns the one row among a, b and c in a search result and throws if none or
            // several of them match.
            Func<DataSet, Guid> only = set => (Guid)Rows(set, a, b, c).Single()["UserId"];
            DataRow row = Rows(MemberManager.SearchByEmail(mail, null, null, 0, 0, null), a, b, c).Single();
            // PayCount is 3, all of a's orders whatever their state, while PayAll's 150 is only
            // the two completed-state orders, 100 + 50, leaving out the 30.
            Assert.Equal(3, Convert.ToInt32(row["PayCount"]));
            Assert.Equal(150m, Convert.ToDecimal(row["PayAll"]));
            // UserCount is 2: b and c, whose referee is a.
            Assert.Equal(2, Convert.ToInt32(row["UserCount"]));
            Assert.Equal("上海" + tag + "路", row["Address"]);
            // The third argument filters by sex and keeps only b.
            Assert.Equal(b, only(MemberManager.SearchByEmail(null, null, "男", 0, 0, null)));
            // The last argument is matched against data that only a carries, its tagged address.
            Assert.Equal(a, only(MemberManager.SearchByEmail(null, null, null, 0, 0, tag)));
            // A 2 in the fifth argument keeps a, which has three orders and two referred users,
            // and drops b and c.
            Assert.Equal(a, only(MemberManager.SearchByEmail(null, null, null, 0, 2, null)));
            // GetAllData sums every order of a, 100 + 50 + 30 = 180, unlike the search's 150.
            Assert.Equal(180m, Convert.ToDecimal(Rows(MemberManager.GetAllData(), a).Single()["PayAll"]));

            // The return value is the number of rows updated.
            Assert.Equal(1, MemberManager.UpdateLevelByEmail("金卡", mail));
            // The lookup finds a's level even with a leading space before the email.
            Assert.Equal("金卡", MemberManager.SearchLevelByEmail(" " + mail));
            Assert.True(MemberManager.UpdatePassword(a.ToString(), "new" + tag));
            // The new password is read back from GetAllData as the same text.
            Assert.Equal("new" + tag, Rows(MemberManager.GetAllData(), a).Single()["Password"]);
            Assert.Equal("M" + a.ToString("N").Substring(0, 8), MemberManager.GetMemberCard(a.ToString()));
            xuser site = new xuser { id = Guid.NewGuid(), name = "U3" + tag, mima = "old", time = DateTime.Now };
            new xUserManager().Insert(site);
            // UpdatePasswords writes an xuser's mima, which LoginValidate then accepts.
            Assert.True(MemberManager.UpdatePasswords(site.id.ToString(), "new"));
            Assert.NotNull(new xUserManager().LoginValidate("U3" + tag, "new"));
            // A minimum of 120 keeps a (PayAll 150) and drops b (20).
            Assert.Equal(a, only(MemberManager.SearchByEmail(null, null, null, 120m, 0, null)));
            // The birthday filter keeps a but not b, born a year later, nor c, which has no
            // birthday.
            Assert.Equal(a, only(MemberManager.SearchByEmail(null, "1990-01-01", null, 0, 0, null)));
        }

        [Fact]
        public void U3_MemberErrors_UnknownEmailOrUser()
        {
            // An unknown email updates no rows and reports 0.
            Assert.Equal(0, MemberManager.UpdateLevelByEmail("金卡", "none" + tag));
            // Unknown emails and users give an empty string, not null.
            Assert.Equal("", MemberManager.SearchLevelByEmail("none" + tag));
            Assert.Equal("", MemberManager.GetMemberCard(Guid.NewGuid().ToString()));
            // An id that isn't a Guid gives false rather than an exception.
            Assert.False(MemberManager.UpdatePassword("not-a-guid", "x"));
        }

        [Fact]
        public void U4_MemberLevels_Rules_RaisedBySingleInvestment_NeverLowered()
        {
            // s is one billion plus a multiple of 1000 below 100,000,000, e.g. 42 gives
            // 1,000,042,000, so s + 150 stays inside this run's step and the largest value still
            // fits in an int.
            int s = 1000000000 + random.Next(0, 100000) * 1000;
            DateTime start = new DateTime(2020, 1, 1), end = new DateTime(2030, 1, 1);
            string silver = "银" + tag, gold = "金" + tag;
            // Each insert reports one row; silver's threshold is s and gold's is s + 100.
            Assert.Equal(1, MemberRegulationManager.InsertRowData(silver, s, 3, 1000, 12, 0.95, start, end, 0, 1));
            Assert.Equal(1, MemberRegulationManager.InsertRowData(gold, s + 100, 3, 5000, 12, 0.9, start, end, 0, 2));
            // The update finds the rule by its level name and changes the third argument from 3 to
            // 6, read back below as Months.
            Assert.Equal(1, MemberRegulationManager.UpdateRowData(silver, s, 6, 1000, 12, 0.95, start, end, 0, 1));
            List<DataRow> rules = MemberRegulationManager.GetAllDataList().Tables[0].Rows.Cast<DataRow>().Where(r => ((string)r["Level"]).EndsWith(tag)).OrderBy(r => (int)r["SingleInvestment"]).ToList();
            Assert.Equal(new[] { silver, gold }, rules.Select(r => (string)r["Level"]));
            Assert.Equal(6, (int)rules[0]["Months"]);
            Assert.Equal(0.95, Convert.ToDouble(rules[0]["DiscountRate"]));

            Guid user = NewUser();
            Func<object> level = () => Db.Scalar("SELECT [Level] FROM [User] WHERE UserId = @p0", user);
            // An investment of s + 50 clears silver's threshold but not gold's.
            MemberRegulationManager.RaisLevelBySingleInvestment(user.ToString(), s + 50);
            Assert.Equal(silver, level());
            MemberRegulationManager.RaisLevelBySingleInvestment(user.ToString(), s + 150);
            Assert.Equal(gold, level());
            // A smaller investment after reaching gold leaves the level at gold: levels are
            // raised, never lowered.
            MemberRegulationManager.RaisLevelBySingleInvestment(user.ToString(), s + 50);
            Assert.Equal(gold, level());
            Assert.Equal(1, MemberRegulationManager.DeleteRowData(silver));
            // Deleting a level that is already gone reports 0 rows.
            Assert.Equal(0, MemberRegulationManager.DeleteRowData(silver));
            Assert.DoesNotContain(MemberRegulationManager.GetAllDataList().Tables[0].Rows.Cast<DataRow>(), r => (string)r["Level"] == silver);
        }

        [Fact]
        public void U5_CardsInUse_BindCashCard_UseCashAndDiscountCards_NewCardNumbers()
        {
            Guid user = NewUser();
            string card = "U5" + tag, other = "U5x" + tag;
            // Both cards have the same code, so the later checks show that binding touches only
            // the named card.
            new CashCardManger().Insert(new CashCard { CardNum = card, ValidateCode = "1234", balance = 500m });
            new CashCardManger().Insert(new CashCard { CardNum = other, ValidateCode = "1234", balance = 9m });
            new IntegralManager().BindUser(card, user, "1234");
            Assert.Equal(user, new IntegralManager().GetCashCard(card).UserId);
            Assert.Null(new IntegralManager().GetCashCard(other).UserId);

            IntegralManager manager = new IntegralManager();
            // Each use subtracts UseCashCard from the card's balance: 500 - 120 - 80 = 300.
            manager.UseCashCard(new Order { OrderId = Guid.NewGuid(), OrderNum = "A" + tag, UserId = user, UsedCashCardId = card, UseCashCard = 120m });
            manager.UseCashCard(new Order { OrderId = Guid.NewGuid(), OrderNum = "B" + tag, UserId = user, UsedCashCardId = card, UseCashCard = 80m });
            // An order with an empty UsedCashCardId changes no card; other still holds 9.
            manager.UseCashCard(new Order { UsedCashCardId = "", UseCashCard = 1m });
            Assert.Equal(300m, new IntegralManager().GetCashCard(card).balance);
            Assert.Equal(9m, new IntegralManager().GetCashCard(other).balance);
            // Sorting by OrderNum puts order A before B, so the balances after each use read 380,
            // then 300.
            List<CashCardUseLog> log = new IntegralManager().GetCardLog(card).OrderBy(l => l.OrderNum).ToList();
            Assert.Equal(new[] { 380m, 300m }, log.Select(l => l.Balance));
            Assert.Equal(new[] { 120m, 80m }, log.Select(l => l.UsedAmount));

            new DiscountCardManger().Insert(new DiscountCard { Id = "D1" + tag, UserId = user });
            new DiscountCardManger().Insert(new DiscountCard { Id = "D2" + tag, UserId = user });
            // Only D1 is marked IsUsed; D2, on the same user, stays unused.
            new IntegralManager().UseDiscountCard(new Order { UsedDiscountCardId = "D1" + tag });
            Assert.Equal(new[] { "D1" + tag }, new xUserManager().GetDiscountCardByUserId(user).Where(d => d.IsUsed).Select(d => d.Id));

            // New card numbers: the first of an empty stock is 1, and 999 is followed by 1000, not by 10 again.
            Db.Sql("DELETE FROM CashCard");
            // The whole table is emptied first, so the numbering starts from a known stock.
            new IntegralManager().InsertCashCard("ZZ", 1);
            Assert.True(new CashCardManger().CheckExists("ZZ1"));
            // ZZ999 is added directly with no other fields, as the highest existing number for the
            // next calls to follow.
            new CashCardManger().Insert(new CashCard { CardNum = "ZZ999" });
            new IntegralManager().InsertCashCard("ZZ", 2);
            new IntegralManager().InsertCashCard("ZZ", 1);
            // The expected list is in string order of CardNum, which is why ZZ999 sorts last and
            // ZZ1000 comes right after ZZ1.
            Assert.Equal(new[] { "ZZ1", "ZZ1000", "ZZ1001", "ZZ1002", "ZZ999" }, Db.Sql("SELECT CardNum FROM CashCard ORDER BY CardNum").Rows.Cast<DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void U5_CardErrors_UnknownCard_WrongCode_UnknownDiscountCard()
        {
            string card = "U5e" + tag;
            new CashCardManger().Insert(new CashCard { CardNum = card, ValidateCode = "1234", balance = 5m });
            // Assert.Throws needs the exact type, so BindUser must throw a plain Exception
            // carrying these message texts.
            Assert.Equal("该卡号不存在", Assert.Throws<Exception>(() => new IntegralManager().BindUser("none" + tag, Guid.NewGuid(), "1234")).Message);
            Assert.Equal("验证码不正确", Assert.Throws<Exception>(() => new IntegralManager().BindUser(card, Guid.NewGuid(), "9999")).Message);
            // A failed bind leaves the card without a user.
            Assert.Null(new IntegralManager().GetCashCard(card).UserId);
            // Unknown card numbers throw InvalidOperationException rather than returning null or
            // doing nothing.
            Assert.Throws<InvalidOperationException>(() => new IntegralManager().GetCashCard("none" + tag));
            Assert.Throws<InvalidOperationException>(() => new IntegralManager().UseCashCard(new Order { UsedCashCardId = "none" + tag, UseCashCard = 1m }));
            Assert.Throws<InvalidOperationException>(() => new IntegralManager().UseDiscountCard(new Order { UsedDiscountCardId = "none" + tag }));
            // A card that was never used has an empty log.
            Assert.Empty(new IntegralManager().GetCardLog(card));
        }

        [Fact]
        public void U5_IntegralSetting_AppliedToTheCategorysProducts_AndLogged()
        {
            IntegralManager manager = new IntegralManager();
            Guid sup = Guid.NewGuid(), cat = Guid.NewGuid(), sub = Guid.NewGuid();
            Guid[] products = { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() };
            // The first two products sit in sub and the third in cat.
            Guid[] categories = { sub, sub, cat };
            for (int i = 0; i < 3; i++)
                manager.m_CosmeticDC.Products.InsertOnSubmit(new Product { ProductId = products[i], Name = "U5" + tag + i, PictureUrl = "", CreateTime = DateTime.Now, ProductCategoryId = categories[i] });
            manager.m_CosmeticDC.SubmitChanges();
            DateTime start = new DateTime(2024, 1, 1), end = new DateTime(2024, 12, 31);
            // With sub given, only the products in sub get 10 and 1.5.
            new IntegralManager().WriteIntegralLog(start, end, 10m, 1.5m, sup, cat, sub);
            // Without a sub category, the products of cat get 20 and 2.5, and those in sub keep
            // 10.
            new IntegralManager().WriteIntegralLog(start, end, 20m, 2.5m, sup, cat);
            Dictionary<Guid, Product> read = new IntegralManager().m_CosmeticDC.Products.Where(p => products.Contains(p.ProductId)).ToDictionary(p => p.ProductId);
            Assert.Equal(new decimal?[] { 10m, 10m, 20m }, products.Select(p => read[p].Integral));
            Assert.Equal(new decimal?[] { 1.5m, 1.5m, 2.5m }, products.Select(p => read[p].coefficient));
            List<IntegralSetting> log = new IntegralManager().GetIntegralLog().Cast<IntegralSetting>().Where(l => l.SupCategoryId == sup).OrderBy(l => l.Integral).ToList();
            // Sorted by Integral, the log rows of sup carry sub for the first call and null for
            // the call that gave no sub category.
            Assert.Equal(new Guid?[] { sub, null }, log.Select(l => l.SubCategoryId));
            Assert.Equal(end, log[0].EndDate);

            IntegralManager.UpdateIntegral(7);
            // The value set as an int is read back as the string "7".
            Assert.Equal("7", IntegralManager.SelectIntegral());
        }

        [Fact]
        public void U6_CardStock_CashCards_CardNumbers_RechargeCards()
        {
            Guid user = NewUser(tel: "T" + tag), stranger = Guid.NewGuid();
            CashCardManger cash = new CashCardManger();
            CashCard card = new CashCard { CardNum = "U6" + tag, balance = 100m };
            cash.Insert(card);
            // Marks the card used and binds it to user in one static call.
            CashCardManger.UpdateInformation(card.CardNum, true, user);
            Assert.Equal(user, new CashCardManger().CheckExistes(card.CardNum).UserId);
            // Db.Scalar returns the boxed bool, so it is compared to a boxed true.
            Assert.Equal(true, Db.Scalar("SELECT IsUsed FROM CashCard WHERE CardNum = @p0", card.CardNum));
            cash = new CashCardManger();
            // The card is read and deleted through the same manager.
            cash.Delete(cash.CheckExistes(card.CardNum));
            Assert.False(new CashCardManger().CheckExists(card.CardNum));

            CardNumbersManger cards = new CardNumbersManger();
            cardnumber first = new cardnumber { cardnumbers = "C1" + tag }, second = new cardnumber { cardnumbers = "C2" + tag };
            cards.Insert(first);
            cards.Insert(second);
            CardNumbersManger readCards = new CardNumbersManger();
            Assert.Equal(2, readCards.GetAll().Count(c => c.cardnumbers.EndsWith(tag)));
            // Ids are read back after Insert, so the inserted objects carry the ids the database
            // gave them.
            Assert.Equal(second.id, readCards.CheckExistes("C2" + tag).id);
            Assert.Equal("C1" + tag, readCards.GetProductById(first.id).cardnumbers);
            Assert.Equal(first.id, readCards.GetCashCard("C1" + tag).id);
            CardNumbersManger.UpdateInformation(first.id, true);
            // Only first is flagged; second keeps false.
            Assert.Equal(true, Db.Scalar("SELECT Isuserd FROM cardnumber WHERE id = @p0", first.id));
            Assert.Equal(false, Db.Scalar("SELECT Isuserd FROM cardnumber WHERE id = @p0", second.id));
            cards.Delete(second);
            Assert.False(new CardNumbersManger().CheckExists("C2" + tag));

            numbersManger recharge = new numbersManger();
            numbers a = new numbers { number = "N1" + tag, ynumber = "Y1", blance = 50m, userid = user };
            numbers b = new numbers { number = "N2" + tag, ynumber = "Y2", blance = 60m, userid = stranger };
            recharge.Insert(a);
            recharge.Insert(b);
            numbersManger readNumbers = new numbersManger();
            Assert.Equal(2, readNumbers.GetAll().Count(n => n.number.EndsWith(tag)));
            // Picks the single tagged row from a result and throws if there are none or several.
            Func<IEnumerable, object> ours = rows => rows.Cast<object>().Single(r => ((string)Repo.Field(r, "number")).EndsWith(tag));
            // Only one tagged row comes back, the one for user with its tel; b, whose userid has
            // no [User] row, is not listed.
            Assert.Equal("T" + tag, Repo.Field(ours(readNumbers.GetAllnumbers()), "tel"));
            Assert.Equal("N1" + tag, Repo.Field(ours(new CardNumbersManger().GetAllnumbers()), "number"));
            Assert.Equal(b.id, readNumbers.CheckExistes("N2" + tag).id);
            // GetnumbersByuserid is looked up here by number, while GetnumbersByuserid1 below
            // takes a user id.
            Assert.Equal(a.id, readNumbers.GetnumbersByuserid("N1" + tag).id);
            Assert.Equal(b.id, readNumbers.GetnumbersByuserid1(stranger).id);
            // The call sets IsUsed, userid and blance together, all checked on one re-read row.
            numbersManger.UpdateInformation(b.id, true, user, 10m);
            numbers updated = new numbersManger().GetProductById(b.id);
            Assert.Equal(new object[] { true, user, 10m }, new object[] { updated.IsUsed, updated.userid, updated.blance });
            Guid product = Guid.NewGuid();
            // UpdateInformations writes only the ProductId of the given row.
            numbersManger.UpdateInformations(a.id, product);
            Assert.Equal(product, Db.Scalar("SELECT ProductId FROM numbers WHERE id = @p0", a.id));
            recharge.Delete(a);
            Assert.Null(new numbersManger().CheckExistes("N1" + tag));
        }

        [Fact]
        public void U6_CardStockErrors_DuplicateNumbers_UnknownIds()
        {
            numbersManger manager = new numbersManger();
            manager.Insert(new numbers { number = "D" + tag, userid = Guid.NewGuid() });
            manager.Insert(new numbers { number = "D" + tag, userid = Guid.NewGuid() });
            // With two rows sharing a number, CheckExists reports true but the single-row lookups
            // return null.
            Assert.True(manager.CheckExists("D" + tag));
            Assert.Null(manager.CheckExistes("D" + tag));
            Assert.Null(manager.GetnumbersByuserid("D" + tag));
            Assert.Null(manager.GetnumbersByuserid1(Guid.NewGuid()));
            // Unknown ids throw InvalidOperationException instead of returning null.
            Assert.Throws<InvalidOperationException>(() => manager.GetProductById(-1));
            Assert.Throws<InvalidOperationException>(() => new CardNumbersManger().GetProductById(-1));
            Assert.Throws<InvalidOperationException>(() => new CardNumbersManger().GetCashCard("none" + tag));
            // Unlike the lookups above, CashCardManger.CheckExistes returns null for an unknown
            // card.
            Assert.Null(new CashCardManger().CheckExistes("none" + tag));
        }

        [Fact]
        public void U7_Enquiries_ByTelAndEmail_DuplicatesNotFound()
        {
            infoManger manager = new infoManger();
            manager.Insert(new infor { tel = "1" + tag, email = "a" + tag });
            manager.Insert(new infor { tel = "2" + tag, email = "b" + tag });
            manager.Insert(new infor { tel = "2" + tag, email = "c" + tag });
            Assert.Equal("a" + tag, manager.CheckExistes("1" + tag).email);
            Assert.Equal("2" + tag, manager.CheckExistemail("c" + tag).tel);
            // The tel "2"+tag is on two rows, so the lookup by tel returns null, while the unique
            // email "c"+tag still finds its row.
            Assert.Null(manager.CheckExistes("2" + tag));
            Assert.Null(manager.CheckExistemail("none" + tag));
        }

        [Fact]
        public void U8_Guestbook_NewestFirst_JoinedToUsers_Delete()
        {
            Guid user = NewUser();
            liuyanmagers manager = new liuyanmagers();
            liuyan older = new liuyan { useid = user, contents = "old" + tag, creattime = DateTime.Now.AddHours(-2) };
            liuyan newer = new liuyan { useid = user, contents = "new" + tag, fucontents = "re", creattime = DateTime.Now.AddHours(-1) };
            liuyan orphan = new liuyan { useid = Guid.NewGuid(), contents = "orphan" + tag, creattime = DateTime.Now };
            manager.Insert(older);
            manager.Insert(newer);
            manager.Insert(orphan);
            // GetAll lists the newest creattime first: orphan, then newer, then older.
            Assert.Equal(new[] { orphan.id, newer.id, older.id }, new liuyanmagers().GetAll().Where(l => l.contents.EndsWith(tag)).Select(l => l.id));
            Assert.Equal("re", new liuyanmagers().GetliuyanByid(newer.id).fucontents);
            // Only the two messages whose useid has a [User] row come back from the join; orphan
            // does not.
            List<object> joined = new liuyanmagers().GetAllliuyan().Cast<object>().Where(r => ((string)Repo.Field(r, "contents")).EndsWith(tag)).ToList();
            // Ids are sorted because the join's order is not under test.
            Assert.Equal(new[] { older.id, newer.id }, joined.Select(r => (int)Repo.Field(r, "id")).OrderBy(i => i));
            manager.Delete(older);
            // Looking up a deleted message throws.
            Assert.Throws<InvalidOperationException>(() => new liuyanmagers().GetliuyanByid(older.id));
        }

        [Fact]
        public void U9_Business_Numbers_OffSalesByDateLevelAndMonth()
        {
            BusinessManager manager = new BusinessManager();
            BusinessInfo first = new BusinessInfo { UserId = Guid.NewGuid(), BusinessNo = manager.RandomBusinessNo() };
            BusinessInfo second = new BusinessInfo { UserId = Guid.NewGuid(), BusinessNo = manager.RandomBusinessNo() };
            // Business numbers are seven characters from the digits 1 to 9 and the uppercase
            // letters other than O.
            Assert.All(new[] { first.BusinessNo, second.BusinessNo }, no => Assert.Matches("^[1-9A-NP-Z]{7}$", no));
            manager.InsertBusinessInfo(first);
            manager.InsertBusinessInfo(second);
            BusinessManager read = new BusinessManager();
            Assert.Equal(first.BusinessNo, read.GetBusinessInfoById(first.UserId).BusinessNo);
            Assert.Equal(second.UserId, read.GetBusinessInfoByBusinessNo(second.BusinessNo).UserId);
            Assert.Equal(2, read.GetAll().Count(b => b.UserId == first.UserId || b.UserId == second.UserId));

            // The first day of a random month, so separate runs rarely share the month.
            DateTime month = new DateTime(2031, 1 + random.Next(12), 1);
            manager.InsertOffSale(new OffSale { BusinessNo = first.BusinessNo, ProductLevel = "A", CreateTime = month.AddDays(1), OffSalePrice = 10m, DiscountPrice = 8m });
            manager.InsertOffSale(new OffSale { BusinessNo = first.BusinessNo, ProductLevel = "B", CreateTime = month.AddDays(20), OffSalePrice = 5m, DiscountPrice = 4m });
            manager.InsertOffSale(new OffSale { BusinessNo = second.BusinessNo, ProductLevel = "A", CreateTime = month.AddDays(2), OffSalePrice = 7m, DiscountPrice = 6m });
            // This row falls one month later and is left out of every search of the first month.
            manager.InsertOffSale(new OffSale { BusinessNo = first.BusinessNo, ProductLevel = "A", CreateTime = month.AddMonths(1).AddDays(1), OffSalePrice = 1m, DiscountPrice = 1m });
            string[] ours = { first.BusinessNo, second.BusinessNo };
            // The B row is created exactly at the end date, month + 20 days, and is still counted,
            // so the end is inclusive: 2 rows for first and 1 for second make 3.
            Assert.Equal(3, read.GetAllbyDate(month, month.AddDays(20)).Count(o => ours.Contains(o.BusinessNo)));
            Assert.Equal(new[] { 10m, 5m }, read.GetAllByDateByBusinessNo(first.BusinessNo, month, month.AddMonths(1)).OrderBy(o => o.CreateTime).Select(o => o.OffSalePrice));
            // Level A over two months picks first's rows of 10 and 1, skipping the B row of 5.
            Assert.Equal(new[] { 10m, 1m }, read.GetOffSaleByDateByLevel(first.BusinessNo, month, month.AddMonths(2), "A").OrderBy(o => o.CreateTime).Select(o => o.OffSalePrice));
            // A date inside the month selects that whole month, grouped per business and put in
            // the order of ours.
            List<object> counts = read.GetCountByMonth(month.AddDays(9)).Cast<object>().Where(r => ours.Contains((string)Repo.Field(r, "BusinessNo"))).OrderBy(r => Array.IndexOf(ours, Repo.Field(r, "BusinessNo"))).ToList();
            Assert.Equal(new[] { 2, 1 }, counts.Select(r => (int)Repo.Field(r, "Count")));
            // first's sums are 10 + 5 = 15 and 8 + 4 = 12; second has one row of 7 and 6.
            Assert.Equal(new[] { 15m, 7m }, counts.Select(r => (decimal)Repo.Field(r, "OffSalePrice")));
            Assert.Equal(new[] { 12m, 6m }, counts.Select(r => (decimal)Repo.Field(r, "DiscountPrice")));

            manager.DeleteBusinessInfo(second.UserId);
            Assert.Null(manager.GetBusinessInfoById(second.UserId));
            // Deleting a business that no longer exists is expected to pass without throwing.
            manager.DeleteBusinessInfo(second.UserId);
        }
    }
}
