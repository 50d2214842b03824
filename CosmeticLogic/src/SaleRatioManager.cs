/*
 * Reads and writes the sale ratio kept in the SaleRatio table.
 */
using System;
using System.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.Data.Linq;
using Cosmetic.DataEntity;
using System.Data.SqlClient;
namespace Cosmetic.Logic
{
    /// <summary>
    /// 促销折率
    /// </summary>
    public class SaleRatioManager : LogicBase
    {
        /// <summary>
        /// First throws when the table has no rows. With several rows, the first one returned is
        /// used.
        /// </summary>
        public SaleRatio GetSaleRatio()
        {
            SaleRatio saleRatio = (from sale in m_CosmeticDC.SaleRatios select sale).First();
            return saleRatio;
        }

        public void SetSaleRatio(Decimal ratio)
        {
            // ExecuteCommand turns {0} into a SQL parameter. With no WHERE clause, every row gets
            // the new ratio.
            this.m_CosmeticDC.ExecuteCommand("update SaleRatio set ratio = {0}", ratio);
        }
    }
}
