/*
 * Queries the cosmetic product catalogue through the shared data context m_CosmeticDC. It returns
 * product lists filtered by category, series or name, plus the shop's themed lists: new arrivals,
 * same-series items, sizes, recommended, focus and monthly best sellers. Most methods build a LINQ
 * query, sort it and turn it into a list with ToList. The Category overloads pass on the category
 * id, and the name overloads feed a series or category lookup into a name filter. The monthly and
 * weekly sale images are each read from, and updated in, the first row of their table, and the
 * updaters save through SubmitChanges.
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
        /// Loads every product in the series first, then hands that list to the overload that
        /// filters by name.
        /// </summary>
        public List<Product> GetProductByName(string aProductName, ProductSeries aSeries)
        { 
            return this.GetProductByName(aProductName, this.GetProductBySeries(aSeries));
        }

        public List<Product> GetProductByName(string aProductName, Category aCategory)
        { 
            return this.GetProductByName(aProductName, this.GetProductByCategory(aCategory));
        }
        public List<Product> GetAll() 
        {
            return m_CosmeticDC.Products.ToList();
        }
        public List<ProductInfo> GetAllProductInfo()
        {
            // Distinct drops rows that are equal in every column, so identical ProductInfo rows
            // come back only once.
            return m_CosmeticDC.ProductInfos.Distinct().ToList();
        }

        public List<Product> GetProductByCategory(Guid aCategoryId) 
        {
          
            // The results are sorted by Name, so callers get a list in alphabetical order.
            List<Product> DataInfo = (from theProduct in m_CosmeticDC.Products
                                      where theProduct.ProductCategoryId == aCategoryId
                                      orderby theProduct.Name
                                      select theProduct).ToList<Product>();
            return DataInfo;
        }

        public List<Product> GetProductByCategory(Category aCategory) 
        {
           return this.GetProductByCategory(aCategory.CategoryId);
        }

        public List<Product> GetProductByCategory(Guid aCategoryId,string aName)
        {

            // Name.Contains matches the text anywhere in the name, so "cream" finds both "Night
            // cream" and "Cream base", within the given category only.
            List<Product> DataInfo = (from theProduct in m_CosmeticDC.Products
                                      where theProduct.ProductCategoryId == aCategoryId && theProduct.Name.Contains(aName)
                                      orderby theProduct.Name
                                      select theProduct).ToList<Product>();
            return DataInfo; 
        }

        public List<Product> GetProductByCategory(Category aCategory, string aName)
        {
            return this.GetProductByCategory(aCategory.CategoryId,aName);
        }

        public ProductInfo GetProductInfoById(Guid aProductId)
        {
            // Single throws if no row, or more than one row, has this ProductId, so the id must
            // exist exactly once.
            return m_CosmeticDC.ProductInfos.Single(theProectInfo => theProectInfo.ProductId == aProductId);
        }

        public Product GetProductInfoById_Con(Guid aProductId)
        {
            return m_CosmeticDC.Products.Single(theProectInfo => theProectInfo.ProductId == aProductId);
        }

        public List<ProductInfo> GetAll_L()
        {
            return m_CosmeticDC.ProductInfos.ToList();
        }
        /// <summary>
        /// 新产品
        /// </summary>
        public List<ProductInfo> GetNewArrivalProduct()
        {
            // The inner join keeps only products that appear in NewArrivalProducts, and the list
            // is ordered by that table's Sequence rather than by product fields.
            var allProductInfos = from theProductInfo in m_CosmeticDC.ProductInfos
                                  join theNewProduct in m_CosmeticDC.NewArrivalProducts
                               on theProductInfo.ProductId equals theNewProduct.ProductId

                                  orderby theNewProduct.Sequence
                                  select theProductInfo;
            return allProductInfos.ToList<ProductInfo>();
        }


        /// <summary>
        /// 同系列商品
        /// </summary>
        public List<ProductInfo> GetSimilarProductInfo(Product aProduct)
        {
            // The check looks for the full-width bracket. For "Rose Cream（50ml）" the prefix is
            // "Rose Cream", and every other ProductInfo whose name starts with it is returned,
            // sorted by ProductCode.
            if (aProduct.Name.Contains("（"))
            {
                var allProductInfos = from theProductInfo in m_CosmeticDC.ProductInfos
                                      where theProductInfo.Name.StartsWith(aProduct.Name.Substring(0, aProduct.Name.IndexOf('（')))
                                      && theProductInfo.ProductId != aProduct.ProductId
                                      orderby theProductInfo.ProductCode
                                      select theProductInfo;

                return allProductInfos.ToList<ProductInfo>();  
            }
            else
            { 
                // Names without the full-width bracket give null, not an empty list, so callers
                // must check for null.
                return null; 
            }
        }

        public List<ProductSize> GetProductSize(Product aProduct)
        {
            // Sizes are linked by the product's code in GoodsCode, not by ProductId.
            var productSizes = from theProductSize in m_CosmeticDC.ProductSizes
                               where theProductSize.GoodsCode == aProduct.ProductCode
                               orderby theProductSize.Size
                               select theProductSize;

            return productSizes.ToList();
        }

         public List<ProductSize> GetProductSize(Guid ProductId)
        {
            // Single throws if the id matches no product, so this overload fails before the sizes
            // are queried.
            var ProductCode = (from theProduct in m_CosmeticDC.Products
                               where theProduct.ProductId == ProductId
                               select theProduct.ProductCode).Single();
            var productSizes = from theProductSize in m_CosmeticDC.ProductSizes
                               where theProductSize.GoodsCode == ProductCode
                               orderby theProductSize.Size
                               select theProductSize;

            return productSizes.ToList();
        }


        /// <summary>
        /// 推荐
        /// </summary>
        public List<ProductInfo> GetRecommandProductInfo()
        {


            var recommendedProducts = from theProductInfo in m_CosmeticDC.ProductInfos
                                  where theProductInfo.Recommend.GetValueOrDefault() == true
                                  orderby theProductInfo.RecommendTime descending
                                  select theProductInfo;

            return recommendedProducts.ToList<ProductInfo>();
        }
        /// <summary>
        /// 焦点
        /// </summary>
        public List<ProductInfo> GetFocusProductInfo(int count)
        {

            // Focus items are also ranked by RecommendTime. Take(count) is part of the query, so
            // at most count rows are fetched.
            var focusProducts = (from theProductInfo in m_CosmeticDC.ProductInfos
                                   where theProductInfo.Focus.GetValueOrDefault() == true
                                   orderby theProductInfo.RecommendTime descending
                                   select theProductInfo).Take(count);

            return focusProducts.ToList<ProductInfo>();
        }

        /// <summary>
        /// 当月畅销
        /// </summary>
        public System.Collections.IEnumerable GetCurrentMonthSalesProductInfo(int count)
        {
            // The join keeps only products that have a MonthlySales row, ordered by that row's
            // Sequence. Each result is projected to an anonymous object with id, name, picture and
            // online retail price.
            var CurrentMonthSales = from theMonthSale in m_CosmeticDC.MonthlySales
                                    join theproduct in m_CosmeticDC.ProductInfos
                                    on theMonthSale.ProductId equals theproduct.ProductId
                                    orderby theMonthSale.Sequence
                                    select new
                                    {
                                        ProductId = theproduct.ProductId,
                                        ProductName = theproduct.Name,
                                        PictureUrl = theproduct.PictureUrl,
                                        ProductPrice = theproduct.网络零售价
                                    };

            // No ToList is called, so the query runs only when the caller enumerates the result,
            // and the data context must still be usable then.
            return CurrentMonthSales.Take(count);
        }

        /// <summary>
        /// 当月图
        /// </summary>
        public MonthlySaleImage GetMonthlySaleImage()
        {
            // First throws if the table is empty; only the first row is ever used as the monthly
            // image.
            return this.m_CosmeticDC.MonthlySaleImages.First();
        }

        public void UpdateMonthlySaleImage(string PicUrl, string ProductId)
        { 
             var monthlySaleImage= this.m_CosmeticDC.MonthlySaleImages.First();
             monthlySaleImage.PicUrl = PicUrl;
             // new Guid throws on a malformed id. PicUrl has then already been changed on the
             // tracked row, but SubmitChanges is not reached.
             monthlySaleImage.ProductId = new Guid(ProductId);
             this.m_CosmeticDC.SubmitChanges();
        }


        /// <summary>
        /// 当周图
        /// </summary>
        public WeeklySaleImage GetWeeklySaleImage()
        {
            return this.m_CosmeticDC.WeeklySaleImages.First();
        }

        public void UpdateWeeklySaleImage(string PicUrl, string ProductId)
        {
            // This works like the monthly update: the first row is overwritten, and an empty table
            // makes First throw.
            var weeklySaleImage = this.m_CosmeticDC.WeeklySaleImages.First();
            weeklySaleImage.PicUrl = PicUrl;
            weeklySaleImage.ProductId = new Guid(ProductId);
            this.m_CosmeticDC.SubmitChanges();
        }



    }
}
