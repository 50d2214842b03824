/*
 * Holds one purchased line in plain read-write properties over private fields, with no checks or
 * conversion, so a caller reads back exactly what was set.
 */
namespace Cosmetic.Logic
{
    using System;

    /// <summary>
    /// One purchased product line as OrderManager's buy-record queries return it.
    /// </summary>
    public class EntityBuyRecord
    {
        /// <summary>
        /// BuyDate is DateTime.MinValue until something sets it.
        /// </summary>
        private DateTime b_BuyDate;
        private string b_ProductCode;
        private string b_ProductName;
        /// <summary>
        /// A decimal keeps amounts exact in base ten, so 0.1m + 0.2m is exactly 0.3m, which a
        /// double would not give.
        /// </summary>
        private decimal b_PurchaseAmount;

        public string ProductName
        {
            get
            {
                return this.b_ProductName;
            }
            set
            {
                this.b_ProductName = value;
            }
        }

        public string ProductCode
        {
            get
            {
                return this.b_ProductCode;
            }
            set
            {
                this.b_ProductCode = value;
            }
        }

        public DateTime BuyDate
        {
            get
            {
                return this.b_BuyDate;
            }
            set
            {
                this.b_BuyDate = value;
            }
        }

        public decimal PurchaseAmount
        {
            get
            {
                return this.b_PurchaseAmount;
            }
            set
            {
                this.b_PurchaseAmount = value;
            }
        }
    }
}
