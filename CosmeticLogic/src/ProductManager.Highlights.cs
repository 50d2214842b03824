/*
 * Builds product lists for highlight displays from the shared data context m_CosmeticDC. One
 * method returns the weekly sales slate in Sequence order, two rank products by how many order
 * lines they appear on within a time window, and one returns products flagged by Point. The two
 * ranking methods share one shape: filter orders, group their details by ProductId, count, then
 * join back to ProductInfos.
 */
using Cosmetic.DataEntity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Linq;

namespace Cosmetic.Logic
{
    public partial class ProductManager : LogicBase
    {
        /// <summary>
        /// Returns a deferred query of anonymous objects that runs only when the caller enumerates
        /// it, so m_CosmeticDC must still be usable at that point.
        /// </summary>
        public IEnumerable GetCurrentWeeklySalesProductInfo(int count)
        {

            var items =
               from theWeeklySale in m_CosmeticDC.WeeklySales
               join theproduct in m_CosmeticDC.ProductInfos on theWeeklySale.ProductId equals theproduct.ProductId
               orderby theWeeklySale.Sequence ascending
               select new
               {
                   ProductId = theproduct.ProductId,
                   ProductName = theproduct.Name,
                   PictureUrl = theproduct.PictureUrl,
                   ProductPrice = theproduct.网络零售价

               };
            return items.Take(count);
        }

        public List<ProductInfo> GetCurrentMonthFocusProductInfo(int count)
        {
            // Ranks by order lines, not quantities: a product on three lines this calendar month
            // outranks one on two lines, even if the second sold more units.
            var items = (from theOrderDetail in m_CosmeticDC.OrderDetails
                         join theOrder in m_CosmeticDC.Orders on theOrderDetail.OrderId equals theOrder.OrderId
                         where
                             theOrder.CreateTime.Month == DateTime.Today.Month && theOrder.CreateTime.Year == DateTime.Today.Year
                         select theOrderDetail).GroupBy(theItem => theItem.ProductId)
                         .Select(g => new { Key = g.Key, OrderLineCount = g.Count() })
                         .OrderByDescending(item => item.OrderLineCount).Select(it => new { key = it.Key.ToString() });

            // Product ids are compared as strings on both sides, and count caps the list after the
            // join.
            var result =
                items.Join(
                    m_CosmeticDC.ProductInfos,
                    it => it.key,
                    dd => dd.ProductId.ToString(),
                    (it, dd) => dd).Take(count).ToList();

            return result;
        }

        public List<ProductInfo> GetCurrentWeekFocusProductInfo(int count)
        {

            // The window runs from midnight three days before today to midnight three days after,
            // inclusive at both ends, so it is not aligned to a calendar week.
            var items = (from theOrderDetail in m_CosmeticDC.OrderDetails
                         join theOrder in m_CosmeticDC.Orders on theOrderDetail.OrderId equals theOrder.OrderId
                         where
                             theOrder.CreateTime >= DateTime.Today.AddDays(-3) && theOrder.CreateTime <= DateTime.Today.AddDays(3)
                         select theOrderDetail).GroupBy(theItem => theItem.ProductId)
                         .Select(g => new { Key = g.Key, OrderLineCount = g.Count() })
                         .OrderByDescending(item => item.OrderLineCount).Select(it => new { key = it.Key.ToString() });

            var result =
                items.Join(
                    m_CosmeticDC.ProductInfos,
                    it => it.key,
                    dd => dd.ProductId.ToString(),
                    (it, dd) => dd).Take(count).ToList();

            return result;
        }

        public List<ProductInfo> GetPointProductInfo()
        {
            // A null Point counts as not flagged, and the newest RecommendTime comes first.
            return m_CosmeticDC.ProductInfos.Where(theProductInfo => theProductInfo.Point.GetValueOrDefault()).OrderByDescending(theProductInfo => theProductInfo.RecommendTime).ToList();
        }
    }
}
