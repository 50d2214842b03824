/*
 * Exercises the catalogue logic against a shared database: product storage and lookups, browsing,
 * search, comments and tags, ordered showcase lists, packages, postage, stock and category checks.
 * Each test instance draws a six-hex suffix u that it appends to names and stores as ProductCode,
 * so filters on u, or Pick over a test's own products, ignore rows from elsewhere. Products are
 * created through New or Add with create times one minute apart, which keeps orderings by time
 * predictable. Col, Cell, Seq and Pick read columns the same way whether a manager returns
 * entities, other row objects or DataRows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using Cosmetic.DataAccess;
using Cosmetic.DataEntity;
using Cosmetic.Logic;
using Xunit;

namespace Cosmetic.Tests
{
    [Collection("shop")]
    public class ProductTests
    {
        /// <summary>
        /// Used only where a test reaches tables through CosmeticORMDataContext directly: checking
        /// ProductFits, linking CommentTags and seeding Postages.
        /// </summary>
        private static readonly string Shop = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
        /// <summary>
        /// xUnit builds a new instance for each test method, so every test gets its own suffix and
        /// a minutes counter that starts at zero.
        /// </summary>
        private readonly string u = Guid.NewGuid().ToString("N").Substring(0, 6);
        /// <summary>
        /// Each New call takes the current value and then increments it. The first product gets
        /// now, the next one now + 1 minute, and so on.
        /// </summary>
        private int minutes;

        /// <summary>
        /// Every product of a test shares ProductCode u, so a lookup by code returns all of them.
        /// Name is the given text plus u.
        /// </summary>
        private Product New(string name, Guid brand = default(Guid), Guid category = default(Guid), Guid series = default(Guid))
        {
            return new Product { ProductId = Guid.NewGuid(), Name = name + u, PictureUrl = name + ".jpg", BrandId = brand, ProductSeriesId = series,
                ProductCategoryId = category, ProductCode = u, CreateTime = DateTime.Now.AddMinutes(minutes++), Price = 10m, weight = 1 };
        }

        /// <summary>
        /// A price of 0 skips the update and leaves 网络零售价, 标准价格 and procontents as Insert stored
        /// them. A non-zero price sets both price columns and procontents '1', which the price and
        /// info searches in P3 depend on.
        /// </summary>
        private Product Add(string name, decimal price = 0, Guid brand = default(Guid), Guid category = default(Guid), Guid series = default(Guid))
        {
            Product p = New(name, brand, category, series);
            new ProductManager().Insert(p);
            if (price != 0) Db.Sql("UPDATE Product SET 网络零售价 = @p0, 标准价格 = @p0, procontents = '1' WHERE ProductId = @p1", price, p.ProductId);
            return p;
        }

        private static Comment NewComment(Product p, Guid user, int score, DateTime at)
        {
            // Content is "c" plus the score, so P4 can tell comments apart by content.
            return new Comment { CommentId = Guid.NewGuid(), ProductId = p.ProductId, UserId = user, Content = "c" + score, Score = score, CreateTime = at,
                PurchaseChannelsCategoryId = Guid.NewGuid(), BigCategory = Guid.NewGuid(), Tag = "" };
        }

        private static Category Child(string name, Category parent)
        {
            Category c = new Category { CategoryId = Guid.NewGuid(), Name = name, CreateTime = DateTime.Now };
            // A null parent makes the category its own SupCategoryId, which is how a top category
            // is formed here.
            c.SupCategoryId = parent == null ? c.CategoryId : parent.CategoryId;
            new CategoryManager().Insert(c);
            return c;
        }

        // A column of rows that are entities, anonymous rows or DataRows.
        private static List<object> Col(IEnumerable rows, string name)
        {
            return rows.Cast<object>().Select(r => r is DataRow ? ((DataRow)r)[name] : Repo.Field(r, name)).ToList();
        }

        private static Guid[] Pick(IEnumerable rows, params Product[] mine)
        {
            // Keeps only the ids of the given products, in the order the rows list them. Order
            // assertions therefore ignore rows that other tests share.
            return Col(rows, "ProductId").Cast<Guid>().Where(id => Of(mine).Contains(id)).ToArray();
        }

        private static object Cell(IEnumerable rows, Product p, string name)
        {
            // Finds p's row by its position in the ProductId column. If p is missing, IndexOf
            // gives -1 and the list indexer throws.
            return Col(rows, name)[Col(rows, "ProductId").IndexOf(p.ProductId)];
        }

        private static int Seq(IEnumerable rows, Product p)
        {
            return Convert.ToInt32(Cell(rows, p, "Sequence"));
        }

        private static Guid[] Of(params Product[] ps)
        {
            return ps.Select(p => p.ProductId).ToArray();
        }

        [Fact]
        public void P1_Products_AddWithFits_NameChecks_ByIdAndCode_Update_Delete()
        {
            Guid brand = Guid.NewGuid(), dry = Guid.NewGuid(), oily = Guid.NewGuid();
            Product a = New("P1a", brand), b = New("P1b", brand);
            // The fit with Score 0 is not stored, so reading back gives only dry.
            new ProductManager().Insert(a, new List<ProductFit> { new ProductFit { FitCategoryId = dry, Score = 3 }, new ProductFit { FitCategoryId = oily, Score = 0 } });
            new ProductManager().Insert(b);
            ProductManager m = new ProductManager();
            Product read = m.GetProductById(a.ProductId);
            Assert.Equal(new[] { dry }, read.ProductFits.Select(f => f.FitCategoryId));
            // CheckName is true when a.Name under the brand belongs to a product other than the
            // given id (b). It is false for a's own id (438).
            Assert.True(m.CheckExists(brand, a.Name) && m.CheckExists(u) && m.CheckExistes(b.Name) && m.CheckName(brand, a.Name, b.ProductId));
            Assert.False(m.CheckExists(Guid.NewGuid(), a.Name) || m.CheckName(brand, a.Name, a.ProductId));
            // b, created a minute after a, comes first.
            Assert.Equal(new[] { b.Name, a.Name }, m.GetProductByProductCode(u).Select(p => p.Name));
            Assert.Equal(new[] { b.Name, a.Name }, m.GetProductInfoByProductCode(u).Select(p => p.Name));
            Assert.Equal(a.Name, m.GetProductByIdes(a.ProductId).Name);
            Assert.Equal(a.PictureUrl, m.GetProductByIds(a.ProductId).Single().PictureUrl);

            // Update replaces the fits with the new list, again dropping the fit with score 0.
            // Only oily remains.
            m.Update(read, new List<ProductFit> { new ProductFit { FitCategoryId = oily, Score = 5 }, new ProductFit { FitCategoryId = dry, Score = 0 } });
            Assert.Equal(new[] { oily }, new ProductManager().GetProductById(a.ProductId).ProductFits.Select(f => f.FitCategoryId));
            // The comment is there to show that deleting the product removes its comments (449)
            // and its ProductFits rows (450).
            new CommentManager().Insert(NewComment(a, Guid.NewGuid(), 4, DateTime.Now));
            m.Delete(m.GetProductById(a.ProductId));
            Assert.Equal(new[] { b.Name }, new ProductManager().GetProductByProductCode(u).Select(p => p.Name));
            Assert.Empty(new CommentManager().GetCommentByProduct(a.ProductId));
            using (CosmeticORMDataContext dc = new CosmeticORMDataContext(Shop)) Assert.Equal(0, dc.ProductFits.Count(f => f.ProductId == a.ProductId));
        }

        [Fact]
        public void P1_LookupsOfUnknownIds_ThrowOrGiveEmpty()
        {
            ProductManager m = new ProductManager();
            Assert.Throws<InvalidOperationException>(() => m.GetProductById(Guid.NewGuid()));
            // A null id throws the same InvalidOperationException as an unknown one.
            // GetProductByIds instead returns an empty list (460).
            Assert.Throws<InvalidOperationException>(() => m.GetProductById(null));
            Assert.Throws<InvalidOperationException>(() => m.GetProductInfoById(Guid.NewGuid()));
            Assert.Empty(m.GetProductByIds(Guid.NewGuid()));
        }

        [Fact]
        public void P2_Browsing_ByBrandSeriesCategoryName_ByComments_Similar_Sizes_Fits_Score()
        {
            // The chain is top → first → sub. Creams sit in sub, and the lotion sits directly in
            // first.
            Category top = Child("P2top" + u, null), first = Child("P2first" + u, top), sub = Child("P2sub" + u, first);
            Guid brand = Guid.NewGuid();
            ProductSeries series = new ProductSeries { ProductSeriesId = Guid.NewGuid(), Name = "P2" + u, BrandId = brand };
            new ProductSeriesManager().Insert(series);
            // The names contain full-width brackets "（". GetSimilarProductInfo (496) relies on
            // these, and the name search (478) matches them regardless of letter case.
            Product c50 = Add("Cream（50ml）", 0, brand, sub.CategoryId, series.ProductSeriesId), c100 = Add("Cream（100ml）", 0, brand, sub.CategoryId, series.ProductSeriesId);
            Product lotion = Add("Lotion", 0, brand, first.CategoryId);
            ProductManager m = new ProductManager();
            Assert.Equal(Of(lotion, c50, c100), m.GetProductByBrand(brand).Select(p => p.ProductId));
            Assert.Equal(Of(c50, c100), m.GetProductBySeries(series).Select(p => p.ProductId));
            Assert.Equal(Of(c100, c50), m.GetProductByCategory(sub.CategoryId).Select(p => p.ProductId));
            // By first category, only the two creams from sub come back, not the lotion placed
            // directly in first. By top category (477), all three come back.
            Assert.Equal(Of(c100, c50), m.GetProductInfoByFirstCategory(first.CategoryId).Select(p => p.ProductId));
            Assert.Equal(Of(lotion, c100, c50), m.GetProductInfoByTopCategory(top.CategoryId).Select(p => p.ProductId));
            Assert.Equal(Of(c100, c50), m.GetProductByName("cREAM（").Where(p => p.Name.EndsWith(u)).Select(p => p.ProductId));

            CategoryManager cats = new CategoryManager();
            Guid dry = cats.GetSecondCategoryByName("dry" + u, CategoryManager.ETopCategory.UserSkin).CategoryId;
            Guid curly = cats.GetSecondCategoryByName("curly" + u, CategoryManager.ETopCategory.UserHair).CategoryId;
            Product fit = New("Fit", brand, sub.CategoryId);
            // Skin and hair fits are stored together here and read back separately at 499 and 500:
            // dry with score 4 for skin, curly with score 2 for hair.
            m.Insert(fit, new List<ProductFit> { new ProductFit { FitCategoryId = dry, Score = 4 }, new ProductFit { FitCategoryId = curly, Score = 2 } });
            CommentManager cm = new CommentManager();
            cm.Insert(NewComment(c50, Guid.NewGuid(), 1, DateTime.Today.AddDays(-2).AddHours(1)));
            cm.Insert(NewComment(lotion, Guid.NewGuid(), 1, DateTime.Today.AddDays(-30)));
            cm.Insert(NewComment(lotion, Guid.NewGuid(), 1, DateTime.Today));
            foreach (int score in new[] { 3, 4, 4 }) cm.Insert(NewComment(c100, Guid.NewGuid(), score, DateTime.Today.AddHours(score)));
            cm.Insert(NewComment(fit, Guid.NewGuid(), 1, DateTime.Today.AddDays(-3).AddHours(23)));
            // Ranked by comments in the window, the brand's products come back as c100, lotion,
            // c50. The last argument caps the count, so 2 at 492 keeps the first two.
            Assert.Equal(Of(c100, lotion, c50), m.GetProductByBrandOrderComments(brand, DateTime.Today.AddDays(-2).AddHours(12), DateTime.Today, 5).Select(p => p.ProductId));
            Assert.Equal(Of(c100, lotion), m.GetProductByBrandOrderComments(brand, DateTime.Today.AddDays(-2), DateTime.Today, 2).Select(p => p.ProductId));
            Assert.Equal(Of(c100), m.GetProductByCategoryOrderComments(sub.CategoryId, DateTime.Today.AddDays(-2), DateTime.Today, 1).Select(p => p.ProductId));
            // c100's scores 3, 4 and 4 average 11 / 3 ≈ 3.666667, compared to six decimal places.
            Assert.Equal(11.0 / 3, m.GetAverageScoreByProduct(c100.ProductId), 6);

            // The similar product shares the name up to the full-width bracket: c50 gives c100 and
            // not itself.
            Assert.Equal(Of(c100), m.GetSimilarProductInfo(c50).Select(p => p.ProductId));
            // Sizes are keyed by GoodsCode, so both rows belong to every product with code u.
            Db.Sql("INSERT INTO ProductSize (GoodsCode, Size) VALUES (@p0, '50ml'), (@p0, '100ml')", u);
            Assert.Equal(new[] { "100ml", "50ml" }, m.GetProductSize(c50.ProductId).Select(s => s.Size));
            Assert.Equal(new[] { dry }, new ProductManager().GetProductSkinFitByProduct(fit).Select(f => f.FitCategoryId));
            Assert.Equal(new[] { 2 }, new ProductManager().GetProductHairFitByProduct(fit).Select(f => f.Score));
        }

        [Fact]
        public void P2_Rules_NameMatchMustBeUnique_SimilarNeedsFullWidthBracket_NoCommentsScoresZero()
        {
            Product a = Add("Gel"), b = Add("gEL"), c = Add("Gel(30ml)");
            ProductManager m = new ProductManager();
            // The exact-name lookup ignores case. "Gel" + u matches both a and b ("gEL" + u), and
            // two matches give null (509).
            Assert.Equal(c.ProductId, m.GetProductByNames(c.Name.ToUpper()).ProductId);
            Assert.Null(m.GetProductByNames(a.Name));
            // "Gel(30ml)" uses a half-width bracket, so no similar product is found.
            Assert.Null(m.GetSimilarProductInfo(c));
            // A product without comments scores 0 rather than failing.
            Assert.Equal(0, m.GetAverageScoreByProduct(a.ProductId));
            Assert.Throws<InvalidOperationException>(() => m.GetProductSize(Guid.NewGuid()));
        }

        [Fact]
        public void P3_Search_ByWords_ByPrice_ByConditions_HotKeywords()
        {
            Guid cat = Guid.NewGuid();
            // Names keep a space before u, for example "Rose Water " + u, so "Water " + u matches
            // as a whole word in both the water and Lite names.
            Product water = Add("Rose Water ", 30m, default(Guid), cat), oil = Add("Rose Oil ", 120m, default(Guid), cat), lite = Add("Rose Water Lite ", 450m);
            Db.Sql("UPDATE Product SET 品牌 = @p0, 类型 = 'T', 功能 = 'F' WHERE ProductCode = @p1", "B" + u, u);
            // Setting procontents '0' hides lite from SearchProductInfoByName (524) but not from
            // SearchProductByName (523). The third argument "0" at 527 selects exactly these rows.
            Db.Sql("UPDATE Product SET procontents = '0' WHERE ProductId = @p0", lite.ProductId);
            ProductManager m = new ProductManager();
            Assert.Equal(Of(water, lite), m.SearchProductByName("Water " + u).Select(p => p.ProductId).OrderBy(id => id == lite.ProductId));
            Assert.Equal(Of(water), m.SearchProductInfoByName("Water " + u).Select(p => p.ProductId));
            // The price bounds are inclusive: 30 to 120 keeps water and oil, and raising the lower
            // bound to 30.01 drops water.
            Assert.Equal(Of(water, oil), Pick(m.SearchProductInfoByPrice(30m, 120m), water, oil, lite));
            Assert.Equal(Of(oil), Pick(m.SearchProductInfoByPrice(30.01m, 450m), water, oil, lite));
            Assert.Equal(Of(lite), Pick(m.SearchProductInfoByPrice(30m, 450m, "0"), water, oil, lite));
            // "-1" means any value for that filter. "PD" orders by price descending (450, 120,
            // 30), and band "3" (529) keeps only oil at 120.
            Assert.Equal(Of(lite, oil, water), Pick(m.SearchProductInfo("B" + u, "-1", "T", "F", "PD").Tables[0].Rows, water, oil, lite));
            Assert.Equal(Of(oil), Pick(m.SearchProductInfo("B" + u, "3", "-1", "-1", "PA").Tables[0].Rows, water, oil, lite));
            // The second argument is a ready-made SQL list of quoted category ids. The price
            // bounds 30 to 120 keep water and oil, while 31 to 119 at 531 keeps neither.
            Assert.Equal(Of(water, oil), Pick(ProductManager.SearchProductWithMultileContidion(u, "'" + cat + "', ''", "30", "120", "1").Rows, water, oil).OrderBy(id => id == oil.ProductId));
            Assert.Empty(ProductManager.SearchProductWithMultileContidion(u, cat.ToString(), "31", "119", "1").Rows);

            // Keyword i is raised i times, giving view counts 1 to 5.
            for (int i = 1; i <= 5; i++) for (int n = 0; n < i; n++) new ProductManager().IncreaseKeyWord("kw" + i + u);
            IEnumerable<HotKeyWord> hot = new ProductManager().GetHotKeyWord(10).Cast<HotKeyWord>().Where(k => k.HotKeyWord1.EndsWith(u));
            // The list comes out in descending order of views. The keyword with a single view is
            // not among the results.
            Assert.Equal(new[] { 5, 4, 3, 2 }, hot.Select(k => k.ViewTimes));
        }

        [Fact]
        public void P3_Rules_PriceBandBounds_EmptyFilterGivesNull_BadBandThrows()
        {
            // The prices sit at band edges: below 1, exactly 400, above 400, whole and with cents.
            Product low = Add("Band ", 0.5m), at400 = Add("Band ", 400m), over = Add("Band ", 400.5m), one = Add("Band ", 49m), cents = Add("Band ", 49.5m), mid = Add("Band ", 149.5m);
            Db.Sql("UPDATE Product SET 品牌 = @p0 WHERE ProductCode = @p0", u);
            ProductManager m = new ProductManager();
            // An empty brand with every other filter at "-1" returns null instead of an empty set.
            Assert.Null(m.SearchProductInfo("", "-1", "-1", "-1", "PA"));
            // Every price from 1 up is in one band, those with cents and 400 itself too.
            Assert.Equal(Of(one, cents), Pick(m.SearchProductInfo(u, "1", "-1", "-1", "PA").Tables[0].Rows, low, at400, over, one, cents, mid));
            Assert.Equal(Of(mid), Pick(m.SearchProductInfo(u, "3", "-1", "-1", "PA").Tables[0].Rows, low, at400, over, one, cents, mid));
            Assert.Equal(Of(at400, over), Pick(m.SearchProductInfo(u, "9", "-1", "-1", "PA").Tables[0].Rows, low, at400, over, one, cents, mid));
            // A band that is not a number throws FormatException.
            Assert.Throws<FormatException>(() => m.SearchProductInfo(u, "x", "-1", "-1", "PA"));
        }

        [Fact]
        public void P4_Comments_Insert_BySql_ByProductTagId_Update_Delete_BigCategories_ByUser()
        {
            // big is the Category_L top category, face is its child and mask is a grandchild. p
            // sits in mask.
            Category big = new CategoryManager().GetTopCategryByName(CategoryManager.ETopCategory.Category_L), face = Child("P4face" + u, big), mask = Child("P4mask" + u, face);
            Product p = Add("P4", 0, default(Guid), mask.CategoryId), q = Add("P4q");
            Guid user = Guid.NewGuid();
            Comment old = NewComment(p, user, 2, DateTime.Now.AddDays(-2)), mid = NewComment(p, user, 4, DateTime.Now.AddDays(-1)), last = NewComment(p, user, 5, DateTime.Now);
            CommentManager cm = new CommentManager();
            cm.Insert(old);
            cm.Insert(mid);
            // InsertBySql is a second insert path whose comment must show up alongside those from
            // Insert.
            new CommentManager().InsertBySql(last);
            cm.Insert(NewComment(q, user, 1, DateTime.Now));
            // Comments come newest first. The overload with 1 at 565 keeps only the newest.
            Assert.Equal(new[] { last.CommentId, mid.CommentId, old.CommentId }, new CommentManager().GetCommentByProduct(p.ProductId).Select(c => c.CommentId));
            Assert.Equal(new[] { last.CommentId }, new CommentManager().GetCommentByProduct(p, 1).Select(c => c.CommentId));

            cm = new CommentManager();
            Comment edit = cm.GetCommentById(last.CommentId);
            edit.Content = "soft and mild";
            // The space-separated Tag text becomes two product tags, each counted once (572).
            edit.Tag = "soft" + u + " mild" + u;
            cm.Update(edit);
            Assert.Equal(new[] { 1, 1 }, new ProductManager().GetTagByProduct(p.ProductId).Select(t => t.Counts));
            Assert.Equal("soft and mild", new CommentManager().GetCommentById(last.CommentId).Content);
            Tag soft = new TagManager().GetTagByName("soft" + u, TagManager.ETagCategory.Product);
            using (CosmeticORMDataContext dc = new CosmeticORMDataContext(Shop))
            {
                // The comment-to-tag link is written directly, so that GetCommentByTag has a row
                // to find.
                dc.CommentTags.InsertOnSubmit(new CommentTag { CommentId = last.CommentId, TagId = soft.TagId });
                dc.SubmitChanges();
            }
            Assert.Equal(new[] { last.CommentId }, new CommentManager().GetCommentByTag(soft).Select(c => c.CommentId));
            cm.Delete(cm.GetCommentById(last.CommentId));
            // Deleting the only tagged comment leaves the product with no tags.
            Assert.Empty(new ProductManager().GetTagByProduct(p.ProductId));
            Assert.Equal(new[] { mid.CommentId, old.CommentId }, new CommentManager().GetCommentByProduct(p.ProductId).Select(c => c.CommentId));

            List<Category> bigs = new CommentManager().GetBigCategoryList();
            // The big-category list holds the second level under Category_L (face), not the top
            // itself or a deeper level (mask). A product in mask resolves to the top, big (587).
            Assert.True(bigs.Any(c => c.CategoryId == face.CategoryId) && !bigs.Any(c => c.CategoryId == big.CategoryId || c.CategoryId == mask.CategoryId));
            Assert.Equal(big.CategoryId, new CommentManager().GetProductsBigCategory(p.ProductId));
            List<EntityComment> mine = ProductManager.GetAllCommentByUserId(user.ToString());
            // The user's three remaining comments are compared as content plus product name. The
            // deleted "c5" comment is gone.
            Assert.Equal(new[] { "c1" + q.Name, "c2" + p.Name, "c4" + p.Name }, mine.Select(c => c.Content + c.Name).OrderBy(c => c));
        }

        [Fact]
        public void P4_Rules_TagCountsFollowASecondEdit_UnknownCommentThrows()
        {
            Product p = Add("P4r");
            CommentManager cm = new CommentManager();
            Comment c = NewComment(p, Guid.NewGuid(), 3, DateTime.Now);
            c.Tag = "a" + u + " b" + u;
            cm.Insert(c);
            Assert.Equal(new[] { 1, 1 }, new ProductManager().GetTagByProduct(p.ProductId).Select(t => t.Counts));
            c.Tag = "b" + u + " c" + u;
            cm.Update(c);
            Guid a = new TagManager().GetTagByName("a" + u, TagManager.ETagCategory.Product).TagId;
            List<ProductTag> tags = new ProductManager().GetTagByProduct(p.ProductId);
            // After the second edit, a is gone, b is still counted once rather than twice, and c
            // is added.
            Assert.True(tags.Count == 2 && tags.All(t => t.Counts == 1 && t.TagId != a));
            Assert.Throws<InvalidOperationException>(() => cm.GetCommentById(Guid.NewGuid()));
        }

        [Fact]
        public void P5_SequencedLists_NewArrivals_Focus_GoodChoice_Points()
        {
            Product a = Add("P5a", 20m), b = Add("P5b", 30m);
            ProductManager m = new ProductManager();
            m.InsertNewArrivalProduct(a.ProductId.ToString());
            m.InsertNewArrivalProduct(b.ProductId.ToString());
            IEnumerable rows = new ProductManager().GetNewArrivalProductNew();
            // New arrivals list a before b, in insertion order.
            Assert.Equal(Of(a, b), Pick(rows, a, b));
            // Giving a the sequence one past b's moves it behind b. The same move is made for
            // focus (628), good choice (637) and the monthly and weekly sales in the next tests.
            m.UpdateNewArrivalProduct((int)Cell(rows, a, "Id"), Seq(rows, b) + 1, a.ProductId);
            Assert.Equal(Of(b, a), Pick(new ProductManager().GetNewArrivalProduct(), a, b));
            // Entries are deleted by their Id. Good choice entries are deleted by product id
            // instead (639).
            m.DeleteNewArrivalProduct((int)Cell(rows, b, "Id"));
            Assert.Equal(Of(a), Pick(new ProductManager().GetNewArrivalProduct(), a, b));

            FocusManager fm = new FocusManager();
            fm.InsertFocusProduct(a.ProductId.ToString());
            fm.InsertFocusProduct(b.ProductId.ToString());
            rows = new FocusManager().GetFocusProduct();
            Assert.Equal(Of(a, b), Pick(rows, a, b));
            fm.UpdateFocusProductSequence((int)Cell(rows, a, "Id"), Seq(rows, b) + 1);
            Assert.Equal(Of(b, a), Pick(new FocusManager().GetFocusProduct(), a, b));
            fm.DeleteFocusProduct((int)Cell(rows, b, "Id"));
            Assert.Equal(Of(a), Pick(new FocusManager().GetFocusProduct(), a, b));

            m.InsertGoodChoice(a.ProductId);
            m.InsertGoodChoice(b.ProductId);
            rows = new ProductManager().GetGoodChoiceProducts();
            // Consecutive inserts get consecutive sequences.
            Assert.Equal(Seq(rows, a) + 1, Seq(rows, b));
            m.UpdateGoodChoiceProducts(Cell(rows, a, "Id").ToString(), Seq(rows, b) + 1);
            Assert.Equal(Of(b, a), Pick(new ProductManager().GetGoodChoiceProducts(), a, b));
            m.DeleteGoodChoiceProduct(b.ProductId);
            Assert.Equal(Of(a), Pick(new ProductManager().GetGoodChoiceProducts(), a, b));

            PointManager pm = new PointManager();
            pm.InsertPointProduct(a.ProductId, 0m, 2);
            pm.InsertPointProduct(b.ProductId, 5m, 1);
            rows = pm.GetPointProducts();
            // b, inserted with third argument 1, lists ahead of a with 2. A cash value of 0 puts a
            // in the without-cash list, and b's 5 puts it in the with-cash list.
            Assert.Equal(Of(b, a), Pick(rows, a, b));
            Assert.Equal(Of(a), Pick(pm.GetPointProductWithoutCash(), a, b));
            Assert.Equal(Of(b), Pick(pm.GetPointProductWithCash(), a, b));
            pm.UpdatePointProduct((int)Cell(rows, a, "Id"), 0, 9m);
            pm.DeletePointProduct((int)Cell(rows, b, "Id"));
            // After a's cash is updated to 9 and b is deleted, only a is in the with-cash list.
            Assert.Equal(Of(a), Pick(new PointManager().GetPointProductWithCash(), a, b));
            // The point search matches the name fragment "5b" + u, which only P5b has.
            Assert.Equal(Of(b), pm.SearchProductInfo("5b" + u).Select(p => p.ProductId));
        }

        [Fact]
        public void P5_FlaggedLists_Recommend_Favourites_BestSellersOfTheMonthAndWeek()
        {
            Product a = Add("P5f", 20m), b = Add("P5g", 30m);
            // The flags are set directly, and b's later RecommendTime puts it first in both lists.
            // Only a has Point = 1 (664).
            Db.Sql("UPDATE Product SET Recommend = 1, Focus = 1, Point = 1, RecommendTime = @p0 WHERE ProductId = @p1", DateTime.Now.AddDays(-1), a.ProductId);
            Db.Sql("UPDATE Product SET Recommend = 1, Focus = 1, Point = 0, RecommendTime = @p0 WHERE ProductId = @p1", DateTime.Now, b.ProductId);
            ProductManager m = new ProductManager();
            Assert.Equal(Of(b, a), Pick(m.GetRecommandProductInfo(), a, b));
            Assert.Equal(Of(b, a), Pick(m.GetFocusProductInfo(100000), a, b));
            Assert.Equal(Of(a), Pick(m.GetPointProductInfo(), a, b));
            m.AddRecommendProduct(new RecommendProduct { RecommendProductId = Guid.NewGuid(), ProductId = b.ProductId, Recommend = true, Focus = false, Point = true });
            // The record for b has Recommend true and Focus false, so b appears in the recommend
            // list only and the concatenation holds it once.
            Assert.Equal(Of(b), Pick(new ProductManager().GetRecommendProducts(), a, b).Concat(Pick(new ProductManager().GetFocusProducts(), a, b)));
            Assert.Equal(Of(b), Pick(new ProductManager().GetPointProducts(), a, b));
            m.DeleteRecommendProduct(new ProductManager().GetRecommendProductByProductId(b.ProductId).RecommendProductId);
            Assert.Null(new ProductManager().GetRecommendProductByProductId(b.ProductId));

            Guid user = Guid.NewGuid();
            // b's favourite is an hour newer than a's and lists first.
            Db.Sql("INSERT INTO Favorite (ProductId, UserId, CreateTime) VALUES (@p0, @p2, @p3), (@p1, @p2, @p4)", a.ProductId, b.ProductId, user, DateTime.Now.AddHours(-1), DateTime.Now);
            Assert.Equal(Of(b, a), m.GetFavoriteProductInfo(user).Select(p => p.ProductId));

            OrderManager om = new OrderManager();
            // a is ordered once and b twice, so b leads both the month and the week best-seller
            // lists. The large limit keeps the test's products from being cut off.
            foreach (Product p in new[] { a, b, b })
            {
                Order o = new Order { OrderId = Guid.NewGuid(), UserId = user, AddressId = Guid.NewGuid(), CreateTime = DateTime.Now, Price = 1m };
                om.InsertOrder(o);
                om.InsertOrderDetail(new OrderDetail { OrderDetailId = Guid.NewGuid(), OrderId = o.OrderId, ProductId = p.ProductId, Count = 1 });
            }
            Assert.Equal(Of(b, a), Pick(m.GetCurrentMonthFocusProductInfo(100000), a, b));
            Assert.Equal(Of(b, a), Pick(m.GetCurrentWeekFocusProductInfo(100000), a, b));
        }

        [Fact]
        public void P5_MonthlyAndWeeklySales_WithTheirImages()
        {
            Product a = Add("P5m", 20m), b = Add("P5n", 30m);
            ProductManager m = new ProductManager();
            foreach (Product p in new[] { a, b })
            {
                m.InsertMonthSale(p.ProductId.ToString());
                m.InsertWeeklySale(p.ProductId.ToString());
            }
            DataRowCollection month = m.SelectAllMonthSale().Tables[0].Rows, week = m.SelectAllWeeklySale().Tables[0].Rows;
            Assert.Equal(Seq(month, a) + 1, Seq(month, b));
            Assert.Equal(Seq(week, a) + 1, Seq(week, b));
            m.UpdateMonthSale(Cell(month, a, "Id").ToString(), Seq(month, b) + 1);
            m.UpdateWeeklySale(Cell(week, a, "Id").ToString(), Seq(week, b) + 1);
            Assert.Equal(Of(b, a), Pick(m.GetCurrentMonthSalesProductInfo(100000), a, b));
            Assert.Equal(Of(b, a), Pick(m.GetCurrentWeeklySalesProductInfo(100000), a, b));
            // Monthly and weekly sales are deleted by product id, each list independently.
            m.DeleteMonthSale(b.ProductId.ToString());
            m.DeleteWeeklySale(a.ProductId.ToString());
            Assert.Equal(Of(a), Pick(m.SelectAllMonthSale().Tables[0].Rows, a, b));
            Assert.Equal(Of(b), Pick(m.SelectAllWeeklySale().Tables[0].Rows, a, b));

            m.UpdateMonthlySaleImage("m" + u, a.ProductId.ToString());
            m.UpdateWeeklySaleImage("w" + u, b.ProductId.ToString());
            Assert.Equal(a.ProductId, new ProductManager().GetMonthlySaleImage().ProductId);
            Assert.Equal("w" + u, new ProductManager().GetWeeklySaleImage().PicUrl);
        }

        [Fact]
        public void P5_PackageSales_Top50_PriceBands()
        {
            Product a = Add("P5p", 20m), b = Add("P5q", 30m), c = Add("P5r", 40m);
            ProductManager m = new ProductManager();
            m.InsertPackageSales(a.ProductId.ToString(), b.ProductId.ToString(), c.ProductId.ToString(), 88m);
            PackageSale ps = new PackageSaleManager().GetPackageSaleAll().Single(x => x.ProductId1 == a.ProductId);
            // Keys are package ids, and here the quantity is 1. The package's three products come
            // back in slot order (722).
            Hashtable ht = new Hashtable { { ps.Id.ToString(), 1 } };
            Assert.Equal(Of(a, b, c), new ProductManager().GetPackageProducts(ht).Select(p => p.ProductId));
            Assert.Equal(b.Name, new PackageSaleManager().GetProductInfoById(b.ProductId).Name);
            DataRow row = m.SelectAllPackageSales().Rows.Cast<DataRow>().Single(x => x["Id"].Equals(ps.Id));
            Assert.Equal(new object[] { a.Name, b.Name, c.Name, 88m }, new[] { row["Name1"], row["Name2"], row["Name3"], row["CurrentPrice"] });
            // The price column gives 30, the price Add set for b.
            Assert.Equal(30m, m.SelectProductInforByProductId(b.ProductId.ToString()).Tables[0].Rows[0]["price"]);
            m.DeleteThePackageSales(ps.Id.ToString());
            Assert.Empty(new PackageSaleManager().GetPackageSales(ht));

            // b is inserted first, then a twice. The list holds one row per product, with a at
            // Sequence 2 ahead of b at 1.
            foreach (Product p in new[] { b, a, a }) Top50Manager.InsertToTable(p.ProductId.ToString());
            DataRow[] top = Top50Manager.GetAllProductOrderBySequence().Tables[0].Rows.Cast<DataRow>().Where(x => x["Name"].ToString().EndsWith(u)).ToArray();
            Assert.Equal(new object[] { a.Name, 2, b.Name, 1 }, top.SelectMany(x => new[] { x["Name"], x["Sequence"] }));
            Assert.Equal(2, Pick(Top50Manager.GetAllProduct().Tables[0].Rows, a, b).Length);

            PriceSelectClass.InsertPriceGroup("a" + u, "0", "50", 2);
            PriceSelectClass.InsertPriceGroup("b" + u, "50", "100", 1);
            // Each band is shown as "ID:upper bound". b, with order argument 1, lists before a,
            // with 2.
            Func<IEnumerable<string>> bands = () => PriceSelectClass.GetAllProduct().Tables[0].Rows.Cast<DataRow>().Where(x => x["ID"].ToString().EndsWith(u)).Select(x => x["ID"] + ":" + x["priceS"]);
            Assert.Equal(new[] { "b" + u + ":100", "a" + u + ":50" }, bands());
            PriceSelectClass.UpdatePriceGroup("a" + u, "0", "60", 0);
            PriceSelectClass.DeletePriceGroup("b" + u);
            Assert.Equal(new[] { "a" + u + ":60" }, bands());
        }

        [Fact]
        public void P5_Rules_NextSequenceFollowsTheHighest_UnknownIdsThrow_OneRecommendationPerProduct()
        {
            Product a = Add("P5x", 20m), b = Add("P5y", 30m);
            ProductManager m = new ProductManager();
            m.InsertNewArrivalProduct(a.ProductId.ToString());
            IEnumerable rows = new ProductManager().GetNewArrivalProductNew();
            // Raising a's sequence by 50 shows that the next insert takes the highest sequence
            // plus one, not the count of rows.
            m.UpdateNewArrivalProduct((int)Cell(rows, a, "Id"), Seq(rows, a) + 50, a.ProductId);
            m.InsertNewArrivalProduct(b.ProductId.ToString());
            rows = new ProductManager().GetNewArrivalProductNew();
            Assert.Equal(Seq(rows, a) + 1, Seq(rows, b));
            // Deleting an unknown Id throws.
            Assert.Throws<InvalidOperationException>(() => m.DeleteNewArrivalProduct(-1));

            m.AddRecommendProduct(new RecommendProduct { RecommendProductId = Guid.NewGuid(), ProductId = a.ProductId, Recommend = true });
            m.AddRecommendProduct(new RecommendProduct { RecommendProductId = Guid.NewGuid(), ProductId = a.ProductId, Focus = true });
            // A second AddRecommendProduct for the same product leaves a single row, and that row
            // keeps the first call's Recommend true.
            Assert.True(new ProductManager().GetAllRecommendProducts().Single(x => x.ProductId == a.ProductId).Recommend.Value);

            m.InsertPackageSales(a.ProductId.ToString(), b.ProductId.ToString(), Guid.NewGuid().ToString(), 1m);
            Guid id = new PackageSaleManager().GetPackageSaleAll().Single(x => x.ProductId1 == a.ProductId).Id;
            // A package whose third product does not exist makes GetPackageProducts throw.
            Assert.Throws<InvalidOperationException>(() => m.GetPackageProducts(new Hashtable { { id.ToString(), 1 } }));
            Assert.Throws<FormatException>(() => m.UpdateMonthlySaleImage("x" + u, "not a guid"));
            // The failed update at 764 leaves the monthly image unchanged.
            Assert.NotEqual("x" + u, new ProductManager().GetMonthlySaleImage().PicUrl);
        }

        private static void AddPostage(string city, decimal under500g, params decimal[] increments)
        {
            using (CosmeticORMDataContext dc = new CosmeticORMDataContext(Shop))
            {
                // One row per increment, so passing two increments gives the city two rows.
                // P6_Rules relies on this to make the price lookup throw.
                foreach (decimal increment in increments) dc.Postages.InsertOnSubmit(new Postage { City = city, Under500g = under500g, Increament = increment });
                dc.SubmitChanges();
            }
        }

        [Fact]
        public void P6_Postage_Stock_CategoryCheck()
        {
            AddPostage("P6" + u, 10m, 5m);
            AddPostage("P6x" + u, 8m, 3m);
            ProductManager m = new ProductManager();
            // The expected prices match Under500g + Increament × (weight − 1): 10 + 5 × 2 = 20, 8
            // + 3 × 4 = 20, and after the update 12 + 7 × 2 = 26.
            Assert.Equal(20m, m.GetDeliveryPriceByWeightAndArea(3, "P6" + u));
            Assert.Equal(20m, m.GetDeliveryPriceByWeightAndArea(5, "P6x" + u));
            // An unknown city gives 0.
            Assert.Equal(0m, m.GetDeliveryPriceByWeightAndArea(3, "nowhere" + u));
            m.UpdatePostage(m.GetPostageAll().Single(p => p.City == "P6" + u).Id.ToString(), "12", "7");
            Assert.Equal(26m, new ProductManager().GetDeliveryPriceByWeightAndArea(3, "P6" + u));
            Assert.Equal(12m, new ProductManager().GetPostageAll().Single(p => p.City == "P6" + u).Under500g);

            Category top = Child("P6top" + u, null), mid = Child("P6mid" + u, top), leaf = Child("P6leaf" + u, mid);
            Product x = Add("P6x", 0, default(Guid), leaf.CategoryId), y = Add("P6y", 0, default(Guid), mid.CategoryId);
            Db.Sql("UPDATE Product SET 在库数量 = 3 WHERE ProductId = @p0", x.ProductId);
            Assert.True(m.CheckProductStock(x.ProductId));
            // y keeps the stock that Insert stored and is reported as not in stock, while x, set
            // to 3, is in stock.
            Assert.False(m.CheckProductStock(y.ProductId));
            // True only for the name of the category directly above the product's own: x sits in
            // leaf under mid. y sits in mid itself, and top is two levels above x.
            Assert.True(m.CheckProductCategory(x.ProductId.ToString(), mid.Name));
            Assert.False(m.CheckProductCategory(y.ProductId.ToString(), mid.Name));
            Assert.False(m.CheckProductCategory(x.ProductId.ToString(), top.Name));
        }

        [Fact]
        public void P6_Rules_OneRowPerCity_UnknownIdsAndBadNumbers()
        {
            AddPostage("P6r" + u, 10m, 5m, 6m);
            ProductManager m = new ProductManager();
            // Two postage rows for one city make the price lookup throw.
            Assert.Throws<InvalidOperationException>(() => m.GetDeliveryPriceByWeightAndArea(1, "P6r" + u));
            Assert.Throws<InvalidOperationException>(() => m.UpdatePostage("-1", "1", "1"));
            string id = m.GetPostageAll().First(p => p.City == "P6r" + u).Id.ToString();
            // A non-numeric increment throws FormatException and leaves Under500g at 10.
            Assert.Throws<FormatException>(() => m.UpdatePostage(id, "1", "lots"));
            Assert.Equal(10m, new ProductManager().GetPostageAll().First(p => p.City == "P6r" + u).Under500g);
            // An unknown product is reported as out of stock, but the category check throws (811).
            Assert.False(m.CheckProductStock(Guid.NewGuid()));
            Assert.Throws<InvalidOperationException>(() => m.CheckProductCategory(Guid.NewGuid().ToString(), "no such" + u));
        }
    }
}
