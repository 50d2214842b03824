/*
 * Holds one product's catalog data as plain properties. Each setter stores the value unchanged and
 * each getter returns it. There is no validation, and nothing is set beyond the language defaults,
 * so callers can fill and read the properties in any order.
 */
using System;

namespace Cosmetic.Logic
{
    public class EntityProduct
    {
        private string productId;
        public string ProductId
        {
            get
            {
                return productId;
            }
            set
            {
                productId = value;
            }
        }

        private string pictureUrl;
        public string PictureUrl
        {
            get
            {
                return pictureUrl;
            }
            set 
            {
                pictureUrl = value;
            }
        }
        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Prices are decimal, so amounts keep exact base-10 values; nothing checks sign or range,
        /// so a negative price is stored as given.
        /// </summary>
        private decimal networkPrice;
        public decimal NetworkPrice
        {
            get
            {
                return networkPrice;
            }
            set
            {
                networkPrice = value;
            }
        }
        /// <summary>
        /// The public name is the lowercase eprice while the backing field is ePrice, so lookups by
        /// property name must use eprice.
        /// </summary>
        private decimal ePrice;
        public decimal eprice
        {
            get
            {
                return ePrice;
            }
            set
            {
                ePrice = value;
            }
        }
        /// <summary>
        /// Until it is set, PublishDate holds default(DateTime), which is DateTime.MinValue.
        /// </summary>
        private DateTime publishDate;
        public DateTime PublishDate
        {
            get
            {
                return publishDate;
            }
            set
            {
                publishDate = value;
            }
        }
        private int views;
        public int Views
        {
            get
            {
                return views;
            }
            set
            {
                views = value;
            }
        }
    }
}
