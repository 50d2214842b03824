/*
 * Integration tests for the catalogue managers: categories, news classes, brands, product series,
 * tags, content, adverts, activities, regions, the sale ratio and discount cards, all run against
 * a shared database. Each test creates its own rows, through a manager or one of the private New*
 * helpers, and appends the random suffix g to their names. Leftover rows from other runs can then
 * be filtered out with EndsWith(g) or avoided by using unique names. Reads usually go through a
 * separate manager instance, so a check does not depend on objects still held by the manager that
 * wrote them. Both contents and ordering are asserted.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Linq;
using Cosmetic.DataEntity;
using Cosmetic.Logic;
using Xunit;

namespace Cosmetic.Tests
{
    [Collection("shop")]
    public class CatalogueTests
    {
        /// <summary>
        /// Shared fixture from the "shop" collection; this class uses it only to fetch the rendered
        /// home page.
        /// </summary>
        private readonly SiteFixture site;
        /// <summary>
        /// Eight hex characters from a new GUID. xUnit builds a new class instance for each test,
        /// so every test gets its own suffix.
        /// </summary>
        private readonly string g = Guid.NewGuid().ToString("N").Substring(0, 8);

        public CatalogueTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void C1_Categories_TopAndSecondLevel_NameChecks_ShownOnTheSite()
        {
            // CheckTopCategory has to run first so that the Product top category exists before it
            // is looked up by enum value.
            CategoryManager manager = new CategoryManager();
            manager.CheckTopCategory();
            Category product = manager.GetTopCategryByName(CategoryManager.ETopCategory.Product);
            // This name has no suffix, so later runs find the same child. The assertions only
            // require that it sits under Product, whether it was created now or before.
            Category face = manager.GetSecondCategoryByName("C1面部", CategoryManager.ETopCategory.Product);
            Assert.Equal(product.CategoryId, face.SupCategoryId);
            Assert.True(new CategoryManager().CheckContains(product, "C1面部"));
            Assert.True(new CategoryManager().IsExistTheName("C1面部"));
            string[] tops = Enum.GetNames(typeof(CategoryManager.ETopCategory));
            // Filtering by the enum names ignores any other top categories in the database, and
            // sorting both sides removes any dependence on order.
            Assert.Equal(tops.OrderBy(n => n), new CategoryManager().GetAllTopCategory().Select(c => c.Name).Where(tops.Contains).OrderBy(n => n));
            Assert.Contains(new CategoryManager().GetSubCateogoriesBySupCategory(product.CategoryId), c => c.Name == "C1面部");
            // An unknown id gives null rather than an exception.
            Assert.Null(new CategoryManager().GetCategoryById(Guid.NewGuid()));
            // The home page lists the Product top category as a list item.
            Assert.Contains("<li>Product</li>", site.Get("/Default.aspx"));
        }

        /// <summary>
        /// A static counter shared by every NewCategory call. Each category gets a CreateTime 10 ms
        /// later than the one before it (+10 ms, +20 ms, …), so creation order stays distinct even
        /// when DateTime.Now repeats.
        /// </summary>
        private static int made;

        /// <summary>
        /// Inserts a category and returns it. Passing Guid.Empty as parent makes a top-level
        /// category whose SupCategoryId is its own id.
        /// </summary>
        private static Category NewCategory(string name, Guid parent, int index = 0, int count = 0)
        {
            Category c = new Category { CategoryId = Guid.NewGuid(), Name = name, Index = index, count = count, CreateTime = DateTime.Now.AddMilliseconds(10 * ++made) };
            c.SupCategoryId = parent == Guid.Empty ? c.CategoryId : parent;
            new CategoryManager().Insert(c);
            return c;
        }

        [Fact]
        public void C1_Categories_IndexNumbering_NameLookups_Siblings_Delete_BlogCounts()
        {
            Category top = NewCategory("C1top" + g, Guid.Empty, 500);
            Category a = NewCategory("C1a" + g, top.CategoryId);
            Category b = NewCategory("C1b" + g, top.CategoryId, 0, 3);
            // Insert numbers a child past its parent's Index (500), even though 0 was passed in.
            Assert.True(a.Index > 500);
            // The next sibling gets the following number; for example, a at 501 would put b at
            // 502.
            Assert.Equal(a.Index + 1, b.Index);
            CategoryManager m = new CategoryManager();
            // b comes first: it was created later and has the higher Index.
            Assert.Equal(new[] { b.CategoryId, a.CategoryId }, m.GetSubCateogoriesBySupCategory(top).Select(c => c.CategoryId));
            // The plural-named overload returns only a and leaves out b, whose count was set to 3.
            Assert.Equal(new[] { a.CategoryId }, m.GetSubCateogoriesBySupCategorys(top).Select(c => c.CategoryId));
            // The test expects three categories here, while top has exactly two children at this
            // point.
            Assert.Equal(3, m.GetUpCategoryById(a.CategoryId).Count);
            Assert.Equal(top.CategoryId, m.GetFrontCategoryById(a.CategoryId).CategoryId);
            Assert.Equal("C1b" + g, m.GetNameByCategoryId(b.CategoryId));
            Assert.Equal(a.CategoryId.ToString(), m.GetCategoryByID("C1a" + g));
            Assert.Equal(a.CategoryId.ToString(), m.GetCategoryIdByName("C1a" + g));
            // A second category with the same name, placed under a, makes that name ambiguous.
            NewCategory("C1a" + g, a.CategoryId);
            // Once two categories share the name, GetCategoryByID returns an empty string instead
            // of an id.
            Assert.Equal("", m.GetCategoryByID("C1a" + g));
            // For unknown names and ids, GetCategoryIdByName and GetNameByCategoryId throw, while
            // GetCategoryByName returns null.
            Assert.Throws<InvalidOperationException>(() => m.GetCategoryIdByName("C1none" + g));
            Assert.Null(m.GetCategoryByName("C1none" + g));
            Assert.Throws<InvalidOperationException>(() => m.GetNameByCategoryId(Guid.NewGuid()));

            Category topic = m.GetSecondCategoryByName("C1topic" + g, CategoryManager.ETopCategory.Topic);
            // Two blogs are filed under the topic, both with a as their blog category.
            for (int i = 0; i < 2; i++)
                new BlogManager().InsertBlog(new Blog { BlogId = Guid.NewGuid(), CategoryId = topic.CategoryId, BlogCategoryId = a.CategoryId, CreateTime = DateTime.Now });
            // GetBlogCategory keys each topic by its name followed by its blog count in
            // parentheses. With two blogs the key ends in "(2篇)", and the value is the topic's id.
            Assert.Equal(topic.CategoryId, new CategoryManager().GetBlogCategory(a)["C1topic" + g + " (2篇)"]);

            CategoryManager deleter = new CategoryManager();
            // Delete receives the entity loaded by the same manager instance.
            deleter.Delete(deleter.GetCategoryById(b.CategoryId));
            Assert.Null(new CategoryManager().GetCategoryById(b.CategoryId));
        }

        [Fact]
        public void C2_NewsCategories_TopAndSecondLevel_Lookups_ProductInfoByIds_Delete()
        {
            // NewClassManger offers the same lookups as CategoryManager, but over newclass rows.
            NewClassManger m = new NewClassManger();
            m.CheckTopCategory();
            string[] tops = Enum.GetNames(typeof(NewClassManger.ETopCategory));
            Assert.Equal(tops.OrderBy(n => n), new NewClassManger().GetAllTopCategory().Select(c => c.Name).Where(tops.Contains).OrderBy(n => n));
            newclass content = m.GetTopCategryByName(NewClassManger.ETopCategory.Content);
            newclass first = m.GetSecondCategoryByName("C2a" + g, NewClassManger.ETopCategory.Content);
            newclass second = m.GetSecondCategoryByName("C2b" + g, NewClassManger.ETopCategory.Content);
            // Consecutive second-level inserts under Content get consecutive Index values, as
            // categories do.
            Assert.Equal(first.Index + 1, second.Index);
            NewClassManger r = new NewClassManger();
            Assert.True(r.CheckContains(content, "C2a" + g));
            Assert.True(r.IsExistTheName("C2b" + g));
            Assert.Equal(content.CategoryId, r.GetFrontCategoryById(first.CategoryId).CategoryId);
            // Children of Content come back with the newer, higher-indexed child first; the suffix
            // filter drops other runs' rows.
            Assert.Equal(new[] { second.CategoryId, first.CategoryId },
                r.GetSubCateogoriesBySupCategory(content).Where(c => c.Name.EndsWith(g)).Select(c => c.CategoryId));
            // GetUpCategoryById(first) includes its sibling second.
            Assert.Contains(r.GetUpCategoryById(first.CategoryId), c => c.CategoryId == second.CategoryId);
            Assert.Equal(second.CategoryId.ToString(), r.GetCategoryByID("C2b" + g));
            // The static query returns a DataTable. A known id gives exactly one row whose Name
            // column matches, and an unknown id gives zero rows.
            DataTable info = NewClassManger.GetProductInfoByIds(second.CategoryId);
            Assert.Equal("C2b" + g, (string)Assert.Single(info.Select())["Name"]);
            Assert.Equal(0, NewClassManger.GetProductInfoByIds(Guid.NewGuid()).Rows.Count);
            Assert.Null(r.GetCategoryById(Guid.NewGuid()));
            Assert.Throws<InvalidOperationException>(() => r.GetCategoryIdByName("C2none" + g));

            r.Delete(r.GetCategoryById(first.CategoryId));
            Assert.Null(new NewClassManger().GetCategoryByName("C2a" + g));
        }

        /// <summary>
        /// Stores the English name as Name as well. Name is the field that GetAll ordering and the
        /// initial lookups are checked against.
        /// </summary>
        private static Brand NewBrand(Guid area, string english, string chinese)
        {
            Brand brand = new Brand { BrandId = Guid.NewGuid(), Name = english, EnglishName = english, ChineseName = chinese, BrandAreaCategoryId = area };
            new BrandManager().Insert(brand);
            return brand;
        }

        private static ProductSeries NewSeries(Brand brand, string name)
        {
            ProductSeries series = new ProductSeries { ProductSeriesId = Guid.NewGuid(), Name = name, BrandId = brand.BrandId };
            new ProductSeriesManager().Insert(series);
            return series;
        }

        /// <summary>
        /// Only the ids matter to the tests; the other fields get fixed values.
        /// </summary>
        private static Product NewProduct(ProductSeries series, Guid category)
        {
            Product product = new Product { ProductId = Guid.NewGuid(), Name = "C4p", PictureUrl = "p.jpg", BrandId = series.BrandId,
                ProductCategoryId = category, ProductSeriesId = series.ProductSeriesId, CreateTime = DateTime.Now, Price = 9.5m, weight = 100 };
            new ProductManager().Insert(product);
            return product;
        }

        [Fact]
        public void C3_Brands_Insert_ByArea_ByCategoryName_ByInitial_Checks()
        {
            string areaName = "C3area" + g;
            // A fresh area under BrandArea, so the per-area queries see only this test's three
            // brands.
            Category area = new CategoryManager().GetSecondCategoryByName(areaName, CategoryManager.ETopCategory.BrandArea);
            Brand alpha = NewBrand(area.CategoryId, "Alpha" + g, "阿" + g);
            Brand beta = NewBrand(area.CategoryId, "beta" + g, "贝" + g);
            Brand digit = NewBrand(area.CategoryId, "9nine" + g, "九" + g);
            NewSeries(alpha, "C3s" + g);
            BrandManager m = new BrandManager();
            Assert.Equal("贝" + g, m.GetBrandById(beta.BrandId).ChineseName);
            // GetBrandByArea returns beta, alpha, digit. This matches neither insertion order nor
            // the GetAll order below.
            Assert.Equal(new[] { beta.BrandId, alpha.BrandId, digit.BrandId }, m.GetBrandByArea(area).Select(b => b.BrandId));
            // GetAll orders by name: "9nine…" before "Alpha…" before "beta…".
            Assert.Equal(new[] { digit.BrandId, alpha.BrandId, beta.BrandId }, m.GetAll().Where(b => b.Name.EndsWith(g)).Select(b => b.BrandId));
            // Looking up by the area's name finds the same three brands.
            Assert.Equal(3, m.GetBrandByCategoryName(areaName).Count);
            Assert.Equal(new[] { alpha.BrandId }, m.GetBrandByInitial("A", area).Select(b => b.BrandId));
            // The lowercase "beta" brand is found with "B", so the initial match ignores case.
            Assert.Equal(new[] { beta.BrandId }, m.GetBrandByInitial("B").Where(b => b.Name.EndsWith(g)).Select(b => b.BrandId));
            // "1" selects the brand whose name starts with a digit.
            Assert.Equal(new[] { digit.BrandId }, m.GetBrandByInitial("1").Where(b => b.Name.EndsWith(g)).Select(b => b.BrandId));
            // The Brand overload finds the series named C3s under alpha. The Guid overload finds
            // nothing under beta, which has no series.
            Assert.True(m.CheckContains(alpha, "C3s" + g));
            Assert.False(m.CheckContains(beta.BrandId, "C3s" + g));
        }

        [Fact]
        public void C3_Brands_DuplicateChecks_UnknownLookups()
        {
            Category area = new CategoryManager().GetSecondCategoryByName("C3area2" + g, CategoryManager.ETopCategory.BrandArea);
            Brand brand = NewBrand(area.CategoryId, "Dup" + g, "重" + g);
            BrandManager m = new BrandManager();
            // Both names must match. The same English name with a different Chinese name counts as
            // new.
            Assert.True(m.CheckExists("Dup" + g, "重" + g));
            Assert.False(m.CheckExists("Dup" + g, "别" + g));
            // Checking a brand against itself returns false, but a new id with the same two names
            // returns true.
            Assert.False(m.CheckExists(brand));
            Assert.True(m.CheckExists(new Brand { BrandId = Guid.NewGuid(), EnglishName = "Dup" + g, ChineseName = "重" + g }));
            Assert.Throws<InvalidOperationException>(() => m.GetBrandById(Guid.NewGuid()));
            // An unknown category name gives an empty list.
            Assert.Empty(m.GetBrandByCategoryName("C3none" + g));
            // A second category with the same name, under Content, makes the name ambiguous.
            new CategoryManager().GetSecondCategoryByName("C3area2" + g, CategoryManager.ETopCategory.Content);
            // With two categories sharing the name, the lookup fails in the database with a
            // SqlException.
            Assert.Throws<SqlException>(() => m.GetBrandByCategoryName("C3area2" + g));
            // An empty initial is expected to throw IndexOutOfRangeException.
            Assert.Throws<IndexOutOfRangeException>(() => m.GetBrandByInitial(""));
        }

        [Fact]
        public void C4_ProductSeries_Insert_ByBrand_ById_DeleteWithProducts()
        {
            Category area = new CategoryManager().GetSecondCategoryByName("C4area" + g, CategoryManager.ETopCategory.BrandArea);
            // A brand may be inserted with a null Chinese name.
            Brand brand = NewBrand(area.CategoryId, "C4" + g, null);
            ProductSeries first = NewSeries(brand, "C4a" + g);
            ProductSeries second = NewSeries(brand, "C4b" + g);
            // The product belongs to the first series, so deleting that series is expected to
            // remove it.
            Product product = NewProduct(first, area.CategoryId);
            ProductSeriesManager m = new ProductSeriesManager();
            // Both sides are sorted, because the order of series per brand is not asserted.
            Assert.Equal(new[] { first.ProductSeriesId, second.ProductSeriesId }.OrderBy(id => id),
                m.GetProductSeriesByBrand(brand).Select(s => s.ProductSeriesId).OrderBy(id => id));
            Assert.Equal("C4a" + g, m.GetProductSeriesById(first.ProductSeriesId).Name);
            Assert.Throws<InvalidOperationException>(() => m.GetProductSeriesById(Guid.NewGuid()));

            m.Delete(m.GetProductSeriesById(first.ProductSeriesId));
            ProductSeriesManager r = new ProductSeriesManager();
            Assert.Equal(new[] { second.ProductSeriesId }, r.GetProductSeriesByBrand(brand.BrandId).Select(s => s.ProductSeriesId));
            // The product that was in the deleted series is gone as well: looking it up throws.
            Assert.Throws<InvalidOperationException>(() => new ProductManager().GetProductById(product.ProductId));
        }

        [Fact]
        public void C3_C4_BrandDelete_RemovesItsSeriesAndTheirProducts()
        {
            Category area = new CategoryManager().GetSecondCategoryByName("C3area3" + g, CategoryManager.ETopCategory.BrandArea);
            Brand brand = NewBrand(area.CategoryId, "Gone" + g, "去" + g);
            Brand other = NewBrand(area.CategoryId, "Kept" + g, "留" + g);
            // Each product is in a different series of the brand to be deleted. The other brand
            // keeps one series, so the test can check that the deletion stays within one brand.
            Product[] products = { NewProduct(NewSeries(brand, "C3x" + g), area.CategoryId), NewProduct(NewSeries(brand, "C3y" + g), area.CategoryId) };
            ProductSeries kept = NewSeries(other, "C3z" + g);
            BrandManager m = new BrandManager();
            m.Delete(m.GetBrandById(brand.BrandId));
            BrandManager r = new BrandManager();
            Assert.Throws<InvalidOperationException>(() => r.GetBrandById(brand.BrandId));
            // The other brand in the same area remains.
            Assert.Equal(new[] { other.BrandId }, r.GetBrandByArea(area).Select(b => b.BrandId));
            Assert.Empty(new ProductSeriesManager().GetProductSeriesByBrand(brand.BrandId));
            Assert.Equal(kept.ProductSeriesId, Assert.Single(new ProductSeriesManager().GetProductSeriesByBrand(other.BrandId)).ProductSeriesId);
            foreach (Product p in products)
                Assert.Throws<InvalidOperationException>(() => new ProductManager().GetProductById(p.ProductId));
        }

        [Fact]
        public void C5_Tags_InsertCountsUp_OrderedByUse_MinusCount_Delete()
        {
            TagManager m = new TagManager();
            TagManager.ETagCategory comment = TagManager.ETagCategory.Comment;
            Tag often = m.Insert("C5Often" + g, comment);
            // Insert stores the tag name in lower case.
            Assert.Equal("c5often" + g, often.Name);
            // Inserting an existing name in the same category returns the same tag and adds one to
            // its count, which brings it to 2.
            Assert.Equal(often.TagId, m.Insert("C5Often" + g, comment).TagId);
            Tag once = m.Insert("c5once" + g, comment);
            Tag unused = m.Insert("c5unused" + g, comment);
            // unused starts at 1. Two decrements leave it at 0, not −1, as the assertion below
            // checks.
            m.MinusCount(unused);
            m.MinusCount(unused);
            TagManager r = new TagManager();
            Assert.Equal(2, r.GetTagById(often.TagId).Counts);
            Assert.Equal(0, r.GetTagById(unused.TagId).Counts);
            // Tags are ordered by count, often (2) before once (1). unused, at 0, is left out of
            // the result.
            Assert.Equal(new[] { often.TagId, once.TagId }, r.GetAllByCategory(comment).Where(t => t.Name.EndsWith(g)).Select(t => t.TagId));
            // Tags from one category do not appear under another.
            Assert.DoesNotContain(r.GetAllByCategory(TagManager.ETagCategory.Content), t => t.Name.EndsWith(g));
            // A count that another manager saved in between is a conflict, which AddCount reports.
            TagManager mine = new TagManager(), theirs = new TagManager();
            // mine reads the count as 2. theirs then saves 3, so mine's copy is stale when it
            // tries to save.
            Tag stale = mine.GetTagById(often.TagId);
            theirs.AddCount(theirs.GetTagById(often.TagId));
            Assert.Throws<ChangeConflictException>(() => mine.AddCount(stale));
            // The rejected update leaves the count at 3, which is the value theirs saved.
            Assert.Equal(3, new TagManager().GetTagById(often.TagId).Counts);
            Assert.True(r.CheckExists("c5once" + g, comment));
            // Existence is checked per category: the same name under Product does not count.
            Assert.False(r.CheckExists("c5once" + g, TagManager.ETagCategory.Product));
            Assert.Equal(once.TagId, r.GetTagByName("c5once" + g, comment).TagId);
            Assert.Throws<InvalidOperationException>(() => r.GetTagById(Guid.NewGuid()));

            r.Delete(r.GetTagById(once.TagId));
            Assert.Throws<InvalidOperationException>(() => new TagManager().GetTagById(once.TagId));
        }

        [Fact]
        public void C6_Content_Insert_ByCategoryNewestFirst_ById_Delete()
        {
            Category category = new CategoryManager().GetSecondCategoryByName("C6" + g, CategoryManager.ETopCategory.Content);
            // older is one day behind, so the newest-first order below is decided by CreateTime.
            Content older = new Content { ContentId = Guid.NewGuid(), ContentCategoryId = category.CategoryId, CreateTime = DateTime.Now.AddDays(-1) };
            Content newer = new Content { ContentId = Guid.NewGuid(), ContentCategoryId = category.CategoryId, CreateTime = DateTime.Now };
            new ContentManager().Insert(older);
            new ContentManager().Insert(newer);
            ContentManager m = new ContentManager();
            Assert.Equal(new[] { newer.ContentId, older.ContentId }, m.GetByCategory(category).Select(c => c.ContentId));
            Assert.Equal(category.CategoryId, m.GetById(older.ContentId).ContentCategoryId);
            // An unknown id gives null.
            Assert.Null(m.GetById(Guid.NewGuid()));
            m.Delete(m.GetById(older.ContentId));
            Assert.Equal(new[] { newer.ContentId }, new ContentManager().GetByCategory(category).Select(c => c.ContentId));
        }

        [Fact]
        public void C7_Adverts_Insert_ByPage_ById_Delete()
        {
            // Two adverts on page "C7"+g and one on a different page. Page order is not asserted,
            // so ids are sorted before comparing.
            Advertising[] ads = new[] { "C7", "C7", "C7other" }.Select(page => new Advertising { AdId = Guid.NewGuid(), Page = page + g }).ToArray();
            foreach (Advertising ad in ads) new AdManager().Insert(ad);
            AdManager m = new AdManager();
            Assert.Equal(ads.Take(2).Select(a => a.AdId).OrderBy(id => id), m.GetByPage("C7" + g).Select(a => a.AdId).OrderBy(id => id));
            Assert.Equal("C7other" + g, m.GetById(ads[2].AdId).Page);
            Assert.Null(m.GetById(Guid.NewGuid()));
            m.Delete(m.GetById(ads[0].AdId));
            Assert.Null(new AdManager().GetById(ads[0].AdId));
            // One advert remains on the page after the delete.
            Assert.Single(new AdManager().GetByPage("C7" + g));
        }

        [Fact]
        public void C8_Activities_ByState_InProgressClosed_ByCategory_Ads()
        {
            string cat = "C8" + g;
            // Every date is relative to midnight today. closed ended yesterday, and endsToday ends
            // at 10:00 today.
            DateTime today = DateTime.Today;
            Activity running = NewActivity(cat, "", today.AddDays(-3), today.AddDays(2));
            Activity runningLater = NewActivity(cat, "", today.AddDays(-1), today.AddDays(5));
            Activity closed = NewActivity(cat, "", today.AddDays(-9), today.AddDays(-1));
            Activity endsToday = NewActivity(cat, "", today.AddDays(-2).AddHours(-12), today.AddHours(10));
            Activity onPage = NewActivity(cat, "page" + g, today.AddDays(-2), today.AddDays(3));
            ActivityManager m = new ActivityManager();
            // An activity is in progress through its end date.
            Assert.Equal(new[] { runningLater.ActivityId, endsToday.ActivityId, running.ActivityId }, m.GetByState(ActivityManager.EState.Progress, cat).Select(a => a.ActivityId));
            // Only closed has an end date before today.
            Assert.Equal(new[] { closed.ActivityId }, m.GetByState_CategoryName(ActivityManager.EState.Close, cat).Select(a => a.ActivityId));
            // All returns the in-progress activities and then closed, still newest start first.
            Assert.Equal(new[] { runningLater.ActivityId, endsToday.ActivityId, running.ActivityId, closed.ActivityId },
                m.GetByState(ActivityManager.EState.All, cat).Select(a => a.ActivityId));
            // Without the category argument, onPage (started −2 days) appears in its start-date
            // place between runningLater and endsToday.
            Assert.Equal(new[] { runningLater.ActivityId, onPage.ActivityId, endsToday.ActivityId, running.ActivityId },
                m.GetByState(ActivityManager.EState.Progress).Where(a => a.CategoryName == cat).Select(a => a.ActivityId));
            // Both GetAd overloads find onPage through its Other value.
            Assert.Equal(onPage.ActivityId, Assert.Single(m.GetAd(cat, "page" + g)).ActivityId);
            Assert.Equal(onPage.ActivityId, Assert.Single(m.GetAd("page" + g)).ActivityId);
            Assert.Null(m.GetById(Guid.NewGuid()));
            m.Delete(m.GetById(closed.ActivityId));
            Assert.Null(new ActivityManager().GetById(closed.ActivityId));
        }

        /// <summary>
        /// Inserts an activity with the given category name, Other value and dates, then returns
        /// it.
        /// </summary>
        private static Activity NewActivity(string category, string other, DateTime start, DateTime end)
        {
            Activity a = new Activity { ActivityId = Guid.NewGuid(), CategoryName = category, Other = other, StartDate = start, EndDate = end };
            new ActivityManager().Insert(a);
            return a;
        }

        [Fact]
        public void C9_Regions_ProvincesCitiesAreas()
        {
            string p = "p" + g, c1 = "c1" + g, c2 = "c2" + g;
            // Regions are seeded with raw SQL, using positional parameters @p0, @p1, @p2. The ids
            // are strings with the suffix, so they cannot clash with existing rows.
            Db.Sql("insert into provinces (provinceid, province) values (@p0, @p1)", p, "省" + g);
            Db.Sql("insert into cities (cityid, city, provinceid) values (@p0, @p1, @p2)", c1, "市一" + g, p);
            Db.Sql("insert into cities (cityid, city, provinceid) values (@p0, @p1, @p2)", c2, "市二" + g, p);
            Db.Sql("insert into areas (areaid, area, cityid) values (@p0, @p1, @p2)", "a1" + g, "区一" + g, c1);
            Db.Sql("insert into areas (areaid, area, cityid) values (@p0, @p1, @p2)", "a2" + g, "区二" + g, c2);
            Assert.Contains(CityManager.SelectAllProvinces().Select(), r => (string)r["provinceid"] == p && (string)r["province"] == "省" + g);
            // The city order is not asserted, so the names are sorted.
            Assert.Equal(new[] { "市一" + g, "市二" + g }, CityManager.SelectAllCityByProvinceid(p).Select().Select(r => (string)r["city"]).OrderBy(s => s));
            Assert.Equal("区二" + g, (string)Assert.Single(CityManager.SelectAllAreaByCityid(c2).Select())["area"]);
            Assert.Equal(2, CityManager.SelectAllCity().Select().Count(r => (string)r["provinceid"] == p));
            Assert.Equal(2, CityManager.SelectAllArea().Select().Count(r => ((string)r["cityid"]).EndsWith(g)));
            Assert.Equal(0, CityManager.SelectAllCityByProvinceid("none" + g).Rows.Count);
            // A null city id gives an empty table rather than an exception.
            Assert.Equal(0, CityManager.SelectAllAreaByCityid(null).Rows.Count);
        }

        [Fact]
        public void C10_SaleRatio_GetAndSet_DiscountCards_InsertListDelete()
        {
            // Assumes a ratio row exists: before.Value throws if the ratio is null.
            decimal? before = new SaleRatioManager().GetSaleRatio().ratio;
            new SaleRatioManager().SetSaleRatio(0.85m);
            decimal? after = new SaleRatioManager().GetSaleRatio().ratio;
            // The old ratio is restored before the assertions, so a failing assertion does not
            // leave the shared setting at 0.85.
            new SaleRatioManager().SetSaleRatio(before.Value);
            Assert.Equal(0.85m, after);
            Assert.Equal(before, new SaleRatioManager().GetSaleRatio().ratio);

            Guid user = Guid.NewGuid();
            new DiscountCardManger().Insert(new DiscountCard { Id = "C10a" + g, UserId = user, IsUsed = true });
            // No UserId is given, and the null must survive the round trip, as checked below.
            new DiscountCardManger().Insert(new DiscountCard { Id = "C10b" + g, IsUsed = false });
            DiscountCardManger m = new DiscountCardManger();
            DiscountCard[] mine = m.GetAll().Where(d => d.Id.EndsWith(g)).OrderBy(d => d.Id).ToArray();
            Assert.Equal(new[] { "C10a" + g, "C10b" + g }, mine.Select(d => d.Id));
            Assert.Equal(new Guid?[] { user, null }, mine.Select(d => d.UserId));
            m.Delete(mine[0]);
            Assert.Equal(new[] { "C10b" + g }, new DiscountCardManger().GetAll().Where(d => d.Id.EndsWith(g)).Select(d => d.Id));
        }
    }
}
