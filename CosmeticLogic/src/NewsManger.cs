/*
 * Reads and writes news articles, product records and a few shop settings through the data context
 * `m_CosmeticDC` inherited from LogicBase. Most methods build a LINQ query on that context and run
 * it at once with ToList, so callers get a finished list. Each write queues its change and calls
 * SubmitChanges in the same method, so every call commits on its own. GetProductInfoByIds and
 * SearchProductInfo instead open their own SqlConnection from the CosmeticConnectionString setting
 * and return ADO.NET tables. A few methods return a query that has not run yet, so it runs only
 * when the caller enumerates it, and the context must still be usable then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Cosmetic.DataEntity;
using Cosmetic.Logic;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections;

namespace Cosmetic.Logic
{
    public class NewsManger : LogicBase
    {
        private NewClassManger m_CategoryManager = new NewClassManger();

        #region General

        /// <summary>
        /// 保存产品信息。
        /// </summary>
        /// <param name="aProduct"></param>
        public void Insert(news aProduct)
        {
            // InsertOnSubmit only queues the row. SubmitChanges then writes it together with any
            // other change still pending on the shared context.
            m_CosmeticDC.news.InsertOnSubmit(aProduct);
            m_CosmeticDC.SubmitChanges();

        }

        public void Delete(news aProduct)
        {
            // DeleteOnSubmit needs an entity this context is tracking, such as one fetched by
            // GetProductById. An entity that is not attached makes it throw instead of deleting.
            m_CosmeticDC.news.DeleteOnSubmit(aProduct);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 根据产品Id获取产品信息。
        /// </summary>
        /// <param name="aProductId"></param>
        /// <returns></returns>
        public news GetProductById(Guid aProductId)
        {
            // Single throws when no article has this id, so a missing id ends in an exception
            // rather than null.
            return m_CosmeticDC.news.Single(theProect => theProect.newid == aProductId);
        }

        /// <summary>
        /// 获取当前商品信息
        /// </summary>
        /// <param name="aProductCode"></param>
        /// <returns></returns>
        public List<ProductInfo> GetProductInfoByProductCode(string aProductCode)
        {
            // Gives an empty list when no ProductInfo has the code. Rows come in descending name
            // order.
            List<ProductInfo> products = (from theProduct in m_CosmeticDC.ProductInfos where theProduct.ProductCode == aProductCode orderby theProduct.Name descending select theProduct).ToList();
            return products;
        }

        /// <summary>
        /// 根据品牌Id获取产品列表。
        /// </summary>
        /// <param name="aBrandId"></param>
        /// <returns></returns>
        public List<Product> GetProductByBrand(Guid aBrandId)
        {
            // Runs as one database query. Unlike GetProductByCategory, the names are sorted
            // descending.
            return (from theProduct in m_CosmeticDC.Products where theProduct.BrandId == aBrandId orderby theProduct.Name descending select theProduct).ToList();
        }

        /// <summary>
        /// 根据品牌Id获取产品列表。
        /// </summary>
        /// <param name="aBrand"></param>
        /// <returns></returns>
        public List<Product> GetProductByBrand(Brand aBrand)
        {
            // aBrand must not be null. Only its BrandId is used.
            return GetProductByBrand(aBrand.BrandId);
        }

        /// <summary>
        /// 根据产品系列Id获取产品列表
        /// </summary>
        /// <param name="aSeries"></param>
        /// <returns></returns>
        public List<Product> GetProductBySeries(ProductSeries aSeries)
        {
            // Filters on the series id in the database and sorts by name descending, the same way
            // as GetProductByBrand.
            return (from theProduct in m_CosmeticDC.Products where theProduct.ProductSeriesId == aSeries.ProductSeriesId orderby theProduct.Name descending select theProduct).ToList();
        }
        /// <summary>
        /// 获取特定品牌和某段时间内评论最多的产品列表;
        /// </summary>
        /// <param name="aBrandId"></param>
        /// <returns></returns>
        public List<Product> GetProductByBrandOrderComments(Guid aBrandId, DateTime aStartDate, DateTime anEndDate, int aCount)
        {
            // The join makes one row per comment in the date range, and Distinct folds them back
            // to one row per product; the ranking comes after Distinct, which would drop an order
            // given before it. Products with no comment in the range are left out. The
            // ranking uses the product's total comment count, not the count inside the range. Only
            // the date parts are compared, so the end day is included in full.
            return (from theProduct in m_CosmeticDC.Products
                    join theComment in m_CosmeticDC.Comments on theProduct.ProductId equals theComment.ProductId
                    where theProduct.BrandId == aBrandId
                    && aStartDate.Date <= theComment.CreateTime.Date
                    && theComment.CreateTime.Date <= anEndDate.Date
                    select theProduct).Distinct().OrderByDescending(theProduct => theProduct.Comments.Count).Take(aCount).ToList();
        }

        /// <summary>
        /// 获取特定分类和某段时间内评论最多的产品列表;
        /// </summary>
        /// <param name="aCategoryId"></param>
        /// <returns></returns>
        public List<Product> GetProductByCategoryOrderComments(Guid aCategoryId, DateTime aStartDate, DateTime anEndDate, int aCount)
        {
            // Same query as GetProductByBrandOrderComments, with the filter on ProductCategoryId
            // instead of BrandId. The same join, Distinct, date and ranking rules hold.
            return (from theProduct in m_CosmeticDC.Products
                    join theComment in m_CosmeticDC.Comments on theProduct.ProductId equals theComment.ProductId
                    where theProduct.ProductCategoryId == aCategoryId
                    && aStartDate.Date <= theComment.CreateTime.Date
                    && theComment.CreateTime.Date <= anEndDate.Date
                    select theProduct).Distinct().OrderByDescending(theProduct => theProduct.Comments.Count).Take(aCount).ToList();
        }

        /// <summary>
        /// 根据产品名称获取产品列表。
        /// </summary>
        /// <param name="aProductName"></param>
        /// <returns></returns>
        public List<Product> GetProductByName(string aProductName)
        {
            // Loads every product into memory before filtering, so the name match below runs in
            // .NET rather than in SQL.
            return GetProductByName(aProductName, m_CosmeticDC.Products.ToList());
        }

        private List<Product> GetProductByName(string aProductName, List<Product> aProductList)
        {
            // Both sides are lower-cased, so the match ignores case: "cream" finds "Night Cream".
            // An empty aProductName matches every product. The result is re-sorted by name
            // ascending, whatever order the input list had.
            return aProductList.Where(theProduct => theProduct.Name.ToLower().Contains(aProductName.ToLower())).OrderBy(theProduct => theProduct.Name).ToList();
        }

        /// <summary>
        /// 根据产品名称获取产品列表。
        /// </summary>
        /// <param name="aProductName"></param>
        /// <returns></returns>
        public List<ProductInfo> GetProductInfoByName(string aProductName)
        {
            // Unlike the Product overloads, this filter is turned into SQL and run by the
            // database. Matches come back sorted by name ascending.
            List<ProductInfo> products = (from theProductInfo in m_CosmeticDC.ProductInfos where theProductInfo.Name.ToLower().Contains(aProductName.ToLower()) orderby theProductInfo.Name select theProductInfo).ToList();
            return products;
        }

        /// <summary>
        /// 在某品牌下根据产品名称获取产品列表
        /// </summary>
        /// <param name="aProductName"></param>
        /// <returns></returns>
        public List<Product> GetProductByName(string aProductName, Brand aBrand)
        {
            // The brand filter runs in the database first. The case-insensitive name filter then
            // runs in memory on that smaller list.
            return GetProductByName(aProductName, GetProductByBrand(aBrand));
        }

        /// <summary>
        /// 某系列下根据产品名称获取产品列表。
        /// </summary>
        /// <param name="aProductName"></param>
        /// <param name="aSeries"></param>
        /// <returns></returns>
        public List<Product> GetProductByName(string aProductName, ProductSeries aSeries)
        {
            // The series filter runs in the database first. The name filter then runs in memory,
            // and the result is sorted ascending by name.
            return GetProductByName(aProductName, GetProductBySeries(aSeries));
        }
        #endregion


        #region 促销活动

        public List<news> GetAll()
        {
            // The inner join with newclass drops any article whose newCategoryId has no matching
            // newclass row. Articles come newest first.
            return (
                     from theNews in m_CosmeticDC.news
                     join thenewclass in m_CosmeticDC.newclass
                         on theNews.newCategoryId equals thenewclass.CategoryId
                     orderby theNews.createTime descending
                     select theNews
                    ).ToList();
        }

        public List<Product> GetProductByCategory(Guid aCategoryId)
        {
            // Sorts ascending by name, unlike the brand and series lookups, which sort descending.
            return (from theProduct in m_CosmeticDC.Products where theProduct.ProductCategoryId == aCategoryId orderby theProduct.Name select theProduct).ToList();
        }

        public List<Product> GetProductByCategory(Category aCategory)
        {
            return GetProductByCategory(aCategory.CategoryId);
        }

        public List<Product> GetProductByCategory(Guid aCategoryId, string aName)
        {
            // Contains is turned into a SQL LIKE with no lower-casing, so case sensitivity follows
            // the database collation. An empty aName matches every product in the category.
            return (from theProduct in m_CosmeticDC.Products where theProduct.ProductCategoryId == aCategoryId && theProduct.Name.Contains(aName) orderby theProduct.Name select theProduct).ToList();
        }

        public List<Product> GetProductByCategory(Category aCategory, string aName)
        {
            return GetProductByCategory(aCategory.CategoryId, aName);
        }
        #endregion


        /// <summary>
        /// 根据Id检索文章详细资料。（方法重载）
        /// </summary>
        /// <S_Date>2011-9-14</S_Date>
        /// <param name="aProductId">文章Id</param>
        /// <returns>文章Table</returns>
        public static DataTable GetProductInfoByIds(Guid aProductId)
        {
            //1.建立SQL连接
            string strCon = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            // Static, so it does not use the shared context. It opens and closes its own
            // connection on each call.
            SqlConnection theCon = new SqlConnection(strCon);
            try
            {
                //2.打开SQL连接
                theCon.Open();
                //3.构造SQL语句
                string strSql = string.Empty;
                // The id is passed through the @newid parameter rather than joined into the SQL
                // text.
                strSql = "select contents,title,newCategoryId,createTime from news where newid=@newid";
                //3.创建SQL命令
                SqlCommand mySqlCmd = new SqlCommand(strSql, theCon);
                mySqlCmd.Parameters.AddWithValue("@newid", aProductId);
                //4.创建数据适配器
                SqlDataAdapter myAdapter = new SqlDataAdapter(mySqlCmd);
                //5.创建DATASET数据集
                DataSet myds = new DataSet();
                myAdapter.Fill(myds);
                // The single SELECT fills one table. An unknown id gives that table with zero
                // rows, not null.
                return myds.Tables[0];
            }
            finally
            {
                // Runs whether Open or Fill succeeds or throws, so the connection is released on
                // every path.
                theCon.Close();
            }
        }

        /// <summary>
        /// 根据产品Id获取产品信息。
        /// </summary>
        /// <param name="aProductId"></param>
        /// <returns></returns>
        public news GetProductInfoById(Guid aProductId)
        {
            // Same lookup as GetProductById. It throws when the id is absent and when the id
            // appears more than once.
            return m_CosmeticDC.news.Single(theProectInfo => theProectInfo.newid == aProductId);
        }

        /// <summary>
        /// 获取所有产品配置信息。
        /// </summary>
        /// <returns></returns>
        public List<ProductInfo> GetAll_L() {
            // Returns every ProductInfo row in no stated order.
            return m_CosmeticDC.ProductInfos.ToList();
        }

        public List<ProductInfo> GetNewArrivalProduct()
        {
            // The inner join keeps only products listed in NewArrivalProducts, ordered by their
            // Sequence. A product listed twice there appears twice.
            return (
                        from theProductInfo in m_CosmeticDC.ProductInfos
                        join theNewProduct in m_CosmeticDC.NewArrivalProducts
                        on theProductInfo.ProductId equals theNewProduct.ProductId
                        orderby theNewProduct.Sequence
                        select theProductInfo
                    ).ToList(); 
        }
        /// <summary>
        /// 获取相似产品
        /// </summary>
        /// <S_Date>2011-8-29</S_Date>
        /// <param name="aProduct"></param>
        /// <returns></returns>
        public List<ProductInfo> GetSimilarProductInfo(Product aProduct) {
            // Only names containing the full-width '（' are handled. Any other name returns null
            // rather than an empty list, so callers must check for null. Example: "Lotion（100ml）"
            // gives the prefix "Lotion", which matches other products whose names start with
            // "Lotion", excluding this product. Matches are sorted by ProductCode.
            if (aProduct.Name.Contains("（")) {
                IQueryable<ProductInfo> theProductInfos = (from theProductInfo in m_CosmeticDC.ProductInfos where theProductInfo.Name.StartsWith(aProduct.Name.Substring(0, aProduct.Name.IndexOf('（'))) && theProductInfo.ProductId != aProduct.ProductId select theProductInfo);
                return theProductInfos.OrderBy(theProductInfo => theProductInfo.ProductCode).ToList();
            }
            else
                return null;
        }

        /// <summary>
        /// 获取并返回商品的规格信息
        /// </summary>
        /// <param name="aProduct"></param>
        /// <returns></returns>
        public  List<ProductSize> GetProductSize(Product aProduct)
        {
            // Sizes are linked by GoodsCode equal to the product's ProductCode and sorted by Size
            // ascending. A product with no sizes gives an empty list.
            return (from theProductSize in m_CosmeticDC.ProductSizes where theProductSize.GoodsCode == aProduct.ProductCode select theProductSize).OrderBy(theProductSize => theProductSize.Size).ToList();
        }

        /// <summary>
        /// 根据ProductId获取所有不同规格的商品
        /// </summary>
        /// <param name="ProductId"></param>
        /// <returns></returns>
        public List<ProductSize> GetProductSize(Guid ProductId)
        {
            // First looks up the product code, then its sizes, in two round trips. Single throws
            // when ProductId matches no product.
            string ProductCode = (from theProduct in m_CosmeticDC.Products where theProduct.ProductId == ProductId select theProduct.ProductCode).Single();
            return (from theProductSize in m_CosmeticDC.ProductSizes where theProductSize.GoodsCode == ProductCode select theProductSize).OrderBy(theProductSize => theProductSize.Size).ToList();
        }

        /// <summary>
        /// 获取需要推荐的产品的信息；
        /// </summary>S_Date>2011-8-8</S_Date>;
        public List<ProductInfo> GetRecommandProductInfo()
        {
            // Only rows with Recommend true are returned. Where the column allows null, null rows
            // are left out too. The latest RecommendTime comes first.
            return (from theProductInfo in m_CosmeticDC.ProductInfos where (theProductInfo.Recommend == true) orderby theProductInfo.RecommendTime descending select theProductInfo).ToList();
        }
        /// <summary>
        /// 获取需要重点推荐的产品的信息；
        /// </summary>S_Date>2011-8-8</S_Date>;
        public List<ProductInfo> GetFocusProductInfo(int count)
        {
            // Like GetRecommandProductInfo, but filtered on Focus and cut to at most count rows.
            return (from theProductInfo in m_CosmeticDC.ProductInfos where theProductInfo.Focus == true orderby theProductInfo.RecommendTime descending select theProductInfo).Take(count).ToList();
        }

        /// <summary>
        /// 获取当月促销产品
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public IEnumerable GetCurrentMonthSalesProductInfo(int count)
        {
            // Returns an unexecuted query of an anonymous type, typed as IEnumerable, so it runs
            // when the caller enumerates it. Consumers can bind to it only by the property names
            // ProductId, ProductName, PictureUrl and ProductPrice. ProductPrice is taken from
            // 网络零售价.
            return (from m in m_CosmeticDC.MonthlySales
                          join theproduct in m_CosmeticDC.ProductInfos on m.ProductId equals theproduct.ProductId
                          orderby m.Sequence
                          select new { ProductId = theproduct.ProductId, ProductName = theproduct.Name, PictureUrl = theproduct.PictureUrl, ProductPrice = theproduct.网络零售价 }).Take(count);

        }
        public MonthlySaleImage GetMonthlySaleImage()
        {
            // Treats the first MonthlySaleImages row as the one setting. First throws if the table
            // is empty, and with no orderby the row chosen is whatever the database returns first.
            return m_CosmeticDC.MonthlySaleImages.First();
        }
        public void UpdateMonthlySaleImage(string PicUrl, string ProductId)
        {
            // Changes the same first row that GetMonthlySaleImage returns. new Guid throws
            // FormatException on a malformed ProductId before anything is submitted.
            MonthlySaleImage theImage = m_CosmeticDC.MonthlySaleImages.First();
            theImage.PicUrl = PicUrl;
            theImage.ProductId = new Guid(ProductId);
            m_CosmeticDC.SubmitChanges();
        }

        public WeeklySaleImage GetWeeklySaleImage()
        {
            // Weekly counterpart of GetMonthlySaleImage. It throws when WeeklySaleImages is empty.
            return m_CosmeticDC.WeeklySaleImages.First();
        }
        public void UpdateWeeklySaleImage(string PicUrl, string ProductId)
        {
            // Like UpdateMonthlySaleImage. Nothing is saved when the ProductId string is not a
            // valid Guid.
            WeeklySaleImage theImage = m_CosmeticDC.WeeklySaleImages.First();
            theImage.PicUrl = PicUrl;
            theImage.ProductId = new Guid(ProductId);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 获取本周促销的产品
        /// </summary>
        /// <param name="count">需要的产品数量</param>
        /// <returns></returns>
        public IEnumerable GetCurrentWeeklySalesProductInfo(int count)
        {
            // Weekly counterpart of GetCurrentMonthSalesProductInfo, with the same deferred
            // execution and the same property names, in WeeklySales Sequence order.
            return (from theWeeklySale in m_CosmeticDC.WeeklySales
                join theproduct in m_CosmeticDC.ProductInfos on theWeeklySale.ProductId equals theproduct.ProductId
                orderby theWeeklySale.Sequence
                    select new
                    {
                        ProductId = theproduct.ProductId,
                        ProductName = theproduct.Name,
                        PictureUrl = theproduct.PictureUrl,
                        ProductPrice = theproduct.网络零售价
                    }).Take(count);

        }
        /// <summary>
        /// 获取本月焦点产品
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public List<ProductInfo> GetCurrentMonthFocusProductInfo(int count)
        {
            // Counts OrderDetail lines per product for orders whose CreateTime falls in the
            // current calendar month and year. For example, a product on three detail lines across
            // two orders scores 3, not 2.
            var theProducts = (from theOrderDetail in m_CosmeticDC.OrderDetails
                               join theOrder in m_CosmeticDC.Orders
                               on theOrderDetail.OrderId equals theOrder.OrderId
                               where theOrder.CreateTime.Month == DateTime.Today.Month
                               && theOrder.CreateTime.Year == DateTime.Today.Year
                               select theOrderDetail
                              ).GroupBy(theItem => theItem.ProductId).Select(g => new { g.Key, OrderLineCount = g.Count() });
            // Turns each product key into a string so it can be joined to ProductInfos by the text
            // form of ProductId.
            var theProducts1 = from item in theProducts
                               orderby item.OrderLineCount descending
                               select new { key = item.Key.ToString() };
            // Products with order lines but no ProductInfo row are dropped by the join. Take then
            // keeps at most count products.
            return (from it in theProducts1
                    join dd in m_CosmeticDC.ProductInfos on
                    it.key equals
                    dd.ProductId.ToString()
                    select dd).Take(count).ToList();
        }
        /// <summary>
        /// 获取本周焦点产品
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public  List<ProductInfo> GetCurrentWeekFocusProductInfo(int count)
        {
            // The window runs from midnight three days before today up to midnight three days
            // after today. If today is day D, orders from D-3 00:00 through D+3 00:00 are counted,
            // and an order later on day D+3 is not.
            var theProducts = (from theOrderDetail in m_CosmeticDC.OrderDetails
                               join theOrder in m_CosmeticDC.Orders
                               on theOrderDetail.OrderId equals theOrder.OrderId
                               where theOrder.CreateTime >= DateTime.Today.AddDays(-3) && theOrder.CreateTime <= DateTime.Today.AddDays(+3)
                               select theOrderDetail
                              ).GroupBy(theItem => theItem.ProductId).Select(g => new { g.Key, OrderLineCount = g.Count() });
            // Same string keying as the monthly version, so the join below matches on the text
            // form of the Guid.
            var theProducts1 = from item in theProducts
                               orderby item.OrderLineCount descending
                               select new { key = item.Key.ToString() };
            // Joins the counted keys to ProductInfos and keeps at most count rows.
            return (from it in theProducts1
                    join dd in m_CosmeticDC.ProductInfos on
                    it.key equals
                    dd.ProductId.ToString()
                    select dd).Take(count).ToList();
        }
        /// <summary>
        /// 获取促销产品的信息
        /// </summary>
        /// <returns></returns>
        public List<ProductInfo> GetPointProductInfo()
        {
            // Returns the products flagged Point, latest RecommendTime first.
            return (from theProductInfo in m_CosmeticDC.ProductInfos where (theProductInfo.Point == true) orderby theProductInfo.RecommendTime descending select theProductInfo).ToList();
        }
        /// <summary>
        /// 获取当前用户收藏产品列表
        /// </summary>
        /// <param name="aUserId"></param>
        /// <returns></returns>
        public List<ProductInfo> GetFavoriteProductInfo(Guid aUserId)
        {
            // Returns the user's favourite products, most recently added first. A product
            // favourited twice by the same user appears twice.
            return (
                    from  theProductInfo in m_CosmeticDC.ProductInfos
                    join  theFavorite in m_CosmeticDC.Favorites 
                  on    theProductInfo.ProductId equals theFavorite.ProductId
                   where theFavorite.UserId==aUserId 
                    orderby theFavorite.CreateTime descending
                    select theProductInfo

                 ).ToList<ProductInfo>();
        }
        /// <summary>
        /// 根据同品牌的商品，除了指定的产品。
        /// </summary>
        /// S_Date>2011-7-16</S_Date>
        /// <param name="aProduct"></param>
        /// <returns></returns>
        public List<ProductInfo> GetProductInfoByBrand(Product aProduct)
        {
            // Returns products of the same brand, excluding aProduct itself, newest CreateTime
            // first.
            return (from theProductInfo in m_CosmeticDC.ProductInfos where theProductInfo.BrandId == aProduct.BrandId && theProductInfo.ProductId!=aProduct.ProductId orderby theProductInfo.CreateTime descending select theProductInfo).ToList();
        }

        /// <summary>
        /// 根据分类Id，搜索产品信息。
        /// </summary>
        /// <param name="aCategoryId"></param>
        /// <returns></returns>
        public List<ProductInfo> GetProductInfoByCategoryId(Guid aCategoryId, int count)
        {
            // Returns at most count products from this exact category, most viewed first.
            var theProducts = (from theProduct in m_CosmeticDC.ProductInfos where theProduct.ProductCategoryId == aCategoryId orderby theProduct.Views descending select theProduct).Take(count);
            return theProducts.ToList();
        }

        public List<ProductInfo> GetProductInfoBySupCategoryId(Guid aCategoryId, int count)
        {
            // Matches products whose category has aCategoryId as its parent, so the child
            // categories are searched. Products filed directly under aCategoryId are not included.
            var theProducts = (from theProduct in m_CosmeticDC.ProductInfos join theCategory in m_CosmeticDC.Categories on theProduct.ProductCategoryId equals theCategory.CategoryId where theCategory.SupCategoryId == aCategoryId orderby theProduct.Views descending select theProduct).Take(count);
            return theProducts.ToList();
        }

        /// <summary>
        /// 获取指定品牌下的产品
        /// </summary>
        /// S_Date : 2011-7-19</S_Date>
        /// <param name="aBrand"></param>
        /// <returns></returns>
        public List<ProductInfo> GetProductInfoByBrand(Brand aBrand)
        {
            // Returns every product of the brand, newest CreateTime first, with no limit on count.
            return (from theProductInfo in m_CosmeticDC.ProductInfos where theProductInfo.BrandId == aBrand.BrandId orderby theProductInfo.CreateTime descending select theProductInfo).ToList();
        }

        #region 获取文章信息 2012-1-13

        /// <summary>
        /// 获取特定栏目下的文章列表
        /// </summary>
        /// <param name="aCategoryId"></param>
        /// <returns></returns>
        public  List<news> GetProductByCategory_L(Guid aCategoryId)
        {
            // Filters articles on the Guid newCategoryId, newest first.
            var theProducts = (from theProduct in m_CosmeticDC.news where theProduct.newCategoryId == aCategoryId orderby theProduct.createTime descending select theProduct);
            return theProducts.ToList();
        }
        /// <summary>
        /// 获取特定栏目下的文章列表
        /// </summary>
        /// <param name="aCategoryId"></param>
        /// <returns></returns>
        public List<news> GetProductByCategory_Ls(int aCategoryId)
        {
            // Filters on the integer classid column rather than newCategoryId. The two overloads
            // select articles by different fields.
            var newsList = (from theNews in m_CosmeticDC.news where theNews.classid == aCategoryId orderby theNews.createTime descending select theNews);
            return newsList.ToList();
        }
        public List<news> GetProductByCategory_Les()
        {
            // Returns every article, newest first.
            var newsList = (from theNews in m_CosmeticDC.news orderby theNews.createTime descending select theNews);
            return newsList.ToList();
        }
        public IEnumerable GetProductByCategory_Les1()
        {
            var newsList = (from theNews in m_CosmeticDC.news orderby theNews.createTime descending select theNews);
            // Returns the six newest articles as an unexecuted query, which runs when the caller
            // enumerates it.
            return newsList.Take(6);
        }
        #endregion


        /// <summary>
        /// 分别取出某个一级分类和二级分类下的所有商品
        /// </summary>
        /// <param name="aCategory"></param>
        /// <returns>取出所有该栏目下的商品信息</returns>
        public List<ProductInfo> GetProductInfoByFirstCategory(Category aCategory)
        {
            // Compares the SupCategory association to aCategory, which LINQ to SQL compares by
            // primary key. Only products in child categories of aCategory match, not products in
            // aCategory itself.
            var theProducts = (from theProduct in m_CosmeticDC.ProductInfos
                              join theCategory in m_CosmeticDC.Categories on theProduct.ProductCategoryId equals theCategory.CategoryId
                              where theCategory.SupCategory == aCategory
                              orderby theProduct.CreateTime descending
                              select theProduct);
            return theProducts.ToList();
        }

        public List<ProductInfo> GetProductInfoByFirstCategory(Guid aCategoryId)
        {
            // Same result as the Category overload, keyed by the parent's id directly.
            var theProducts = (from theProduct in m_CosmeticDC.ProductInfos
                              join theCategory in m_CosmeticDC.Categories on theProduct.ProductCategoryId equals theCategory.CategoryId
                              where theCategory.SupCategoryId == aCategoryId
                              orderby theProduct.CreateTime descending
                              select theProduct);
            return theProducts.ToList();
        }

        public List<ProductInfo> GetProductInfoByTopCategory(Guid aCategoryId)
        {
            // Goes two levels up: it matches products whose category's parent has aCategoryId as
            // its own parent.
            var theProducts = (from theProduct in m_CosmeticDC.ProductInfos
                              join theCategory in m_CosmeticDC.Categories on theProduct.ProductCategoryId equals theCategory.CategoryId
                              where theCategory.SupCategory.SupCategoryId == aCategoryId
                              orderby theProduct.CreateTime descending
                              select theProduct);
            return theProducts.ToList();
        }

        /// <summary>
        /// 取出某个栏目下的所有文章
        /// </summary>
        /// <param name="aCategoryId"></param>
        /// <returns>取出所有该栏目下的文章信息</returns>
        public List<news> GetProductByFirstCategory(Guid aCategoryId)
        {
            // Matching on the joined newclass CategoryId equals filtering on newCategoryId. The
            // inner join also drops articles without a newclass row.
            var theProducts = (from theProduct in m_CosmeticDC.news
                              join theCategory in m_CosmeticDC.newclass on theProduct.newCategoryId equals theCategory.CategoryId
                              where theCategory.CategoryId == aCategoryId
                              orderby theProduct.createTime descending
                              select theProduct);
            return theProducts.ToList();
        }

        /// <summary>
        /// 根据指定条件，搜索产品信息。
        /// </summary>
        /// <returns></returns>
        public DataSet SearchProductInfo(string brand, string price, string type, string style, string order)
        {
            // An empty brand, price, type or order returns null before any connection is opened.
            // style is not checked here. "-1" in a field means that filter is left out.
            if (brand == "" || price == "" || type == "" || order == "")
                return null;
            string strCon = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection theCon = new SqlConnection(strCon);
            // The connection is opened before the try, so a failed Open leaves nothing for the
            // finally block to close.
            theCon.Open();
            try
            {
                string strSql = "select * from ProductInfo where 1=1 ";
                // The brand filter uses LIKE with a parameter. The % wrapping is added where the
                // parameter is set below.
                if (brand != "-1")
                    strSql = strSql + " and 品牌 like @brand ";
                if (price != "-1")
                {
                    // Price codes: "9" is open-ended from 400, "1" starts at 1, and any other code
                    // is computed as a 50-wide bucket.
                    if (price == "9")
                    {
                        strSql += " and 标准价格>= 400 ";
                    }
                    else if (price == "1")
                    {
                        strSql += " and 标准价格>=1 and 标准价格< 50 ";
                    }
                    else
                    {
                        // A price code that is not numeric makes int.Parse throw FormatException.
                        // The catch rethrows it, and the finally block still closes the
                        // connection.
                        int i = int.Parse(price);
                        // Price bucket i covers ((i-1)*50) to under (i*50); for "3" that is 100 to
                        // under 150, so 149.5 is in it. Bucket "1" is special-cased to start at 1,
                        // not 0, and "9" is open-ended from 400, so every price from 1 up falls in
                        // one bucket.
                        strSql += " and 标准价格 >= " + ((i - 1) * 50).ToString() + "and 标准价格 < " + (i * 50).ToString();
                    }
                }
                if (type != "-1")
                    strSql = strSql + " and 类型 like @type";
                if (style != "-1")
                    strSql = strSql + " and 功能 like @style";
                // An empty order has already returned null above, so this branch always runs. PA
                // and PD sort by 网络零售价, CA and CD sort by PublishDate, and any other code sorts by
                // Views descending.
                if (order != "")
                {
                    if (order == "PA")
                    {
                        strSql += " order by 网络零售价 asc";
                    }
                    else if (order == "PD")
                    {
                        strSql += " order by 网络零售价 desc";
                    }
                    else if (order == "CA")
                    {
                        strSql += " order by PublishDate asc";
                    }
                    else if (order == "CD")
                    {
                        strSql += " order by PublishDate desc";
                    }
                    else
                    {
                        strSql += " order by Views desc";
                    }
                }
                SqlCommand mySqlCmd = new SqlCommand(strSql, theCon);
                // Parameters are added under the same "-1" checks that added their clauses, so
                // every placeholder in strSql gets a value. Wrapping in % makes a substring match:
                // brand "abc" is sent as "%abc%".
                if (brand != "-1")
                    mySqlCmd.Parameters.AddWithValue("@brand", "%" + brand + "%");
                if (type != "-1")
                    mySqlCmd.Parameters.AddWithValue("@type", "%" + type + "%");
                if (style != "-1")
                    mySqlCmd.Parameters.AddWithValue("@style", "%" + style + "%");
                DataSet myds = new DataSet();
                SqlDataAdapter myAdp = new SqlDataAdapter(mySqlCmd);
                myAdp.Fill(myds);
                return myds;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                // Closes the connection on success and after the rethrown exception alike.
                theCon.Close();
            }

        }
        /// <summary>
        /// 根据产品名称，搜索产品信息。（方法重载）
        /// </summary>
        /// <param name="aName"></param>
        /// <returns></returns>
        public List<ProductInfo> SearchProductInfoByName(string aName)
        {
            // Splits on single spaces. Each word narrows the query further, so every word must
            // appear in the name: "rose cream" matches names containing both words. Two spaces in
            // a row give an empty word, which matches every row.
            string[] names = aName.Split(' ');
            IQueryable<ProductInfo> theProductInfos = m_CosmeticDC.ProductInfos;
            foreach (string str in names)
            {
                // Each pass only adds a Where to the IQueryable. The whole search runs as one SQL
                // query at ToList.
                theProductInfos = SearchProductInfoByName(theProductInfos, str);
            }

            return theProductInfos.ToList();
        }

        /// <summary>
        /// 获取热门关键字
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public IEnumerable GetHotKeyWord(int count)
        {
            // Keywords are ranked by ViewTimes, highest first. The query is unexecuted until
            // enumerated, and Take limits it to count rows.
            var theHotKeys = (from theHotkey in m_CosmeticDC.HotKeyWord 
                     orderby theHotkey.ViewTimes descending 
                     select theHotkey);
            return theHotKeys.Take(count);
        }
        /// <summary>
        /// 增加关键字
        /// </summary>
        /// <param name="content"></param>
        public void IncreaseKeyWord(string content)
        {
            // Looks for an exact match of content in HotKeyWord1.
            IQueryable<HotKeyWord> theHotKeys = ( from theHotkey in m_CosmeticDC.HotKeyWord 
                                        where theHotkey.HotKeyWord1 == content
                                        select theHotkey );
            // With no match, a new keyword is inserted with ViewTimes 1. Otherwise the existing
            // row is incremented. Single throws if the same keyword is stored more than once.
            if(theHotKeys.Count()==0)
            {
                HotKeyWord hotkeyword=new HotKeyWord ();
                hotkeyword.HotKeyWord1 = content ;
                hotkeyword.CreateTime = DateTime.Now;
                hotkeyword.ViewTimes =1;
                m_CosmeticDC.HotKeyWord.InsertOnSubmit(hotkeyword);
            }
            else
            {
                HotKeyWord hotkeyword = theHotKeys.Single();
                hotkeyword.ViewTimes = hotkeyword.ViewTimes + 1;
            }
            // Commits either the insert or the incremented count.
            m_CosmeticDC.SubmitChanges();
        }
        /// <summary>
        /// 根据产品名称，搜索产品信息。
        /// </summary>
        /// <param name="aProductInfos"></param>
        /// <param name="aName"></param>
        /// <returns></returns>
        public IQueryable<ProductInfo> SearchProductInfoByName(IQueryable<ProductInfo> aProductInfos, string aName)
        {
            // Adds a Contains filter, which becomes a SQL LIKE when the query runs. Nothing runs
            // here. Case sensitivity follows the database collation.
            return aProductInfos.Where(theProductInfo => theProductInfo.Name.Contains(aName));
        }
    }
}
