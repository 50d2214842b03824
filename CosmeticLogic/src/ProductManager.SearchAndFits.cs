/*
 * Looks up cosmetic products and product info records for catalogue pages, searches, keyword
 * statistics and a list built from hashtable keys. Most methods query the shared m_CosmeticDC data
 * context through LINQ and run the query when ToList is called. SearchProductInfo is the
 * exception: it builds its own SQL text over a separate SqlConnection read from configuration and
 * returns a DataSet. The name searches build one query, adding one filter per keyword, and only
 * the final ToList sends it to the database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;

using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
namespace Cosmetic.Logic
{
    public partial class ProductManager : LogicBase
    {
        public List<ProductInfo> GetProductInfoByTopCategory(Guid aCategoryId)
        {
            // The join goes two levels up: it keeps product info whose category's parent has a
            // parent with CategoryId equal to aCategoryId, newest CreateTime first.
            var aResult =
                (from theProduct in m_CosmeticDC.ProductInfos join theCategory in m_CosmeticDC.Categories on theProduct.ProductCategoryId equals theCategory.CategoryId
                 where theCategory.SupCategory.SupCategoryId == aCategoryId orderby theProduct.CreateTime descending select theProduct).ToList();
            return aResult;
        }
        public List<Product> GetProductByFirstCategory(Guid aCategoryId)
        {
            // Unlike the method above, this compares the parent category's own CategoryId, so it
            // matches products whose category sits directly under aCategoryId.
            var aResult =
                (from theProduct in m_CosmeticDC.Products
                 join theCategory in m_CosmeticDC.Categories on theProduct.ProductCategoryId equals theCategory.CategoryId
                 where theCategory.SupCategory.CategoryId == aCategoryId
                 orderby theProduct.CreateTime descending
                 select theProduct).ToList();
            return aResult;
        }
        #region 产品搜索
        /// <summary>
        /// 搜索产品
        /// </summary>
        /// <param name="brand">品牌</param>
        /// <param name="price">价格区间</param>
        /// <param name="type">类型</param>
        /// <param name="style">功能</param>
        /// <param name="order">排序方式</param>
        public DataSet SearchProductInfo(string brand, string price, string type, string style, string order)
        {
            // An empty brand, price, type or order gives null instead of a DataSet, so callers
            // must check for null; "-1" is the value that turns a filter off.
            if (brand == "" || price == "" || type == "" || order == "")
                return null;
            // The connection is opened here, outside the try, so a failure to open is thrown
            // before the finally block exists to close it.
            string strConnection = System.Configuration.ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection aConection = new SqlConnection(strConnection);
            aConection.Open();
            try
            {


                // The always-true "1=1" lets every optional filter below be appended the same way,
                // starting with " and ".
                string sql = "select * from ProductInfo where 1=1 ";
                // Brand, type and style go into the SQL as named placeholders, and their values
                // are bound to the command further down.
                if(brand!="-1")
                    sql+=" and 品牌 like @brand ";
                if (price != "-1")
                {
                    // Band "9" is open-ended from 400, and band "1" starts at 1 rather than 0.
                    if (price == "9")
                    {
                        sql = sql + " and 标准价格>= 400 ";
                    }
                    else if (price == "1")
                    {
                        sql = sql + " and 标准价格>=1 and 标准价格< 50 ";
                    }
                    else
                    {
                        // Every other band is 50 wide: "3" gives 100 to under 150, "8" gives 350 to
                        // under 400, so a price with cents such as 149.5 falls in a band too.
                        // A non-numeric value makes Int32.Parse throw before any query runs.
                        int val = Int32.Parse(price);
                        sql = sql + " and 标准价格 >= " + ((val - 1) * 50).ToString() + "and 标准价格 < " + (val * 50).ToString();
                    }
                }
                if (type != "-1")
                    sql = sql + " and 类型 like @type";
                if (style != "-1")
                    sql = sql + " and 功能 like @style";
                if (order != "")
                {
                    // "PA" and "PD" sort by 网络零售价 ascending or descending, "CA" and "CD" by
                    // PublishDate. Any other non-empty code, for example "XX", falls through to
                    // Views descending.
                    if (order == "PA")
                        sql = sql + " order by 网络零售价 asc";
                    else
                        if (order == "PD")
                            sql = sql + " order by 网络零售价 desc";
                        else
                            if (order == "CA")
                                sql = sql + " order by PublishDate asc";
                            else
                                if (order == "CD")
                                    sql = sql + " order by PublishDate desc";
                                else
                                    sql = sql + " order by Views desc";

                }
                SqlCommand cmd = new SqlCommand(sql, aConection);
                // Each parameter is added under the same "-1" test that added its placeholder, so
                // every placeholder in the SQL has a value. The surrounding % signs make LIKE
                // match the text anywhere in the column, so brand "ab" matches "xaby".
                if (brand != "-1")
                    cmd.Parameters.AddWithValue("@brand", "%" + brand + "%");
                if (type != "-1")
                    cmd.Parameters.AddWithValue("@type", "%" + type + "%");
                if (style != "-1")
                    cmd.Parameters.AddWithValue("@style", "%" + style + "%");
                DataSet ds = new DataSet();
                SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
                // Fill opens no new connection here because aConection is already open, and the
                // rows arrive as one table in ds.
                dataAdapter.Fill(ds);

                return ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The connection is closed both after a successful return and after the exception
                // is rethrown.
                aConection.Close();
            }
        }
        /// <summary>
        /// 搜索产品
        /// </summary>
        /// <param name="aName">搜索关键词</param>
        public List<Product> SearchProductByName(string aName)
        {
            // Splitting on single spaces means "rose cream" becomes two terms, and each term
            // narrows the result further.
            string[] aNames = aName.Split(new char[] { ' ' });
            IQueryable<Product> aResult = m_CosmeticDC.Products;
            foreach(string aItem in aNames)
            {
                // Each pass wraps the previous query in another filter, so a product must contain
                // every term in its Name. Two spaces in a row produce an empty term, and an empty
                // term matches every name.
                aResult = SearchProductByName(aResult, aItem);
            }
            return aResult.ToList();

        }
        /// <summary>
        /// 搜索产品
        /// </summary>
        /// <param name="aName">搜索关键词</param>
        /// <param name="aProductInfos">所有的产品信息</param>
        public IQueryable<Product> SearchProductByName(IQueryable<Product> aProductInfos, string aName)
        {
            // The query is only composed here; nothing runs until the caller enumerates it.
            var matchingProducts = from theProductInfo in aProductInfos
                               where theProductInfo.Name.Contains(aName)
                               select theProductInfo;
            return matchingProducts;
        }
        /// <summary>
        /// 搜索产品信息
        /// </summary>
        /// <param name="aName">关键字</param>
        public List<ProductInfo> SearchProductInfoByName(string aName)
        {
            
            // Works like SearchProductByName, but applies the ProductInfo overload, which also
            // requires procontents to equal "1".
            string[] aNames = aName.Split(new char[] { ' ' });
            IQueryable<ProductInfo> aResult = m_CosmeticDC.ProductInfos;
            foreach (string aItem in aNames)
            {
                aResult = SearchProductInfoByName(aResult, aItem);
            }
            return aResult.ToList();

        }
        public IEnumerable GetHotKeyWord(int count)
        {
            // Orders by ViewTimes from highest to lowest. Take(4) then limits the result to at
            // most four entries, whatever value count has.
            var aResult = m_CosmeticDC.HotKeyWord.OrderByDescending(theHotkey => theHotkey.ViewTimes);

            return aResult.Take(4);
        }
        /// <summary>
        /// 统计关键字词搜索次数
        /// </summary>
        public void IncreaseKeyWord(string content)
        {
            // Matching is by exact equality on HotKeyWord1, so "Cream" and "cream" are counted as
            // different keywords unless the database collation treats them as equal.
            var storedKeywords = from theHotkey in m_CosmeticDC.HotKeyWord where theHotkey.HotKeyWord1 == content select theHotkey;

            // A keyword seen for the first time is inserted with ViewTimes 1; later searches add
            // one each time, so a third search of the same word leaves 3.
            if (storedKeywords.Count() == 0)
            {
                HotKeyWord aHotKeyWord = new HotKeyWord();
                aHotKeyWord.HotKeyWord1 = content;
                aHotKeyWord.CreateTime = DateTime.Now;
                aHotKeyWord.ViewTimes = 1;
                aHotKeyWord.addressline = "http://www.shop.example/";
                m_CosmeticDC.HotKeyWord.InsertOnSubmit(aHotKeyWord);
            }
            else
            {
                // Single throws if more than one stored row has the same keyword text.
                HotKeyWord aHotKeyWord = storedKeywords.Single();
                aHotKeyWord.ViewTimes = aHotKeyWord.ViewTimes + 1;
            }
            // A single SubmitChanges saves either the new row or the incremented count.
            m_CosmeticDC.SubmitChanges();
        }
        /// <summary>
        /// 搜索产品信息
        /// </summary>
        /// <param name="aName">搜索关键词</param>
        /// <param name="aProductInfos">所有的产品信息</param>
        public IQueryable<ProductInfo> SearchProductInfoByName(IQueryable<ProductInfo> aProductInfos, string aName)
        {
            // Both conditions have to hold: the name contains the term, and procontents equals
            // "1".
            var matchingProductInfos = from theProductInfo in aProductInfos
                               where theProductInfo.Name.Contains(aName) && theProductInfo.procontents == "1"
                               select theProductInfo;
            return matchingProductInfos;
        }

        #endregion
        /// <summary>
        /// 根据产品获取成功物肤质
        /// </summary>
        /// <param name="aProduct"></param>
        public List<ProductFit> GetProductSkinFitByProduct(Product aProduct)
        {
            // The fit rows are narrowed to categories directly under the top category that
            // m_CategoryManager returns for UserSkin.
            var theSkinTopCategory = m_CategoryManager.GetTopCategryByName(CategoryManager.ETopCategory.UserSkin);
            var aResult = from theProductFit in m_CosmeticDC.ProductFits
                          where theProductFit.ProductId == aProduct.ProductId && theProductFit.FitCategory.SupCategoryId == theSkinTopCategory.CategoryId
                          select theProductFit;
            return aResult.ToList();
        }
        public List<ProductFit> GetProductHairFitByProduct(Product aProduct)
        {
            // Same as the skin lookup, but it uses the top category returned for UserHair.
            var theHairTopCategory = m_CategoryManager.GetTopCategryByName(CategoryManager.ETopCategory.UserHair);
            var aResult = from theProductFit in m_CosmeticDC.ProductFits
                          where theProductFit.ProductId == aProduct.ProductId && theProductFit.FitCategory.SupCategoryId == theHairTopCategory.CategoryId
                          select theProductFit;
            return aResult.ToList();
        }
        /// <summary>
        /// 获取产品推荐信息
        /// </summary>
        /// <param name="ht"></param>
        public IList GetProducts(Hashtable ht)
        {
            // Only the hashtable keys are used; each key's ToString must be a GUID string, or the
            // Guid constructor throws a FormatException.
            Guid[] productIds=new Guid[ht.Count];
            int i=0;
            foreach (DictionaryEntry entry in ht)
            {
                productIds[i] = new Guid(entry.Key.ToString());
                i = i + 1;
            }
            // Contains on the id array filters by membership in the id list, and ids with no row
            // are left out. Each row is an anonymous object with the retail price already turned
            // into a string.
            var rows = from theProduct in m_CosmeticDC.ProductInfos where productIds.Contains(theProduct.ProductId) select new { theProduct.ProductId, ProductName = theProduct.Name, ProductUnitPrice = theProduct.网络零售价.ToString(), theProduct.PictureUrl, ProductWeight = theProduct.weight };
            return rows.ToList();
        }
        public IList GetProducts_Cos(Hashtable ht)
        {
            Guid[] productIds = new Guid[ht.Count];
            int i = 0;
            foreach (DictionaryEntry entry in ht)
            {
                productIds[i] = new Guid(entry.Key.ToString());
                i = i + 1;
            }
            // Reads from Products instead of ProductInfos, and uses eprice as the unit price,
            // Price as the market price and coefficient as the rate, each as a string.
            var rows = from theProduct in m_CosmeticDC.Products where productIds.Contains(theProduct.ProductId) select new { theProduct.ProductId, ProductName = theProduct.Name, ProductUnitPrice = theProduct.eprice.ToString(), ProductMarketPrice = theProduct.Price.ToString(), ProductRate = theProduct.coefficient.ToString(), theProduct.PictureUrl, ProductWeight = theProduct.weight };
            return rows.ToList();
        }
    }
}
