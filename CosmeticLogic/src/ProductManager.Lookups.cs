/*
 * Read-only lookups that fetch products, product info rows, category pairs and an average comment
 * score, mostly by querying the data context m_CosmeticDC directly. Many lookups filter on one key
 * (code, brand, series or name), sort by name and turn the result into a list. The Brand and
 * ProductSeries overloads read the key from the object passed in. Name searches go through a
 * private overload that filters a list already in memory. Two ranking methods keep products with
 * comments in a date range and order them by comment count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;

namespace Cosmetic.Logic
{
    public partial class ProductManager : LogicBase
    {
        public ProductInfo GetProductByids(Guid? aProductId)
        {
            // Single throws when no row or more than one row matches, so the caller gets exactly
            // one ProductInfo or an exception.
            return m_CosmeticDC.ProductInfos.Single(theProect => theProect.ProductId == aProductId);
        }

        //根据productId获取平均命中度
        public double GetAverageScoreByProduct(Guid aProductId)
        {
            List<Comment> comments = m_CommentManager.GetCommentByProduct(aProductId);
            // Enumerable.Average throws on an empty sequence, so a product without comments
            // returns 0 instead. With scores 4, 5 and 3 the result is 4.0.
            if (comments.Count == 0)
            {
                return 0;
            }
            double aAverageScore = comments.Average(theComment => theComment.Score);
            return aAverageScore;
        }
        
        /// <summary>
        /// get product by productCode
        /// </summary>
        /// <param name="aProductCode"></param>
        /// <returns></returns>
        public List<Product> GetProductByProductCode(string aProductCode)
        {
            // Several products may share a code, hence a list sorted by Name descending, so "B"
            // comes before "A".
            var productDetail = from theProduct in m_CosmeticDC.Products
                                where theProduct.ProductCode ==aProductCode
                                orderby theProduct.Name descending
                                select theProduct;

            return productDetail.ToList();
        }

        /// <summary>
        /// get produnctinfo by ProductCode
        /// </summary>
        /// <param name="aProductCode"></param>
        /// <returns></returns>
        public List<ProductInfo> GetProductInfoByProductCode(string aProductCode)
        {
            // Same lookup as GetProductByProductCode, but over ProductInfos.
            var products = from theProduct in m_CosmeticDC.ProductInfos
                                 where theProduct.ProductCode == aProductCode
                                 orderby theProduct.Name descending
                                 select theProduct;

            List<ProductInfo> theProductResult = products.ToList<ProductInfo>();
            return theProductResult;
        }

        /// <summary>
        /// get all category
        /// </summary>
        /// <returns></returns>
        public IEnumerable GetAllClass(string Name)
        {
            // Typed as IQueryable<object> so the anonymous-type query can be assigned. It is
            // returned without being run, so it executes only when the caller enumerates it, and
            // m_CosmeticDC must still be usable then.
            IQueryable<object> theRet;

            // The inner join drops any product whose ProductCategoryId has no matching category.
            // The name must match exactly.
            var productCategories = from theProduct in m_CosmeticDC.Products
                              join theCategory in m_CosmeticDC.Categories on theProduct.ProductCategoryId equals theCategory.CategoryId
                              where theProduct.Name == Name
                              select new { theProduct, theCategory };

            theRet = from pair in productCategories
                     select new
                     {
                         // The ids come from the joined category. Name is the parent category's
                         // name, reached through ProductCategory.SupCategory, and Names is the
                         // product's own category name.
                         SupCategoryId = pair.theCategory.SupCategoryId,
                         CategoryId = pair.theCategory.CategoryId,
                         Name = pair.theProduct.ProductCategory.SupCategory.Name,
                         Names = pair.theProduct.ProductCategory.Name
                     };
            return theRet;
        }

        /// <summary>
        /// get product by brand
        /// </summary>
        /// <param name="aBrandId"></param>
        /// <returns></returns>
        public List<Product> GetProductByBrand(Guid aBrandId)
        {
            List<Product> productList =
                (from theProduct in m_CosmeticDC.Products
                 where theProduct.BrandId == aBrandId
                 orderby theProduct.Name descending
                 select theProduct).ToList();
            return productList;
        }

        public List<Product> GetProductByBrand(Brand aBrand)
        {
            // Reads BrandId from the object, so a null aBrand throws a NullReferenceException.
            return GetProductByBrand(aBrand.BrandId);
        }

        public List<Product> GetProductBySeries(ProductSeries aSeries)
        {
            return
                (from theProduct in m_CosmeticDC.Products
                 where theProduct.ProductSeriesId == aSeries.ProductSeriesId
                 orderby theProduct.Name descending
                 select theProduct).ToList();
        }

        /// <summary>
        /// The date range only chooses which products qualify. The ranking counts all of a
        /// product's comments through the Comments navigation, including those outside the range.
        /// Products with equal counts come back in no set order, and Take(aCount) caps the list.
        /// </summary>
        public List<Product> GetProductByBrandOrderComments(Guid aBrandId, DateTime aStartDate, DateTime anEndDate,
                                                            int aCount)
        {
            // Joins each product to its comments so the date range filters by comment creation
            // date, compared by calendar day, so both end dates are inclusive whatever their time
            // of day. The ranking follows Distinct, which would drop an order given before it.
            var query = (from theProduct in m_CosmeticDC.Products
                         join theComment in m_CosmeticDC.Comments on theProduct.ProductId equals theComment.ProductId
                         where
                             theProduct.BrandId == aBrandId && aStartDate.Date <= theComment.CreateTime.Date &&
                             theComment.CreateTime.Date <= anEndDate.Date
                         select theProduct).Distinct().OrderByDescending(theProduct => theProduct.Comments.Count).Take(aCount);
            return query.ToList();
        }

        /// <summary>
        /// 获取命中度最高的Product
        /// </summary>
        /// <param name="aCategoryId"></param>
        /// <param name="aStartDate"></param>
        /// <param name="anEndDate"></param>
        /// <param name="aCount"></param>
        /// <returns></returns>
        public List<Product> GetProductByCategoryOrderComments(Guid aCategoryId, DateTime aStartDate, DateTime anEndDate,
                                                               int aCount)
        {
            // Like the brand ranking but filtered by ProductCategoryId. With aCount 3 and five
            // qualifying products, the three with the most comments overall are returned.
            var query = (from theProduct in m_CosmeticDC.Products
                         join theComment in m_CosmeticDC.Comments on theProduct.ProductId equals theComment.ProductId
                         where
                             theProduct.ProductCategoryId == aCategoryId && aStartDate.Date <= theComment.CreateTime.Date &&
                             theComment.CreateTime.Date <= anEndDate.Date
                         select theProduct).Distinct().OrderByDescending(theProduct => theProduct.Comments.Count).Take(aCount);
            return query.ToList();
        }

        public List<Product> GetProductByName(string aProductName)
        {
            // ToList loads every product into memory first, so the filtering in the private
            // overload runs as LINQ to Objects.
            return GetProductByName(aProductName, m_CosmeticDC.Products.ToList());
        }

        public Product GetProductByNames(string aProductName)
        {
            // This is a case-insensitive exact match, not a substring match.
            List<Product> matches = (from theProduct in m_CosmeticDC.Products
                                        where theProduct.Name.ToLower() == aProductName.ToLower()
                                        select theProduct).ToList();
            // A product is returned only when exactly one name matches. With both "Rose Cream" and
            // "rose cream" present, the result is null.
            if (matches.Count == 1)
            {
                return matches[0];
            }
            else
                return null;
        }

        private List<Product> GetProductByName(string aProductName, List<Product> aProductList)
        {
            // Lowering both sides gives a case-insensitive substring match. An empty aProductName
            // matches every product, because Contains("") is true. The results are sorted
            // ascending, unlike the code and brand lookups.
            return (from theProduct in aProductList
                    where theProduct.Name.ToLower().Contains(aProductName.ToLower())
                    orderby theProduct.Name
                    select theProduct).ToList();
        }

        public List<ProductInfo> GetProductInfoByName(string aProductName)
        {
            // Same substring rule as the private overload, but run as a query on ProductInfos
            // rather than on a list in memory.
            List<ProductInfo> productList =
                (from theProductInfo in m_CosmeticDC.ProductInfos
                 where theProductInfo.Name.ToLower().Contains(aProductName.ToLower())
                 orderby theProductInfo.Name
                 select theProductInfo).ToList();
            return productList;
        }

        public List<Product> GetProductByName(string aProductName, Brand aBrand)
        {
            // Limits the search to the brand's products. They arrive sorted by name descending and
            // are sorted ascending again here.
            return GetProductByName(aProductName, GetProductByBrand(aBrand));
        }
    }
}
