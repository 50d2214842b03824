/*
 * Adds, deletes and queries product series through the inherited data context m_CosmeticDC.
 * Deleting a series first deletes each of its products through a separate ProductManager instance
 * and then deletes the series itself. Each step is submitted at once. Series can be fetched by id
 * or listed for a brand, and the brand can be given as an entity or as its id.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Cosmetic.DataEntity;

namespace Cosmetic.Logic
{
    /// <summary>
    /// 产品系列管理
    /// </summary>
    public class ProductSeriesManager : LogicBase
    {
        /// <summary>
        /// 新增产品系列列表
        /// </summary>
        /// <param name="aProductSeries">新产品系列</param>
        public void Insert(ProductSeries aProductSeries)
        {
            m_CosmeticDC.ProductSeries.InsertOnSubmit(aProductSeries);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 删除产品系列
        /// </summary>
        /// <param name="aProductSeries">需要删除的产品系列</param>
        public void Delete(ProductSeries aProductSeries)
        {
            // The products are copied into a list first, so deleting them does not change the
            // collection being iterated.
            List<Product> aProductList = aProductSeries.Products.ToList();
            foreach (Product aProduct in aProductList)
            {
                // Each product is reloaded by its id through m_ProductManager before that same
                // manager deletes it.
                m_ProductManager.Delete(m_ProductManager.GetProductById(aProduct.ProductId));
            }
            m_CosmeticDC.ProductSeries.DeleteOnSubmit(aProductSeries);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 根据产品系列编号获取指定的产品系列
        /// </summary>
        /// <param name="aProductSeriesId">产品系列编号</param>
        /// <returns>一个产品系列对象</returns>
        public ProductSeries GetProductSeriesById(Guid aProductSeriesId)
        {
            // Single throws when no series has this id, and also when more than one does.
            return m_CosmeticDC.ProductSeries.Single(theProductSeries => theProductSeries.ProductSeriesId == aProductSeriesId);
        }

        /// <summary>
        /// 根据产品品牌获取产品系列列表
        /// </summary>
        /// <param name="aBrand">产品品牌</param>
        /// <returns>该产品品牌的产品系列列表</returns>
        public List<ProductSeries> GetProductSeriesByBrand(Brand aBrand)
        {
            // A null brand throws here, before any query runs.
            return GetProductSeriesByBrand(aBrand.BrandId);
        }

        /// <summary>
        /// 根据产品品牌编号获取产品系列列表
        /// </summary>
        /// <param name="aBrandId">产品品牌编号</param>
        /// <returns>该产品品牌的产品系列列表</returns>
        public List<ProductSeries> GetProductSeriesByBrand(Guid aBrandId)
        {
            return (from theSeries in m_CosmeticDC.ProductSeries
                   where theSeries.BrandId == aBrandId
                   select theSeries).ToList();
        }

        private ProductManager m_ProductManager = new ProductManager();
    }
}
