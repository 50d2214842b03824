/*
 * Holds one order's summary as plain get/set properties: order number, creation time, price,
 * delivery price, state and delivery address. No setter validates, converts or computes anything.
 */
namespace Cosmetic.Logic
{
    using System;

    public class EntityOrderList
    {
        /// <summary>
        /// Until a setter runs, the strings stay null, the decimals stay zero and the time stays
        /// DateTime.MinValue.
        /// </summary>
        private DateTime o_CreateTime;
        private decimal o_DeliveryPrice;
        private string o_DeliveryAddress;
        private string o_OrderNum;
        private string o_OrderState;
        private decimal o_Price;

        public string OrderNum
        {
            get
            {
                return this.o_OrderNum;
            }
            set
            {
                this.o_OrderNum = value;
            }
        }

        public DateTime CreateTime
        {
            get
            {
                return this.o_CreateTime;
            }
            set
            {
                this.o_CreateTime = value;
            }
        }

        /// <summary>
        /// Price and DeliveryPrice are stored separately, and nothing here adds them together or
        /// rejects negative amounts.
        /// </summary>
        public decimal Price
        {
            get
            {
                return this.o_Price;
            }
            set
            {
                this.o_Price = value;
            }
        }

        public decimal DeliveryPrice
        {
            get
            {
                return this.o_DeliveryPrice;
            }
            set
            {
                this.o_DeliveryPrice = value;
            }
        }

        /// <summary>
        /// OrderState is free text, so any string, including null, is accepted.
        /// </summary>
        public string OrderState
        {
            get
            {
                return this.o_OrderState;
            }
            set
            {
                this.o_OrderState = value;
            }
        }

        public string DeliveryAddress
        {
            get
            {
                return this.o_DeliveryAddress;
            }
            set
            {
                this.o_DeliveryAddress = value;
            }
        }
    }
}
