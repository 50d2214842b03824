/*
 * Lists, searches and edits point-product entries through the shared data context m_CosmeticDC.
 * The three list methods inner-join product rows to point-product rows on ProductId and order the
 * result by Sequence. Two of them split that joined list on whether CashAmount is zero. Update and
 * delete locate one point-product row by Id, change it, and write it at once with SubmitChanges;
 * insert does the same for a new row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;

namespace Cosmetic.Logic
{
    public class PointManager: LogicBase
    {
        /// <summary>
        /// The query runs when ToList is called. An empty txtContent matches every product name,
        /// because any string contains the empty string.
        /// </summary>
        public List<ProductInfo> SearchProductInfo(string txtContent)
        {
            List<ProductInfo> theProductInfo =
            (from theProduct in m_CosmeticDC.ProductInfos
             where theProduct.Name.Contains(txtContent)
             select theProduct).ToList();
            return theProductInfo;
        }

        /// <summary>
        /// The result is an unmaterialised query of an anonymous type, so it runs again against
        /// m_CosmeticDC each time it is enumerated. Because the join is inner, a point-product row
        /// whose ProductId has no matching product is left out.
        /// </summary>
        public IEnumerable GetPointProducts()
        {
            var theProductInfos = m_CosmeticDC.ProductInfos;
            var thePointProducts = m_CosmeticDC.PointProducts;
            var pointProducts = from theProduct in theProductInfos
                                join thePoint in thePointProducts
                                on theProduct.ProductId equals thePoint.ProductId
                                orderby thePoint.Sequence 
                                select new
                                {
                                    Id=thePoint.Id,
                                    Name=theProduct.Name,
                                    ProductId=theProduct.ProductId,
                                    CashAmount=thePoint.CashAmount,
                                    Sequence=thePoint.Sequence,
                                    PictureUrl=theProduct.PictureUrl,
                                    Views=theProduct.Views,
                                    网络零售价=theProduct.网络零售价
                                };
            return pointProducts;
        }

        /// <summary>
        /// This repeats the projection of GetPointProducts and keeps the Sequence order. ToList
        /// runs the query once, so the returned list no longer changes with the data context.
        /// </summary>
        public IEnumerable GetPointProductWithoutCash()
        {
            var theProductInfos = m_CosmeticDC.ProductInfos;
            var thePointProducts = m_CosmeticDC.PointProducts;
            var pointProducts = from theProduct in theProductInfos
                                join thePoint in thePointProducts
                                on theProduct.ProductId equals thePoint.ProductId
                                orderby thePoint.Sequence
                                select new
                                {
                                    Id = thePoint.Id,
                                    Name = theProduct.Name,
                                    ProductId = theProduct.ProductId,
                                    CashAmount = thePoint.CashAmount,
                                    Sequence = thePoint.Sequence,
                                    PictureUrl = theProduct.PictureUrl,
                                    Views = theProduct.Views,
                                    网络零售价 = theProduct.网络零售价
                                };
            // The filter is composed onto the joined query, so the join, order and filter run
            // together when ToList is called. For example, rows with CashAmount 0 and 15.5 split
            // so that only the first lands here and the second goes to GetPointProductWithCash;
            // between them the two methods cover every joined row.
            var productWithoutCash = from c in pointProducts
                                     where c.CashAmount == 0
                                     select c;
            return productWithoutCash.ToList();
        }

        public IEnumerable GetPointProductWithCash()
        {
            var theProductInfos = m_CosmeticDC.ProductInfos;
            var thePointProducts = m_CosmeticDC.PointProducts;
            var pointProducts = from theProduct in theProductInfos
                                join thePoint in thePointProducts
                                on theProduct.ProductId equals thePoint.ProductId
                                orderby thePoint.Sequence
                                select new
                                {
                                    Id = thePoint.Id,
                                    Name = theProduct.Name,
                                    ProductId = theProduct.ProductId,
                                    CashAmount = thePoint.CashAmount,
                                    Sequence = thePoint.Sequence,
                                    PictureUrl = theProduct.PictureUrl,
                                    Views = theProduct.Views,
                                    网络零售价 = theProduct.网络零售价
                                };
            var productWithCash = from c in pointProducts
                                  where c.CashAmount != 0
                                  select c;
            return productWithCash.ToList();
        }

        /// <summary>
        /// Single throws InvalidOperationException if no row, or more than one row, has this Id.
        /// Both Sequence and CashAmount are always overwritten before the change is submitted.
        /// </summary>
        public void UpdatePointProduct(int Id, int Sequence,decimal CashAmount)
        {
            var thePointProduct = (from thePoint in m_CosmeticDC.PointProducts
                                   where thePoint.Id == Id
                                   select thePoint).Single();
            thePointProduct.Sequence = Sequence;
            thePointProduct.CashAmount = CashAmount;
            m_CosmeticDC.SubmitChanges();
        }
        /// <summary>
        /// Nothing checks whether ProductId already has an entry, so calling this twice for one
        /// product makes it appear twice in every joined list. CreateTime takes the local clock.
        /// </summary>
        public void InsertPointProduct(Guid ProductId, decimal CashAmount, int Sequence)
        {
            PointProduct pointProduct = new PointProduct();
            pointProduct.ProductId = ProductId;
            pointProduct.CashAmount = CashAmount;
            pointProduct.Sequence = Sequence;
            pointProduct.CreateTime = DateTime.Now;
            m_CosmeticDC.PointProducts.InsertOnSubmit(pointProduct);
            m_CosmeticDC.SubmitChanges();
        }
        /// <summary>
        /// Single throws if the Id is missing, so nothing is queued for deletion in that case. The
        /// delete is queued and then submitted in the same call.
        /// </summary>
        public void DeletePointProduct(int Id)
        {
            var thePointProduct = (from thePoint in m_CosmeticDC.PointProducts
                                   where thePoint.Id == Id
                                   select thePoint).Single();
            m_CosmeticDC.PointProducts.DeleteOnSubmit(thePointProduct);
            m_CosmeticDC.SubmitChanges();
        }
    }
}
