/*
 * Maps dbo.OffSale rows holding an identity key, two optional strings of up to 50 characters, a
 * required creation time and two required two-place decimal amounts. LINQ to SQL fills and reads
 * the underscore fields through the Storage settings. The setters store a value only when it
 * differs from the current one and raise no change events, so a DataContext finds edits by
 * comparing against a copy taken when the row was loaded.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.OffSale")]
    public class OffSale
    {
        private int _Id;
        private string _BusinessNo;
        private string _ProductLevel;
        private System.DateTime _CreateTime;
        private decimal _OffSalePrice;
        private decimal _DiscountPrice;

        public OffSale()
        {
        }

        /// <summary>
        /// The database assigns this value on insert, and AutoSync.OnInsert reads it back. Setting
        /// it by hand on a new object does not change what the database assigns.
        /// </summary>
        [Column(Storage="_Id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                if (this._Id != value)
                {
                    this._Id = value;
                }
            }
        }

        [Column(Storage="_BusinessNo", DbType="NVarChar(50)")]
        public string BusinessNo
        {
            get
            {
                return this._BusinessNo;
            }
            set
            {
                if (this._BusinessNo != value)
                {
                    this._BusinessNo = value;
                }
            }
        }

        [Column(Storage="_ProductLevel", DbType="NVarChar(50)")]
        public string ProductLevel
        {
            get
            {
                return this._ProductLevel;
            }
            set
            {
                if (this._ProductLevel != value)
                {
                    this._ProductLevel = value;
                }
            }
        }

        /// <summary>
        /// The default DateTime lies below the lowest value SQL datetime can hold, so a new row
        /// must have CreateTime set or the insert fails.
        /// </summary>
        [Column(Storage="_CreateTime", DbType="DateTime NOT NULL")]
        public System.DateTime CreateTime
        {
            get
            {
                return this._CreateTime;
            }
            set
            {
                if (this._CreateTime != value)
                {
                    this._CreateTime = value;
                }
            }
        }

        /// <summary>
        /// Decimal(18,2) keeps two places after the point and at most 16 before it, so the largest
        /// storable amount is 9999999999999999.99.
        /// </summary>
        [Column(Storage="_OffSalePrice", DbType="Decimal(18,2) NOT NULL")]
        public decimal OffSalePrice
        {
            get
            {
                return this._OffSalePrice;
            }
            set
            {
                if (this._OffSalePrice != value)
                {
                    this._OffSalePrice = value;
                }
            }
        }

        [Column(Storage="_DiscountPrice", DbType="Decimal(18,2) NOT NULL")]
        public decimal DiscountPrice
        {
            get
            {
                return this._DiscountPrice;
            }
            set
            {
                if (this._DiscountPrice != value)
                {
                    this._DiscountPrice = value;
                }
            }
        }
    }
}
