/*
 * Read-only product queries over the shared m_CosmeticDC context. Each method filters ProductInfos
 * or Products, sometimes through an inner join with Favorites or Categories. It then orders the
 * rows newest-first by CreateTime or most-viewed-first by Views, and calls ToList so the query
 * runs once, inside the method. No method keeps state, and the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;

namespace Cosmetic.Logic
{
    public partial class ProductManager : LogicBase
    {
        /// <summary>
        /// Pairs each product with every favorite row for it, then keeps the rows for aUserId. The
        /// order follows the favorite's CreateTime, so the most recently favorited product comes
        /// first. Because the join is an inner join, a product the user favorited twice is returned
        /// twice. A user with no favorites gets an empty list.
        /// </summary>
        public List<Product> GetFavoriteProductInfo(Guid aUserId)
        {
            var productFavorites = from theProduct in m_CosmeticDC.Products
                         join theFavorite in m_CosmeticDC.Favorites
                         on theProduct.ProductId equals theFavorite.ProductId
                         select new
                         {
                             theProduct,
                             theFavorite
                         };
            var favoriteProducts = from pair in productFavorites
                     where pair.theFavorite.UserId == aUserId
                     orderby pair.theFavorite.CreateTime descending
                     select pair.theProduct;
            return favoriteProducts.ToList<Product>();
        }

        public List<ProductInfo> GetProductInfoByBrand(Product aProduct)
        {
            // Excludes aProduct itself, so only other products of the same brand are returned,
            // newest first.
            var products = m_CosmeticDC.ProductInfos.Where(theProductInfo => theProductInfo.BrandId == aProduct.BrandId && theProductInfo.ProductId != aProduct.ProductId).OrderByDescending(theProductInfo => theProductInfo.CreateTime).ToList<ProductInfo>();
            return products;
        }

        public List<ProductInfo> GetProductInfoByCategoryId(Guid aCategoryId,int count)
        {
            // Most-viewed first, cut to count rows. With count 0 the list is empty.
            var products = m_CosmeticDC.ProductInfos.Where(theProduct => theProduct.ProductCategoryId == aCategoryId).OrderByDescending(theProduct => theProduct.Views).Take(count);
      
            return products.ToList<ProductInfo>();
        }

        public List<ProductInfo> GetProductInfoBySupCategoryId(Guid aCategoryId, int count)
        {
            // The join attaches each product's own category so the filter below can read that
            // category's parent.
            var productCategories = from theProduct in m_CosmeticDC.ProductInfos
                         join theCategory in m_CosmeticDC.Categories
                        on theProduct.ProductCategoryId equals theCategory.CategoryId
                        select new
                        {
                            theProduct,
                            theCategory
                        };
            // This matches on the parent id, so only products in child categories of aCategoryId
            // are included. If A is the parent of B, products in B are returned, but products
            // placed directly in A are not.
            var products = (from h in productCategories
                      where h.theCategory.SupCategoryId == aCategoryId
                      orderby h.theProduct.Views descending
                      select h.theProduct).Take(count);

            return products.ToList<ProductInfo>();
        }
        public List<ProductInfo> GetProductInfoByBrand(Brand aBrand)
        {
            // Unlike the Product overload, this keeps every product of the brand.
            var products = m_CosmeticDC.ProductInfos.Where(theProductInfo => theProductInfo.BrandId == aBrand.BrandId).OrderByDescending(theProductInfo => theProductInfo.CreateTime).ToList<ProductInfo>();
            return products;
        }


        public List<ProductInfo> GetProductByCategory_L(Guid aCategoryId)
        { 
           // Same filter as GetProductInfoByCategoryId, but returns every row, ordered by
           // CreateTime instead of Views.
           var products = m_CosmeticDC.ProductInfos.Where(theProduct => theProduct.ProductCategoryId == aCategoryId).OrderByDescending(theProduct => theProduct.CreateTime).ToList();
                return products;
        }

        public List<ProductInfo> GetProductInfoByFirstCategory(Category aCategory)
        {

            var productCategories = from theProduct in m_CosmeticDC.ProductInfos
                         join theCategory in m_CosmeticDC.Categories
                        on theProduct.ProductCategoryId equals theCategory.CategoryId
                        select new
                        {
                            theProduct,
                            theCategory
                        };
            // Filters on the parent category reference itself, while the Guid overload compares
            // SupCategoryId.
            var products = (from h in productCategories
                     where h.theCategory.SupCategory == aCategory
                     orderby h.theProduct.CreateTime descending
                     select h.theProduct);
            return products.ToList();
        }

        public List<ProductInfo> GetProductInfoByFirstCategory(Guid aCategoryId)
        {

            var productCategories = from theProduct in m_CosmeticDC.ProductInfos
                         join theCategory in m_CosmeticDC.Categories
                        on theProduct.ProductCategoryId equals theCategory.CategoryId
                        select new
                        {
                            theProduct,
                            theCategory
                        };
            var products = (from h in productCategories
                      where h.theCategory.SupCategoryId == aCategoryId
                      orderby h.theProduct.CreateTime descending
                      select h.theProduct);
            return products.ToList();
        }

        public List<ProductInfo> GetProductInfoByFirstCategorys(int count)
        {
            // Joins a product's counts to a category's Index rather than to a category id. A
            // product is repeated once for each category whose Index matches.
            var productCategories = from theProduct in m_CosmeticDC.ProductInfos
                         join theCategory in m_CosmeticDC.Categories
                        on theProduct.counts equals theCategory.Index
                        select new
                        {
                            theProduct,
                            theCategory
                        };
            // Only products whose counts equals count are kept. Each one survives only if some
            // category has Index equal to count.
            var products = (from h in productCategories
                      where h.theProduct.counts == count
                      orderby h.theProduct.CreateTime descending
                      select h.theProduct);

            return products.ToList();
        }
    }
}
