/*
 * Reads and edits the product lists for the shop's plate sections. Each list is a table of rows
 * that point at a product by ProductId and carry a Sequence for display order. Every list method
 * joins such a table to a product table through the data context inherited from LogicBase, sorts
 * by Sequence and returns the query itself. Nothing runs against the database until the caller
 * enumerates the result, and each enumeration runs it again. Insert and delete methods queue one
 * change and call SubmitChanges at once, so each call is its own save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;
using System.Data;

namespace Cosmetic.Logic
{
    /// <summary>
    /// Keeps no state of its own. Entities passed to the delete methods should come from lookups on
    /// the same data context, such as GetPlateJapaneseCosmetic, getxinpin or getmonth.
    /// </summary>
    public class PlateManager:LogicBase
    {
        /// <summary>
        /// 美容仪专区
        /// </summary>
        /// <returns></returns>
        public IEnumerable GetPlateCosmeticProducts() 
        {
            // This is an inner join, so a plate row whose ProductId matches no product is dropped
            // and the list can be shorter than the plate table; each item is the whole product
            // entity.
            var products = from thePlate in m_CosmeticDC.PlateJapaneseCosmetics
                           join theProduct in m_CosmeticDC.ProductInfos on thePlate.ProductId equals theProduct.ProductId
                           orderby thePlate.Sequence
                           select theProduct;
            return products;
        }

        /// <summary>
        /// 美容仪专区
        /// </summary>
        /// <returns></returns>
        public IEnumerable GetPlateCosmeticProducts2()
        {
            // Projects to an anonymous type, so callers can read Id, Sequence and name only
            // through data binding or reflection. Id here is the plate row's Id, the key
            // GetPlateJapaneseCosmetic takes, not the product's.
            var products = from thePlate in m_CosmeticDC.PlateJapaneseCosmetics 
                           join theProduct in m_CosmeticDC.ProductInfos on thePlate.ProductId equals theProduct.ProductId
                           orderby thePlate.Sequence

                           select new { thePlate.Id, thePlate.Sequence, name = theProduct.Name };
            return products;
        }

        /// <summary>
        /// 删除商品
        /// </summary>
        /// <param name="aUser"></param>
        public void DeletePlateCosmeticProtudct(PlateJapaneseCosmetic aUser)
        {
            // DeleteOnSubmit needs an entity tracked by this data context; the row is only removed
            // when SubmitChanges runs on the next line, which throws if the database rejects the
            // delete.
            m_CosmeticDC.PlateJapaneseCosmetics.DeleteOnSubmit(aUser);
            m_CosmeticDC.SubmitChanges();
        }

        public PlateJapaneseCosmetic GetPlateJapaneseCosmetic(int id)
        {
            // Single throws InvalidOperationException when no row, or more than one, has this Id,
            // so it never returns null.
            var theProdect = m_CosmeticDC.PlateJapaneseCosmetics.Single(theProect => theProect.Id == id);
            return theProdect;

        }


        /// <summary>
        /// 首页美容仪推荐
        /// </summary>
        /// <returns></returns>
        public IEnumerable GetjiujuProducts()
        {
            // Same join and ordering as the other lists, over the jiuju table, with no limit on
            // the count.
            var products = from thePlate in m_CosmeticDC.jiuju
                           join theProduct in m_CosmeticDC.ProductInfos on thePlate.ProductId equals theProduct.ProductId
                           orderby thePlate.Sequence

                           select theProduct;
            return products;
        }

        //获取特权产品

        public IEnumerable GetPlateCloth()
        {
            var products = from thePlate in m_CosmeticDC.PlateExcellentCloths
                           join theProduct in m_CosmeticDC.ProductInfos on thePlate.ProductId equals theProduct.ProductId
                           orderby thePlate.Sequence

                           select theProduct;
            // Take(5) comes after the ordering, so the five lowest Sequence values are returned;
            // with only three matching rows, three are returned.
            return products.Take(5);
        }


        //获取特权产品

        public IEnumerable GetPlateHouseHold()
        {
            var products = from thePlate in m_CosmeticDC.PlateHouseHolds
                           join theProduct in m_CosmeticDC.ProductInfos on thePlate.ProductId equals theProduct.ProductId
                           orderby thePlate.Sequence

                           select theProduct;
            // No Take here, so every household plate row that has a product is returned.
            return products;
        }

        //屋拜产品

        public IEnumerable Getwubaiproduct()
        {
            // Same pattern over the wubai table, returning all matched products.
            var products = from thePlate in m_CosmeticDC.wubai
                           join theProduct in m_CosmeticDC.ProductInfos on thePlate.ProductId equals theProduct.ProductId
                           orderby thePlate.Sequence

                           select theProduct;
            return products;
        }
        //一签产品
        public IEnumerable Getyiqianproduct()
        {
            // Same pattern over the yiqian table, returning all matched products.
            var products = from thePlate in m_CosmeticDC.yiqian
                           join theProduct in m_CosmeticDC.ProductInfos on thePlate.ProductId equals theProduct.ProductId
                           orderby thePlate.Sequence

                           select theProduct;
            return products;
        }

        //三签产品
        public IEnumerable Getsanqianproduct()
        {
            // Same pattern over the sanqian table, returning all matched products.
            var products = from thePlate in m_CosmeticDC.sanqian
                           join theProduct in m_CosmeticDC.ProductInfos on thePlate.ProductId equals theProduct.ProductId
                           orderby thePlate.Sequence

                           select theProduct;
            return products;
        }

        //已万产品

        public IEnumerable Getyiwanproduct()
        {
            var products = from thePlate in m_CosmeticDC.yiwan
                           join theProduct in m_CosmeticDC.ProductInfos on thePlate.ProductId equals theProduct.ProductId
                           orderby thePlate.Sequence

                           select theProduct;
            // Like GetPlateCloth, only the first five by Sequence are returned.
            return products.Take(5);
        }

        //热销产品
        public IEnumerable Gethotpro()
        {
            var products = from thePlate in m_CosmeticDC.MonthlySales
                           join theProduct in m_CosmeticDC.ProductInfos on thePlate.ProductId equals theProduct.ProductId
                           orderby thePlate.Sequence

                           select theProduct;
            // Rows with Sequence 1, 2, 3, 5 and 9 give the products for 1, 2, 3 and 5.
            return products.Take(4);

        }

        public IEnumerable Gethotpro1()
        {
            var products = from thePlate in m_CosmeticDC.MonthlySales
                           join theProduct in m_CosmeticDC.ProductInfos on thePlate.ProductId equals theProduct.ProductId
                           orderby thePlate.Sequence

                           select theProduct;
            // Still a sequence, not one product; with no rows it is empty rather than null.
            return products.Take(1);
        }

        public IEnumerable Gethotpro2()
        {
            // Joins Products rather than ProductInfos, the table the other MonthlySales queries
            // use. The projected Id is the MonthlySales row's Id, the key getmonth takes.
            var products = from thePlate in m_CosmeticDC.MonthlySales
                           join theProduct in m_CosmeticDC.Products on thePlate.ProductId equals theProduct.ProductId
                           orderby thePlate.Sequence

                           select new { thePlate.Id, thePlate.Sequence, name = theProduct.Name };
            return products;

        }
        //新品管理
        public WeeklySales getxinpin(int id)
        {
            // Throws when the Id matches no row or more than one.
            var theProdect = m_CosmeticDC.WeeklySales.Single(theProect => theProect.Id == id);
            return theProdect;

        }
        public MonthlySales getmonth(int id)
        {
            // Throws when the Id matches no row or more than one.
            var theProdect = m_CosmeticDC.MonthlySales.Single(theProect => theProect.Id == id);
            return theProdect;

        }


        //获取新品
        public IEnumerable Getxinpinpro()
        {
            var products = from thePlate in m_CosmeticDC.WeeklySales
                           join theProduct in m_CosmeticDC.ProductInfos on thePlate.ProductId equals theProduct.ProductId
                           orderby thePlate.Sequence

                           select theProduct;
            // Returns at most three products, the lowest Sequence values first.
            return products.Take(3);
        }


        public void Deleteweek(WeeklySales aUser)
        {
            m_CosmeticDC.WeeklySales.DeleteOnSubmit(aUser);
            // aUser should be the tracked entity from getxinpin; the delete is saved at once.
            m_CosmeticDC.SubmitChanges();
        }

        public void Deletemonth(MonthlySales aUser)
        {
            m_CosmeticDC.MonthlySales.DeleteOnSubmit(aUser);
            // aUser should be the tracked entity from getmonth; the delete is saved at once.
            m_CosmeticDC.SubmitChanges();
        }

        //新品管理
        public IEnumerable Getxinpinpro2()
        {
            // Joins Products, like Gethotpro2. Id is the WeeklySales row's Id, the key getxinpin
            // takes.
            var products = from thePlate in m_CosmeticDC.WeeklySales
                           join theProduct in m_CosmeticDC.Products on thePlate.ProductId equals theProduct.ProductId
                           orderby thePlate.Sequence

                           select new { thePlate.Id, thePlate.Sequence, name = theProduct.Name };
            return products;

        }

        //新品管理
        public void Insertxinpin(WeeklySales aProduct)
        {
            // The caller must fill ProductId and Sequence; nothing here checks for a repeated
            // product or Sequence.
            m_CosmeticDC.WeeklySales.InsertOnSubmit(aProduct);
            m_CosmeticDC.SubmitChanges();
        }


        public void Inserthot(MonthlySales aProduct)
        {
            // As with Insertxinpin, Sequence and ProductId come from the caller unchecked.
            m_CosmeticDC.MonthlySales.InsertOnSubmit(aProduct);
            m_CosmeticDC.SubmitChanges();
        }

        public IEnumerable Getxinpinpro1()
        {
            var products = from thePlate in m_CosmeticDC.WeeklySales
                           join theProduct in m_CosmeticDC.ProductInfos on thePlate.ProductId equals theProduct.ProductId
                           orderby thePlate.Sequence

                           select theProduct;
            // Yields at most one product, the one with the lowest Sequence, or nothing when the
            // table is empty.
            return products.Take(1);

        }

        public IEnumerable Getfontprod()
        {
            // This table's key column is named productid in lower case, unlike the other plate
            // tables.
            var products = from thePlate in m_CosmeticDC.fontprod
                           join theProduct in m_CosmeticDC.ProductInfos on thePlate.productid equals theProduct.ProductId
                           orderby thePlate.Sequence
                           select theProduct;
            return products;
        }

        public IEnumerable GetTimeLimitSales()
        {
            // Flattens each offer with its product for display, and renames the retail price
            // column to ProductPrice. Take(2) keeps the two lowest Sequence offers. EndTime is not
            // compared with the current time, so an expired offer still shows until it is deleted.
            var products = from theLimitSale in m_CosmeticDC.TimeLimitedSales
                           join theProduct in m_CosmeticDC.ProductInfos on theLimitSale.ProductId equals theProduct.ProductId
                           orderby theLimitSale.Sequence
                           select new
                           {
                               theLimitSale.Id,
                               theProduct.ProductId,
                               theProduct.PictureUrl,
                               ProductPrice = theProduct.网络零售价,
                               theLimitSale.Discount,
                               theProduct.Name,
                               theLimitSale.EndTime,
                           };
            return products.Take(2);
        }

        public IEnumerable GetAllTimeLimitSales()
        {
            // Same projection as GetTimeLimitSales plus ProductCode, with no limit on the count.
            var products = from theLimitSale in m_CosmeticDC.TimeLimitedSales
                           join theProduct in m_CosmeticDC.ProductInfos on theLimitSale.ProductId equals theProduct.ProductId
                           orderby theLimitSale.Sequence
                           select new
                           {
                               theLimitSale.Id,
                               theProduct.ProductId,
                               theProduct.PictureUrl,
                               ProductPrice = theProduct.网络零售价,
                               theLimitSale.Discount,
                               theProduct.Name,
                               theLimitSale.EndTime,
                               theProduct.ProductCode
                           };
            return products;
        }

        public void InsertTimeLimitSales(string productId, DateTime endtime, decimal discount)
        {
            // Finds the highest Sequence so the new offer is placed after every existing one; the
            // first offer gets 1. Two callers running at once can read the same last value and
            // both write the same Sequence.
            var last = m_CosmeticDC.TimeLimitedSales.OrderByDescending(theLimitSale => theLimitSale.Sequence).Take(1).SingleOrDefault() ?? new TimeLimitedSale { Sequence = 0 };
            
            // For example, if the highest existing Sequence is 7, the new offer gets 8.
            TimeLimitedSale aLimitSale = new TimeLimitedSale { Discount = discount, EndTime = endtime, Sequence = last.Sequence + 1 };
            // new Guid throws FormatException when productId is not a valid Guid string, so
            // nothing is queued in that case.
            aLimitSale.ProductId = new Guid(productId);
            // Uses the server's local time, not UTC.
            aLimitSale.CreateTime = DateTime.Now;
            m_CosmeticDC.TimeLimitedSales.InsertOnSubmit(aLimitSale);
            m_CosmeticDC.SubmitChanges();
        }

        public void DeleteTimeLimitSales(string Id)
        {
            // Compares the text form of each Id with the given string, so the string must match
            // that form exactly; Single throws when nothing matches.
            var limitSale = m_CosmeticDC.TimeLimitedSales.Single(theLimitSale => theLimitSale.Id.ToString() == Id);

            m_CosmeticDC.TimeLimitedSales.DeleteOnSubmit(limitSale);
            // Saves only this delete, since no other change is queued in this method.
            m_CosmeticDC.SubmitChanges();
        }

    }
}
