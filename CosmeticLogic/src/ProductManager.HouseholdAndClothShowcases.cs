/*
 * Builds the two storefront showcase lists, household goods and cloth. Each joins its showcase
 * table to ProductInfos on ProductId and adds that product's comment count. Both methods return a
 * deferred LINQ to SQL query over the shared m_CosmeticDC context. The query only runs when the
 * caller enumerates it, so the context must still be open at that point.
 */
using System;
using System.Data.Linq;
using System.Linq;
using Cosmetic.DataEntity;

namespace Cosmetic.Logic
{
    /// <summary>
    /// 产品管理
    /// </summary>
    public partial class ProductManager : LogicBase
    {
        /// <summary>
        /// This is an inner join, so a showcase row whose ProductId has no ProductInfos row is left
        /// out. Distinct compares every projected field, so only fully identical rows collapse; two
        /// showcase entries for one product differ by Id and both stay.
        /// </summary>
        public System.Collections.IEnumerable GetPlateHouseHold()
        {
            var all = (from theHouseHold in m_CosmeticDC.PlateHouseHolds
                       join theProductInfo in m_CosmeticDC.ProductInfos on theHouseHold.ProductId equals theProductInfo.ProductId
                       select new
                       {
                           Id = theHouseHold.Id,
                           Sequence = theHouseHold.Sequence,
                           ProductId = theProductInfo.ProductId,
                           ProductName = theProductInfo.Name,
                           PictureUrl = theProductInfo.PictureUrl,
                           ProductView = theProductInfo.Views,
                           ProductComment = (from theProduct in m_CosmeticDC.Products.Where(theProduct => theProduct.ProductId == theProductInfo.ProductId) select theProduct.Comments.Count).Single()
                       }).Distinct().OrderBy(theJC => theJC.Sequence);
            return all;
        }

        /// <summary>
        /// Mirrors the household list for the PlateExcellentCloths table, so a change to one
        /// projection usually belongs in both.
        /// </summary>
        public System.Collections.IEnumerable GetPlateExcellentCloth()
        {
            // Same joins, ordering and one-Products-row rule as the household section. The
            // Sequence order follows Distinct, which would drop an order given before it.
            var all = (from theCloth in m_CosmeticDC.PlateExcellentCloths
                       join theProductInfo in m_CosmeticDC.ProductInfos on theCloth.ProductId equals theProductInfo.ProductId
                       select new
                       {
                           Id = theCloth.Id,
                           Sequence = theCloth.Sequence,
                           ProductId = theProductInfo.ProductId,
                           ProductName = theProductInfo.Name,
                           PictureUrl = theProductInfo.PictureUrl,
                           ProductView = theProductInfo.Views,
                           ProductComment = (from theProduct in m_CosmeticDC.Products.Where(theProduct => theProduct.ProductId == theProductInfo.ProductId) select theProduct.Comments.Count).Single()
                       }).Distinct().OrderBy(theJC => theJC.Sequence);
            return all;
        }
    }
}
