/*
 * Exercises the shop's merchandising managers against a shared database: front-page adverts,
 * subscriptions, reference issues, the three plates and their placeholders, price-band and sales
 * lists, news, product search, sale discounts, coupons and picture slots. Each test tags the rows
 * it writes with a fresh eight-character suffix from U. It then narrows every read to those rows
 * with Mine, Rows or text matches, so rows left by other runs do not disturb the assertions. Reads
 * usually go through a new manager instance rather than the one that wrote. Rows the managers do
 * not create are written directly with Db.Sql, and Repo.Field reads a named value from rows of
 * whatever shape a manager returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using Cosmetic.DataEntity;
using Cosmetic.Logic;
using Xunit;

namespace Cosmetic.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so tests sharing "shop" never
    /// write the same tables at the same moment; the row-count check in M3 leans on this.
    /// </summary>
    [Collection("shop")]
    public class MerchandisingTests
    {
        /// <summary>
        /// Takes the first 8 of the 32 lower-case hex digits that the "N" format gives, with no
        /// hyphens, and appends them to names, links and keys so a test can pick out its own rows.
        /// </summary>
        private static string U()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Materialises any manager result into a list, so it can be counted, indexed and
        /// enumerated more than once.
        /// </summary>
        private static List<object> Rows(IEnumerable rows)
        {
            return rows.Cast<object>().ToList();
        }

        /// <summary>
        /// The rows of the first table of a DataSet, as a lazy sequence.
        /// </summary>
        private static IEnumerable<DataRow> Rows(DataSet rows)
        {
            return rows.Tables[0].Rows.Cast<DataRow>();
        }

        /// <summary>The ids among <paramref name="ids"/> that a list of products or of rows with a ProductId shows, in its order.</summary>
        private static Guid[] Mine(IEnumerable rows, params Guid[] ids)
        {
            return Rows(rows).Select(r => (Guid)Repo.Field(r, "ProductId")).Where(ids.Contains).ToArray();
        }

        /// <summary>
        /// DataSet counterpart of Mine: the ProductId column is read straight from each DataRow,
        /// the table's order is kept and other products are dropped.
        /// </summary>
        private static Guid[] Mine(DataSet rows, params Guid[] ids)
        {
            return Rows(rows).Select(r => (Guid)r["ProductId"]).Where(ids.Contains).ToArray();
        }

        /// <summary>
        /// Keeps whole rows rather than their ids, so later steps can read Id, ProductName or other
        /// fields from the same rows.
        /// </summary>
        private static List<object> Mine(List<object> rows, params Guid[] ids)
        {
            return rows.Where(r => ids.Contains((Guid)Repo.Field(r, "ProductId"))).ToList();
        }

        /// <summary>A product as the product job writes it.</summary>
        private static Guid Product(string name)
        {
            Guid id = Guid.NewGuid();
            // ProductCode is the first six characters of the name, so every caller passes at least
            // six; for example "M3a" followed by u yields "M3a" plus the first three characters of
            // u, which M3 expects back from the sales list.
            new ProductManager().Insert(new Product { ProductId = id, Name = name, PictureUrl = name, BrandId = Guid.NewGuid(), ProductCategoryId = Guid.NewGuid(),
                ProductSeriesId = Guid.NewGuid(), CreateTime = DateTime.Now, Price = 10m, weight = 1, ProductCode = name.Substring(0, 6) });
            return id;
        }

        /// <summary>
        /// Writes each front-page slot, subscriptions and reference issues, then reads them back
        /// through new managers.
        /// </summary>
        [Fact]
        public void M1_FrontPageAdverts_SlotsSubscriptionsReferenceIssues()
        {
            string u = U();
            AdvertiseManager ads = new AdvertiseManager();
            // The three index slots, bottom slot 1, special slot 1 and the recommended picture
            // each take a picture and a link, and every picture carries u.
            ads.UpdateIndexAd01("1" + u, "/1");
            ads.UpdateIndexAd02("2" + u, "/2");
            ads.UpdateIndexAd03("3" + u, "/3");
            ads.SaveBottomAd(1, "b" + u, "/b");
            ads.SaveSpecialRegular(1, "s" + u, "/s");
            ads.SaveRecommandProductPic("r" + u, "/r");
            // A random id from 1000 up keeps the directly inserted special row apart from slot 1
            // and makes a clash with earlier runs unlikely.
            int other = new Random().Next(1000, int.MaxValue);
            // Sequence 0 and an empty link; the assertion below expects this row listed before
            // slot 1.
            Db.Sql("INSERT INTO [dbo].[SpecialRegular] ([Id], [PicUrl], [Url], [Sequence]) VALUES (@p0, @p1, '', 0)", other, "s0" + u);
            AdvertiseManager read = new AdvertiseManager();
            // Slot 3 is checked by its link and the others by their picture; bottom ad 1 is picked
            // out by Id because the list holds every bottom slot.
            Assert.Equal(new[] { "1" + u, "2" + u, "/3", "r" + u, "b" + u }, new[] { read.GetIndexAd01().PicUrl, read.GetIndexAd02().PicUrl, read.GetIndexAd03().Url,
                read.GetRecommandProductPic().PicUrl, read.GetBottomAd().Single(b => b.Id == 1).PicUrl });
            Assert.Equal(new[] { "s0" + u, "s" + u }, read.GetSpecialRegulars().Where(s => s.Id == 1 || s.Id == other).Select(s => s.PicUrl));

            // The second argument decides IsRegistered: empty here reads back false, a Guid string
            // on the next subscription reads back true.
            ads.NewSubScribe("old" + u, "");
            // The pause puts the two subscriptions at different times; the list is expected to
            // show the later one first.
            Thread.Sleep(20);
            ads.NewSubScribe("new" + u, Guid.NewGuid().ToString());
            List<object> subs = Rows(new AdvertiseManager().GetSubScribe()).Where(s => ((string)Repo.Field(s, "Email")).EndsWith(u)).ToList();
            Assert.Equal(new object[] { "new" + u, true, "old" + u, false }, subs.SelectMany(s => new[] { Repo.Field(s, "Email"), Repo.Field(s, "IsRegistered") }));

            ads.CreatePeltenoReferenceIssue("p1" + u, "/p1");
            ads.CreatePeltenoReferenceIssue("p2" + u, "/p2");
            // Issues come back in creation order, and the picture suffix leaves just the two made
            // above.
            List<PeltenoReferenceIssue> issues = new AdvertiseManager().GetPeltenoReferenceIssue().Where(i => i.PicUrl.EndsWith(u)).ToList();
            Assert.Equal(new[] { "p1" + u, "p2" + u }, issues.Select(i => i.PicUrl));
            // Only the second issue changes, and its new link is read back by its id.
            ads.UpdatePeltenoReferenceIssue(issues[1].Id, "p3" + u, "/p3");
            Assert.Equal("/p3", new AdvertiseManager().GetPeltenoReferById(issues[1].Id).Url);
        }

        /// <summary>
        /// Checks how sequence numbers are handed out and what unknown ids and unparsable input do.
        /// </summary>
        [Fact]
        public void M1_ReferenceIssueSequenceRules_UnknownIdsAndBadInput()
        {
            string u = U();
            AdvertiseManager ads = new AdvertiseManager();
            ads.CreatePeltenoReferenceIssue("q1" + u, "");
            ads.CreatePeltenoReferenceIssue("q2" + u, "");
            Func<List<PeltenoReferenceIssue>> mine = () => new AdvertiseManager().GetPeltenoReferenceIssue().Where(i => i.PicUrl.EndsWith(u)).ToList();
            List<PeltenoReferenceIssue> issues = mine();
            int first = issues[0].Id, second = issues[1].Id;
            // Consecutive creates get sequences one apart, for example 7 and 8.
            Assert.Equal(issues[0].Sequence + 1, issues[1].Sequence);
            // The sequence arrives as text and is parsed; with 7 and 8 the first issue moves to 9,
            // past the second.
            ads.UpdatePeltenoReferenceIssueSequence(first, (issues[1].Sequence + 1).ToString());
            // The listing q2, q1, q3 shows a new issue is placed after the moved one, above 9 in
            // the example.
            ads.CreatePeltenoReferenceIssue("q3" + u, "");
            Assert.Equal(new[] { "q2" + u, "q1" + u, "q3" + u }, mine().Select(i => i.PicUrl));
            // Text that is not a number throws FormatException, and the next line shows the stored
            // sequence is left as it was.
            Assert.Throws<FormatException>(() => new AdvertiseManager().UpdatePeltenoReferenceIssueSequence(second, "x"));
            Assert.Equal(issues[1].Sequence, new AdvertiseManager().GetPeltenoReferById(second).Sequence);
            // After a delete, deleting or reading the same id again throws
            // InvalidOperationException rather than doing nothing or returning null.
            new AdvertiseManager().DeletePeltenoReferenceIssueById(first);
            Assert.Throws<InvalidOperationException>(() => new AdvertiseManager().DeletePeltenoReferenceIssueById(first));
            Assert.Throws<InvalidOperationException>(() => new AdvertiseManager().GetPeltenoReferById(first));
            // An unknown bottom slot throws the same way instead of being created.
            Assert.Throws<InvalidOperationException>(() => new AdvertiseManager().SaveBottomAd(-1, "", ""));
            // A user id that is not a Guid throws FormatException, and no subscription row with
            // that address is found afterwards.
            Assert.Throws<FormatException>(() => new AdvertiseManager().NewSubScribe("bad" + u, "not-a-guid"));
            Assert.DoesNotContain(Rows(new AdvertiseManager().GetSubScribe()), s => (string)Repo.Field(s, "Email") == "bad" + u);
        }

        /// <summary>
        /// Checks the big picture and position rules of the three plates, then the Japanese
        /// cosmetic showcase from add to delete.
        /// </summary>
        [Fact]
        public void M2_Plates_BigPicturesAndJapaneseShowcase()
        {
            string u = U();
            AdvertiseManager ads = new AdvertiseManager();
            // The household rule is saved before its picture and the other two plates' rules after
            // theirs, so reading all three back shows that saving a picture and saving a rule keep
            // each other's fields.
            ads.SavePlateHouseHoldPositionRule(false, true);
            ads.UpdateHouseHoldBigPic("hh" + u, "/hh");
            ads.UpdatePlateCosmeticBigPic("jc" + u, "/jc");
            ads.SavePlateCosmeticPositionRule(true, true);
            ads.UpdateClothBigPic("ec" + u, "/ec");
            ads.SavePlateClothPositionRule(true, false);
            AdvertiseManager read = new AdvertiseManager();
            PlateHouseHoldBigPic hh = read.GetPlateHouseHoldBigPic();
            PlateJapaneseCosmeticBigPic jc = read.GetPlateCosmeticBigPic();
            PlateExcellentClothBigPic ec = read.GetPlateClothBigPic();
            // The cosmetic plate is checked by its link, the other two by their picture.
            Assert.Equal(new object[] { "hh" + u, false, true, "/jc", true, true, "ec" + u, true, false }, new object[] { hh.PicUrl, hh.IsLeftPositionPic, hh.IsRightPositionPic,
                jc.Url, jc.IsLeftPositionPic, jc.IsRightPositionPic, ec.PicUrl, ec.IsLeftPositionPic, ec.IsRightPositionPic });

            Guid a = Product("M2a" + u), b = Product("M2b" + u);
            // One comment on b only; the showcase reports it as ProductComment 1 against 0 for a.
            new CommentManager().Insert(new Comment { CommentId = Guid.NewGuid(), ProductId = b, UserId = Guid.NewGuid(), Content = u, Score = 5, CreateTime = DateTime.Now,
                PurchaseChannelsCategoryId = Guid.NewGuid(), BigCategory = Guid.NewGuid() });
            // Products are added by their Guid text, a then b, and the cosmetic plate lists them
            // in that order.
            new ProductManager().AddProductToJapaneseProduct(a.ToString());
            new ProductManager().AddProductToJapaneseProduct(b.ToString());
            Assert.Equal(new[] { a, b }, Mine(new PlateManager().GetPlateCosmeticProducts(), a, b));
            // This listing exposes product names in a "name" field; keeping names ending in u
            // leaves the two made here.
            Assert.Equal(new object[] { "M2a" + u, "M2b" + u }, Rows(new PlateManager().GetPlateCosmeticProducts2()).Select(r => Repo.Field(r, "name")).Where(n => ((string)n).EndsWith(u)));
            // Sorting by ProductName fixes plate[0] as a and plate[1] as b whatever order the
            // showcase returns.
            List<object> plate = Mine(Rows(new ProductManager().GetPlateJapaneseCosmetic()), a, b).OrderBy(r => Repo.Field(r, "ProductName")).ToList();
            Assert.Equal(new object[] { 0, 1 }, plate.Select(r => Repo.Field(r, "ProductComment")));
            // The showcase lists by Sequence: reversed here, b comes first.
            Db.Sql("UPDATE [dbo].[PlateJapaneseCosmetic] SET [Sequence] = -[Sequence] WHERE [ProductId] IN (@p0, @p1)", a, b);
            Assert.Equal(new[] { b, a }, Mine(new ProductManager().GetPlateJapaneseCosmetic(), a, b));
            // a is removed by its showcase row Id through ProductManager; b through PlateManager,
            // which first loads the row entity by Id and then deletes that entity.
            new ProductManager().DeletePlateJapaneseCosmetic((int)Repo.Field(plate[0], "Id"));
            PlateManager plates = new PlateManager();
            plates.DeletePlateCosmeticProtudct(plates.GetPlateJapaneseCosmetic((int)Repo.Field(plate[1], "Id")));
            // Both routes take the product off the cosmetic plate.
            Assert.Empty(Mine(new PlateManager().GetPlateCosmeticProducts(), a, b));
        }

        /// <summary>
        /// Inserts every placeholder kind on each plate and checks which side and picture flag each
        /// lands on, then updates and deletes.
        /// </summary>
        [Fact]
        public void M2_PlaceHolderPositions_OfTheThreePlates()
        {
            string u = U();
            AdvertiseManager ads = new AdvertiseManager();
            // Position names used as picture text, indexed like the Insert delegates: the i-th
            // insert writes names[i].
            string[] names = { "top", "left", "leftpic", "right", "rightpic", "plain" };
            // One entry per plate with the insert methods in the order of names, readers for the
            // top, left and right sides, and the update and delete methods; only the household
            // plate has a sixth, plain insert.
            var plates = new[] {
                new { Insert = new Action<string, string, string, int>[] { ads.InsertPlateHouseHoldPlaceHolderTop, ads.InsertPlateHouseHoldPlaceHolderLeft, ads.InsertPlateHouseHoldPlaceHolderLEFT,
                        ads.InsertPlateHouseHoldPlaceHolderRight, ads.InsertPlateHouseHoldPlaceHolderRIGHT, ads.InsertPlateHouseHoldPlaceHolder },
                    Read = new Func<AdvertiseManager, IEnumerable>[] { m => m.GetPlateHouseHoldPlaceHolderTOP(), m => m.GetPlateHouseHoldPlaceHolderLEFT(), m => m.GetPlateHouseHoldPlaceHolderRIGHT() },
                    Update = new Action<int, string, string, string, int>(ads.UpdatePlateHouseHoldPlaceHolder), Delete = new Action<int>(ads.DeletePlateHouseHoldPlaceHolder) },
                new { Insert = new Action<string, string, string, int>[] { ads.InsertPlateCosmeticPlaceHolderTop, ads.InsertPlateCosmeticPlaceHolderLeft, ads.InsertPlateCosmeticPlaceHolderLEFT,
                        ads.InsertPlateCosmeticPlaceHolderRight, ads.InsertPlateCosmeticPlaceHolderRIGHT },
                    Read = new Func<AdvertiseManager, IEnumerable>[] { m => m.GetPlateCosmeticPlaceHolderTOP(), m => m.GetPlateCosmeticPlaceHolderLEFT(), m => m.GetPlateCosmeticPlaceHolderRIGHT() },
                    Update = new Action<int, string, string, string, int>(ads.UpdatePlateCosmeticPlaceHolder), Delete = new Action<int>(ads.DeletePlateCosmeticPlaceHolder) },
                new { Insert = new Action<string, string, string, int>[] { ads.InsertPlateClothPlaceHolderTop, ads.InsertPlateClothPlaceHolderLeft, ads.InsertPlateClothPicPlaceHolderLEFT,
                        ads.InsertPlateClothPlaceHolderRight, ads.InsertPlateClothPicPlaceHolderRIGHT },
                    Read = new Func<AdvertiseManager, IEnumerable>[] { m => m.GetPlateClothPlaceHolderTOP(), m => m.GetPlateClothPlaceHolderLEFT(), m => m.GetPlateClothPlaceHolderRIGHT() },
                    Update = new Action<int, string, string, string, int>(ads.UpdatePlateClothPlaceHolder), Delete = new Action<int>(ads.DeletePlateClothPlaceHolder) } };
            foreach (var plate in plates)
            {
                // Arguments are picture, link u, a second link left empty and sequence i, so rows
                // on one side follow insertion order, for example left at 1 before leftpic at 2.
                for (int i = 0; i < plate.Insert.Length; i++) plate.Insert[i](names[i], u, "", i);
                // Rows of side i (0 top, 1 left, 2 right) whose Link is u, in the order the reader
                // returns them.
                Func<int, List<object>> side = i => Rows(plate.Read[i](new AdvertiseManager())).Where(h => (string)Repo.Field(h, "Link") == u).ToList();
                // Joins a side's pictures, marking picture placeholders with *, for example
                // "left,leftpic*".
                Func<int, string> show = i => string.Join(",", side(i).Select(h => Repo.Field(h, "PicUrl") + ((bool)Repo.Field(h, "IsPic") ? "*" : "")));
                // Each Left or Right insert and its capitalised twin land on the same side, the
                // twin flagged as a picture; the household's plain insert lands on the right
                // without the flag.
                Assert.Equal(new[] { "top", "left,leftpic*", plate.Insert.Length > 5 ? "right,rightpic*,plain" : "right,rightpic*" }, new[] { show(0), show(1), show(2) });
                // An update changes picture, links and sequence, never the side or the picture flag.
                plate.Update((int)Repo.Field(side(1)[1], "Id"), "moved", u, "", -1);
                plate.Delete((int)Repo.Field(side(0)[0], "Id"));
                // With sequence -1 the moved row now sorts before left at 1, and the top side is
                // empty after its only row is deleted.
                Assert.Equal(new[] { "", "moved*,left" }, new[] { show(0), show(1) });
                // An unknown id throws InvalidOperationException on every plate.
                Assert.Throws<InvalidOperationException>(() => plate.Delete(-1));
            }
        }

        /// <summary>
        /// Checks that the household and cloth showcases take a product once, append new ones in
        /// order and delete by row Id.
        /// </summary>
        [Fact]
        public void M2_ShowcaseRules_HouseholdAndCloth_AddOnceAppendDelete()
        {
            string u = U();
            Guid a = Product("M2c" + u), b = Product("M2d" + u);
            // a is added twice to each showcase; the second add leaves it unchanged while b, added
            // in between, is appended after a.
            foreach (Guid id in new[] { a, b, a })
            {
                new ProductManager().AddProductToHouseHold(id.ToString());
                new ProductManager().AddProductToCloth(id.ToString());
            }
            Assert.Equal(new[] { a, b }, Mine(new PlateManager().GetPlateHouseHold(), a, b));
            Assert.Equal(new[] { a, b }, Mine(new PlateManager().GetPlateCloth(), a, b));
            // Whole rows are kept, captured before the sequences are reversed, so their Ids can be
            // deleted below.
            List<object> household = Mine(Rows(new ProductManager().GetPlateHouseHold()), a, b), cloth = Mine(Rows(new ProductManager().GetPlateExcellentCloth()), a, b);
            // Both showcases join the product name; sorting makes the check independent of their
            // order.
            Assert.Equal(new[] { "M2c" + u, "M2c" + u, "M2d" + u, "M2d" + u }, household.Concat(cloth).Select(r => (string)Repo.Field(r, "ProductName")).OrderBy(n => n));
            // Both showcases list by Sequence: reversed here, b comes first.
            foreach (string table in new[] { "PlateHouseHold", "PlateExcellentCloth" })
                Db.Sql("UPDATE [dbo].[" + table + "] SET [Sequence] = -[Sequence] WHERE [ProductId] IN (@p0, @p1)", a, b);
            Assert.Equal(new[] { b, a }, Mine(new ProductManager().GetPlateHouseHold(), a, b));
            Assert.Equal(new[] { b, a }, Mine(new ProductManager().GetPlateExcellentCloth(), a, b));
            // Product ids are parsed as Guids, so a malformed one throws FormatException.
            Assert.Throws<FormatException>(() => new ProductManager().AddProductToCloth("not-a-guid"));
            new ProductManager().DeletePlateHouseHold((int)Repo.Field(household[0], "Id"));
            new ProductManager().DeletePlateExcellentCloth((int)Repo.Field(cloth[0], "Id"));
            // One row is left in each showcase, read through two different managers: 1 + 1 = 2.
            Assert.Equal(2, Mine(new PlateManager().GetPlateHouseHold(), a, b).Length + Mine(Rows(new ProductManager().GetPlateExcellentCloth()), a, b).Count);
            // Deleting an Id that is already gone throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new ProductManager().DeletePlateHouseHold((int)Repo.Field(household[0], "Id")));
            Assert.Throws<InvalidOperationException>(() => new ProductManager().DeletePlateExcellentCloth((int)Repo.Field(cloth[0], "Id")));
        }

        /// <summary>
        /// Checks the ordering of the price-band, monthly, weekly and time-limited sale lists and
        /// their deletes.
        /// </summary>
        [Fact]
        public void M3_PriceBandAndPromotionLists()
        {
            string u = U();
            Guid a = Product("M3a" + u), b = Product("M3b" + u);
            // Each table gets b at sequence -1 and a at -2; every reader below returns a first, so
            // a lower sequence is listed first.
            foreach (string table in new[] { "jiuju", "wubai", "yiqian", "sanqian", "yiwan", "fontprod" })
            {
                Db.Sql("INSERT INTO [dbo].[" + table + "] ([ProductId], [Sequence]) VALUES (@p0, -1)", b);
                Db.Sql("INSERT INTO [dbo].[" + table + "] ([ProductId], [Sequence]) VALUES (@p0, -2)", a);
            }
            PlateManager plates = new PlateManager();
            foreach (IEnumerable list in new[] { plates.GetjiujuProducts(), plates.Getwubaiproduct(), plates.Getyiqianproduct(), plates.Getsanqianproduct(), plates.Getyiwanproduct(), plates.Getfontprod() })
                Assert.Equal(new[] { a, b }, Mine(list, a, b));

            // Lowest sequences, so that the short lists (first 4, 3, 1) show these rows.
            plates.Inserthot(new MonthlySales { ProductId = b, Sequence = -1999999999 });
            // a's sequence is one lower than b's, so a leads both the monthly and weekly lists;
            // -2000000000 still fits in an int.
            plates.Inserthot(new MonthlySales { ProductId = a, Sequence = -2000000000 });
            plates.Insertxinpin(new WeeklySales { ProductId = b, Sequence = -1999999999 });
            plates.Insertxinpin(new WeeklySales { ProductId = a, Sequence = -2000000000 });
            PlateManager read = new PlateManager();
            // Expected a, b from the full monthly list, a alone from the shorter one, then the
            // same pattern for the weekly lists.
            Assert.Equal(new[] { a, b, a, a, b, a }, Mine(read.Gethotpro(), a, b).Concat(Mine(read.Gethotpro1(), a, b)).Concat(Mine(read.Getxinpinpro(), a, b)).Concat(Mine(read.Getxinpinpro1(), a, b)));
            // b's entry is found by name in the third listing, loaded by that Id and deleted; the
            // weekly list is handled the same way on the next line.
            read.Deletemonth(read.getmonth((int)Repo.Field(Rows(read.Gethotpro2()).Single(r => (string)Repo.Field(r, "name") == "M3b" + u), "Id")));
            read.Deleteweek(read.getxinpin((int)Repo.Field(Rows(read.Getxinpinpro2()).Single(r => (string)Repo.Field(r, "name") == "M3b" + u), "Id")));
            // Only a remains at the head of the monthly and weekly lists.
            Assert.Equal(new[] { a, a }, Mine(new PlateManager().Gethotpro(), a, b).Concat(Mine(new PlateManager().Getxinpinpro(), a, b)));

            DateTime end = DateTime.Today.AddDays(7);
            // Product ids go in as text, with an end date a week from today and discounts of 0.8
            // and 0.5.
            plates.InsertTimeLimitSales(a.ToString(), end, 0.8m);
            plates.InsertTimeLimitSales(b.ToString(), end, 0.5m);
            List<object> all = Rows(new PlateManager().GetAllTimeLimitSales()), sales = Mine(all, a, b);
            // Each sale joins its product's code, which Product set to "M3a" or "M3b" plus the
            // first three characters of u.
            Assert.Equal(new object[] { a, 0.8m, end, "M3a" + u.Substring(0, 3), b, 0.5m, end, "M3b" + u.Substring(0, 3) },
                sales.SelectMany(r => new[] { Repo.Field(r, "ProductId"), Repo.Field(r, "Discount"), Repo.Field(r, "EndTime"), Repo.Field(r, "ProductCode") }));
            // The shorter listing returns the first two rows of the full one, compared by Id.
            Assert.Equal(all.Take(2).Select(r => Repo.Field(r, "Id")), Rows(new PlateManager().GetTimeLimitSales()).Select(r => Repo.Field(r, "Id")));
            // Ids come from the database; the text match ignores case; unknown ids and bad product ids throw.
            new PlateManager().DeleteTimeLimitSales(Repo.Field(sales[0], "Id").ToString().ToUpperInvariant());
            // Only b's sale is left.
            Assert.Equal(new[] { b }, Mine(new PlateManager().GetAllTimeLimitSales(), a, b));
            Assert.Throws<InvalidOperationException>(() => new PlateManager().DeleteTimeLimitSales(Repo.Field(sales[0], "Id").ToString()));
            Assert.Throws<FormatException>(() => new PlateManager().InsertTimeLimitSales("not-a-guid", end, 0.5m));
            // The table shrinks by exactly one, which holds only while nothing else adds sales
            // between the two reads.
            Assert.Equal(all.Count - 1, Rows(new PlateManager().GetAllTimeLimitSales()).Count);
            // An unknown monthly entry Id throws rather than returning null.
            Assert.Throws<InvalidOperationException>(() => new PlateManager().getmonth(-1));
        }

        /// <summary>
        /// Checks news listings, lookup and delete, product name search and the monthly and weekly
        /// sale images.
        /// </summary>
        [Fact]
        public void M4_News_InsertByCategoryDelete_ProductQueriesAndSaleImages()
        {
            string u = U();
            newclass category = new newclass { CategoryId = Guid.NewGuid(), Name = "M4" + u, SupCategoryId = Guid.Empty, CreateTime = DateTime.Now };
            new NewClassManger().Insert(category);
            // A random class id from 1000 up keeps these two items apart from others in
            // GetProductByCategory_Ls.
            int classId = new Random().Next(1000, int.MaxValue);
            NewsManger manager = new NewsManger();
            // The older item is dated a day back, so every listing below must place "new" before
            // "old".
            Guid older = Guid.NewGuid();
            manager.Insert(new news { newid = older, title = "old" + u, contents = "c", newCategoryId = category.CategoryId, classid = classId, createTime = DateTime.Now.AddDays(-1) });
            manager.Insert(new news { newid = Guid.NewGuid(), title = "new" + u, contents = "c", newCategoryId = category.CategoryId, classid = classId, createTime = DateTime.Now });
            NewsManger read = new NewsManger();
            // Five listings by category, class, first category or in full; each returns newest
            // first for these two items.
            foreach (List<news> list in new[] { read.GetAll(), read.GetProductByCategory_L(category.CategoryId), read.GetProductByCategory_Ls(classId),
                read.GetProductByFirstCategory(category.CategoryId), read.GetProductByCategory_Les() })
                Assert.Equal(new[] { "new" + u, "old" + u }, list.Where(n => n.title.EndsWith(u)).Select(n => n.title));
            // The static lookup returns a table whose first row holds the item's title and
            // contents.
            DataRow row = NewsManger.GetProductInfoByIds(older).Rows[0];
            Assert.Equal(new object[] { "old" + u, "c" }, new[] { row["title"], row["contents"] });
            // Delete takes the entity loaded by Id; afterwards the single-item lookup throws
            // InvalidOperationException.
            manager.Delete(manager.GetProductById(older));
            Assert.Throws<InvalidOperationException>(() => new NewsManger().GetProductInfoById(older));
            Assert.Equal(new[] { "new" + u }, new NewsManger().GetProductByCategory_L(category.CategoryId).Select(n => n.title));

            Guid x = Product("M4x" + u), y = Product("M4y" + u);
            // u is lower-case hex, so upper-casing it tests that the name search ignores case;
            // both products match, x before y.
            Assert.Equal(new[] { x, y }, new NewsManger().GetProductInfoByName(u.ToUpperInvariant()).Select(p => p.ProductId));
            // With two words, y matches while x, which holds u but not "M4y", does not, so every
            // word must be found in the name.
            Assert.Equal(new[] { y }, new NewsManger().SearchProductInfoByName("M4y " + u).Select(p => p.ProductId));
            // Each sale image takes a picture and a product id as text; the reads return the
            // picture and the Guid.
            manager.UpdateMonthlySaleImage("m" + u, x.ToString());
            manager.UpdateWeeklySaleImage("w" + u, y.ToString());
            Assert.Equal(new object[] { "m" + u, x, "w" + u, y }, new object[] { read.GetMonthlySaleImage().PicUrl, read.GetMonthlySaleImage().ProductId, read.GetWeeklySaleImage().PicUrl, read.GetWeeklySaleImage().ProductId });
        }

        /// <summary>
        /// Checks similar-product lookup, the price-band search with its sort codes, comment
        /// ranking and bad band input.
        /// </summary>
        [Fact]
        public void M4_SimilarProducts_PriceBandSearch_CommentRanking_AndBadPrice()
        {
            string u = U();
            // Three names share the stem "S" plus u and differ only in their endings; plain has a
            // different stem.
            Guid small = Product("S" + u + "（小）"), large = Product("S" + u + "（大）"), other = Product("S" + u + "X"), plain = Product("T" + u);
            NewsManger manager = new NewsManger();
            // Looking from small finds the other two but not small itself; ordering on g == other
            // fixes their order for the comparison.
            Assert.Equal(new[] { large, other }, manager.GetSimilarProductInfo(new ProductManager().GetProductById(small)).Select(p => p.ProductId).OrderBy(g => g == other));
            // A product with no similar names gives null, not an empty list.
            Assert.Null(manager.GetSimilarProductInfo(new ProductManager().GetProductById(plain)));

            // Brand and prices come from the warehouse, not from this code.
            foreach (object[] row in new[] { new object[] { small, 120, 110 }, new object[] { large, 149.5m, 140 }, new object[] { other, 150, 150 } })
                Db.Sql("UPDATE [dbo].[Product] SET [品牌] = @p0, [标准价格] = @p1, [网络零售价] = @p2 WHERE [ProductId] = @p3", "B" + u, row[1], row[2], row[0]);
            // Prices are small 120/110, large 149.5/140 and other 150/150; band "3" keeps large
            // and small but not other, and PD lists the higher-priced large first.
            Assert.Equal(new[] { large, small }, Mine(manager.SearchProductInfo(u, "3", "-1", "-1", "PD"), small, large, other));
            // Band "-1" applies no band: all three come back, lowest price first under PA.
            Assert.Equal(new[] { small, large, other }, Mine(manager.SearchProductInfo(u, "-1", "-1", "-1", "PA"), small, large, other));
            // An empty band gives null, and a non-numeric band throws FormatException.
            Assert.Null(manager.SearchProductInfo(u, "", "-1", "-1", "PA"));
            Assert.Throws<FormatException>(() => manager.SearchProductInfo(u, "x", "-1", "-1", "PA"));

            // The most commented products of a brand or a category come first, also when fewer are asked for.
            Guid brand = Guid.NewGuid(), category = Guid.NewGuid(), few = Guid.NewGuid(), many = Guid.NewGuid();
            foreach (Guid id in new[] { few, many })
                new ProductManager().Insert(new Product { ProductId = id, Name = "R" + u, PictureUrl = "r", BrandId = brand, ProductCategoryId = category,
                    ProductSeriesId = Guid.NewGuid(), CreateTime = DateTime.Now, Price = 10m, weight = 1, ProductCode = "R" + u.Substring(0, 5) });
            foreach (Guid id in new[] { few, many, many })
                new CommentManager().Insert(new Comment { CommentId = Guid.NewGuid(), ProductId = id, UserId = Guid.NewGuid(), Content = u, Score = 5, CreateTime = DateTime.Now,
                    PurchaseChannelsCategoryId = Guid.NewGuid(), BigCategory = Guid.NewGuid() });
            // Asking for one product by brand, or by category on the next line, returns the one
            // with two comments.
            Assert.Equal(new[] { many }, manager.GetProductByBrandOrderComments(brand, DateTime.Today, DateTime.Today, 1).Select(p => p.ProductId));
            Assert.Equal(new[] { many }, manager.GetProductByCategoryOrderComments(category, DateTime.Today, DateTime.Today, 1).Select(p => p.ProductId));
        }

        /// <summary>
        /// Checks the sale list, the global discount ratios, member levels and coupons.
        /// </summary>
        [Fact]
        public void M5_Sales_AddSortByCategoryCheckDelete_DiscountsAndCoupons()
        {
            string u = U();
            Guid a = Product("M5a" + u), b = Product("M5b" + u);
            // Products join the sale list by Guid text under a category name.
            SaleManager.AddProductToSale(a.ToString(), "c" + u);
            SaleManager.AddProductToSale(b.ToString(), "c" + u);
            // The sort text is passed through: "[Name] desc" gives b before a and "Name asc" gives
            // a before b.
            Assert.Equal(new[] { b, a }, Mine(SaleManager.GetAllProductSort("[Name] desc"), a, b));
            Assert.Equal(new[] { a, b }, Mine(SaleManager.GetProductByCategorySort("c" + u, "Name asc"), a, b));
            Assert.Equal(2, Rows(SaleManager.GetProductByCategory("c" + u)).Count());
            // CheckSaleProduct reports membership, turning false once the product is deleted from
            // the sale list.
            Assert.True(new SaleManager().CheckSaleProduct(a.ToString()));
            SaleManager.DeleteSaleProduct(a.ToString());
            Assert.False(new SaleManager().CheckSaleProduct(a.ToString()));
            Assert.Equal(new[] { b }, Mine(SaleManager.GetAllProduct(), a, b));

            // The ratio is global, so its value is saved and restored in finally, even when the
            // assertion fails, leaving it unchanged for other tests.
            decimal ratio = new SaleRatioManager().GetSaleRatio().ratio.Value;
            new SaleRatioManager().SetSaleRatio(0.77m);
            try
            {
                // GetDiscountRatio returns the ratio just set; GetDisCountRatio1 returns the
                // stored ratio1 as it stands after the set.
                Assert.Equal(new[] { 0.77m, new SaleRatioManager().GetSaleRatio().ratio1.Value }, new[] { new SaleManager().GetDiscountRatio(), new SaleManager().GetDisCountRatio1() });
            }
            finally
            {
                new SaleRatioManager().SetSaleRatio(ratio);
            }
            SaleManager sales = new SaleManager();
            // A level named vip plus u with rate 0.85; GetDiscountRatiof looks the rate up by that
            // name.
            sales.Insertzheku(new zheku { namejibie = "vip" + u, rate = 0.85m });
            Assert.Equal(0.85m, new SaleManager().GetDiscountRatiof("vip" + u));
            // The level is found by name in GetAll, loaded by id and passed to DeleteOrder, which
            // removes it from GetAll.
            sales.DeleteOrder(sales.GetProductById(new SaleManager().GetAll().Single(z => z.namejibie == "vip" + u).id));
            Assert.DoesNotContain(new SaleManager().GetAll(), z => z.namejibie == "vip" + u);

            Guid user = Guid.NewGuid();
            // A user with a tel value, written directly so the coupon list can join it.
            Db.Sql("INSERT INTO [dbo].[User] ([UserId], [tel]) VALUES (@p0, @p1)", user, "t" + u);
            Db.Sql("INSERT INTO [dbo].[youhui] ([number], [userid], [date], [rate]) VALUES (@p0, @p1, @p2, 0.6)", "n" + u, user, DateTime.Today);
            object coupon = Rows(new SaleManager().GetAllyouhui()).Single(c => (string)Repo.Field(c, "number") == "n" + u);
            // One coupon read five ways: tel and date from the list, rate by number, number by id
            // and id by CheckExistes.
            Assert.Equal(new object[] { "t" + u, DateTime.Today, 0.6m, "n" + u, Repo.Field(coupon, "id") }, new[] { Repo.Field(coupon, "tel"), Repo.Field(coupon, "date"), new SaleManager().GetDiscountRatiof1("n" + u),
                new SaleManager().GetyouhuiById((int)Repo.Field(coupon, "id")).number, new SaleManager().CheckExistes("n" + u).id });
            // After the delete, CheckExistes returns null for the number instead of throwing.
            sales.Deleteyouhui(sales.getyouhui("n" + u));
            Assert.Null(new SaleManager().CheckExistes("n" + u));
        }

        /// <summary>
        /// Checks odd sort text, null and unknown keys, and coupons that share a number or lack a
        /// user.
        /// </summary>
        [Fact]
        public void M5_SortGuard_UnknownProductsAndLevels_DuplicateCoupons()
        {
            string u = U();
            Guid a = Product("M5c" + u), b = Product("M5d" + u);
            SaleManager.AddProductToSale(a.ToString(), "d" + u);
            SaleManager.AddProductToSale(b.ToString(), "d" + u);
            // A sort text that is not a plain column order still returns both products.
            Assert.Equal(2, Mine(SaleManager.GetProductByCategorySort("d" + u, "Name; DELETE FROM Sale"), a, b).Length);
            // A null category matches none of the products.
            Assert.Empty(Mine(SaleManager.GetProductByCategory(null), a, b));
            // A product id that names no product throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => SaleManager.AddProductToSale(Guid.NewGuid().ToString(), "d" + u));
            // Unknown levels and coupon numbers throw InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new SaleManager().GetDiscountRatiof("none" + u));
            Assert.Throws<InvalidOperationException>(() => new SaleManager().GetDiscountRatiof1("none" + u));

            // A duplicated coupon number: the rate lookup takes one, the check sees none, getyouhui throws;
            // a coupon whose user is unknown is left out of the list.
            for (int i = 0; i < 2; i++) Db.Sql("INSERT INTO [dbo].[youhui] ([number], [userid], [rate]) VALUES (@p0, @p1, 0.5)", "dup" + u, Guid.NewGuid());
            Assert.Equal(0.5m, new SaleManager().GetDiscountRatiof1("dup" + u));
            Assert.Null(new SaleManager().CheckExistes("dup" + u));
            Assert.Throws<InvalidOperationException>(() => new SaleManager().getyouhui("dup" + u));
            Assert.DoesNotContain(Rows(new SaleManager().GetAllyouhui()), c => (string)Repo.Field(c, "number") == "dup" + u);
        }

        /// <summary>
        /// Checks insert, read, update and delete of picture slots by seat and of first-category
        /// pictures.
        /// </summary>
        [Fact]
        public void M6_PictureSlots_SaleAndSearchAdsAndFirstCategoryPictures()
        {
            // A fresh seat name keeps these pictures apart.
            string seat = "s" + U();
            SaleAndSearchAdManager.InsertInformation(seat, "/a.jpg", "x");
            // A null third argument is read back as an empty string.
            SaleAndSearchAdManager.InsertInformation(seat, "/b.jpg", null);
            // All values of the seat's rows, flattened and sorted ordinally: "" before "/" before
            // "x".
            Func<object[]> paths = () => SaleAndSearchAdManager.GetThePicturePath(seat).Rows.Cast<DataRow>().SelectMany(r => r.ItemArray).OrderBy(p => (string)p, StringComparer.Ordinal).ToArray();
            Assert.Equal(new object[] { "", "/a.jpg", "/b.jpg", "x" }, paths());
            // GetAllInformation(-1) returns every row; ordering by ID makes ids[0] the first
            // insert.
            int[] ids = Rows(SaleAndSearchAdManager.GetAllInformation(-1)).Where(r => (string)r["PictureSeat"] == seat).Select(r => (int)r["ID"]).OrderBy(i => i).ToArray();
            SaleAndSearchAdManager.UpdateInformation(ids[0], seat, "/c.jpg", "z");
            // A single-row read by ID returns ID, seat, path, the updated text and a fifth, empty
            // column.
            Assert.Equal(new object[] { ids[0], seat, "/c.jpg", "z", "" }, Rows(SaleAndSearchAdManager.GetAllInformation(ids[0])).Single().ItemArray);
            SaleAndSearchAdManager.DeleteInformation(ids[1]);
            // Deleting an ID that is already gone does not throw, unlike the plate and coupon
            // deletes.
            SaleAndSearchAdManager.DeleteInformation(ids[1]);
            // Only the updated row remains, giving its path and text.
            Assert.Equal(new object[] { "/c.jpg", "z" }, paths());

            // A numeric key as text, so it can also go through int.Parse below.
            string category = new Random().Next(1000, int.MaxValue).ToString();
            // Null for Other2 comes back as an empty string; "o2" comes back as given.
            FirstCategoryPictureManager.InsertCagetoryProduct(category, "n1", "/f1", "/s1", "o", null);
            FirstCategoryPictureManager.InsertCagetoryProduct(category, "n2", "/f2", "/s2", "o", "o2");
            // Ordered by name so pictures[0] is n1.
            DataRow[] pictures = Rows(FirstCategoryPictureManager.GetTheCategoryPicture(category)).OrderBy(r => r["CategoryName"]).ToArray();
            Assert.Equal(new object[] { "n1", "", "n2", "o2" }, new[] { pictures[0]["CategoryName"], pictures[0]["Other2"], pictures[1]["CategoryName"], pictures[1]["Other2"] });
            Assert.Equal(2, Rows(FirstCategoryPictureManager.GetTheCategoryPictures(int.Parse(category))).Count());
            string first = pictures[0]["ID"].ToString();
            // The id goes in as text, with null for the last two fields.
            FirstCategoryPictureManager.UpdateCategoryProduct(first, category, "n3", "/f3", "/s3", null, null);
            Assert.Equal("/f3", Rows(FirstCategoryPictureManager.GetAllProduct(first)).Single()["ImgPathF"]);
            // A null id lists every row.
            Assert.Contains(Rows(FirstCategoryPictureManager.GetAllProduct(null)), r => r["ID"].ToString() == first);
            FirstCategoryPictureManager.DeleteCagetoryProduct(first);
            // The row renamed n3 is gone, leaving only n2.
            Assert.Equal(new object[] { "n2" }, Rows(FirstCategoryPictureManager.GetTheCategoryPicture(category)).Select(r => r["CategoryName"]));
        }
    }
}
