/*
 * Maps one row of dbo.Postage for LINQ to SQL: a city name and two optional decimal amounts,
 * Under500g and Increament. The row's IDENTITY Id is assigned by the database on insert and copied
 * back through AutoSync. Storage points at the private fields, so loaded rows bypass the setters.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.Postage")]
    public class Postage
    {
        private int _Id;
        private string _City;
        private System.Nullable<decimal> _Under500g;
        private System.Nullable<decimal> _Increament;

        public Postage()
        {
        }

        /// <summary>
        /// Excluded from inserts because the database generates it; it reads 0 until SubmitChanges
        /// writes the identity back.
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

        /// <summary>
        /// City is nullable NVarChar(50), so it may be null and holds at most fifty characters.
        /// </summary>
        [Column(Storage="_City", DbType="NVarChar(50)")]
        public string City
        {
            get
            {
                return this._City;
            }
            set
            {
                if (this._City != value)
                {
                    this._City = value;
                }
            }
        }

        /// <summary>
        /// Both amounts are nullable Decimal(18,2) columns that keep two decimal places. A row may
        /// lack either value, so callers must check HasValue before doing arithmetic.
        /// </summary>
        [Column(Storage="_Under500g", DbType="Decimal(18,2)")]
        public System.Nullable<decimal> Under500g
        {
            get
            {
                return this._Under500g;
            }
            set
            {
                if (this._Under500g != value)
                {
                    this._Under500g = value;
                }
            }
        }

        /// <summary>
        /// Nullable like Under500g; a null here is stored as NULL, not as 0.
        /// </summary>
        [Column(Storage="_Increament", DbType="Decimal(18,2)")]
        public System.Nullable<decimal> Increament
        {
            get
            {
                return this._Increament;
            }
            set
            {
                if (this._Increament != value)
                {
                    this._Increament = value;
                }
            }
        }
    }
}
