/*
 * Reads package sales and product records through the data context inherited from LogicBase. It
 * returns either materialized lists or a single entity. GetPackageSales builds a Guid filter from
 * the keys of a Hashtable, so callers pass the selected package ids as keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;
namespace Cosmetic.Logic
{
    public class PackageSaleManager : LogicBase
    {

        /// <summary>
        /// 查询所有套餐
        /// </summary>
        /// <returns></returns>
        public   List<PackageSale> GetPackageSaleAll()
        {
            var query = from thePackages in m_CosmeticDC.PackageSales
                        select thePackages;
            var Results = query.ToList();
            return Results;
        }

        /// <summary>
        /// 根据ProductId查询产品信息
        /// </summary>
        /// <returns></returns>
        public ProductInfo GetProductInfoById(Guid ProductId)
        {
            // Single throws when no product or more than one product has this id, so a missing id
            // gives an exception, not null.
            var results = (from theProductInfo in m_CosmeticDC.ProductInfos
                           where theProductInfo.ProductId == ProductId
                          select theProductInfo).Single<ProductInfo>();
            return results;
        }

        /// <summary>
        /// 查询指定的Package_id
        /// </summary>
        /// <param name="ht"></param>
        /// <returns></returns>
        public List<PackageSale> GetPackageSales(Hashtable ht)
        {
            // Only the keys are read, and each key's ToString must parse as a Guid or the Guid
            // constructor throws; values are ignored. An empty table gives an empty array, which
            // matches no rows.
            Guid[] packageIds = new Guid[ht.Count];
            int i = 0;
            foreach (DictionaryEntry de in ht)
            {
                packageIds[i] = new Guid(de.Key.ToString());
                i++;
            }
            // Contains on the local array becomes an IN list in the generated SQL.
            var results = from thePackageSale in m_CosmeticDC.PackageSales
                          where packageIds.Contains(thePackageSale.Id)
                          select thePackageSale;
            List<PackageSale> list = results.ToList<PackageSale>();
            return list;
        }
    }
}
