/*
 * Maps a dbo.TimeLimitedSale row: a product offered at a Discount until EndTime, with a Sequence
 * number and a creation time. Every other Guid key in these entities is assigned by the caller,
 * but this Id comes from the database, so a new object is inserted without it and gets its Id only
 * after SubmitChanges.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.TimeLimitedSale")]
    public class TimeLimitedSale
    {
        private System.Guid _Id;
        private System.Guid _ProductId;
        private decimal _Discount;
        private System.DateTime _EndTime;
        private int _Sequence;
        private System.DateTime _CreateTime;

        public TimeLimitedSale()
        {
        }

        /// <summary>
        /// IsDbGenerated keeps Id out of the INSERT, so the table has to supply the value itself.
        /// AutoSync.OnInsert then reads that Guid back into _Id.
        /// </summary>
        [Column(Storage="_Id", AutoSync=AutoSync.OnInsert, DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true, IsDbGenerated=true)]
        public System.Guid Id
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

        [Column(Storage="_ProductId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ProductId
        {
            get
            {
                return this._ProductId;
            }
            set
            {
                if (this._ProductId != value)
                {
                    this._ProductId = value;
                }
            }
        }

        /// <summary>
        /// Decimal(18,2) keeps two decimal places, so a Discount of 0.875 is stored as 0.88 and
        /// reads back as 0.88 after a reload.
        /// </summary>
        [Column(Storage="_Discount", DbType="Decimal(18,2) NOT NULL")]
        public decimal Discount
        {
            get
            {
                return this._Discount;
            }
            set
            {
                if (this._Discount != value)
                {
                    this._Discount = value;
                }
            }
        }

        /// <summary>
        /// EndTime and CreateTime are NOT NULL SQL datetime columns. Leaving either at
        /// default(DateTime) puts it below the range of that type and fails the insert.
        /// </summary>
        [Column(Storage="_EndTime", DbType="DateTime NOT NULL")]
        public System.DateTime EndTime
        {
            get
            {
                return this._EndTime;
            }
            set
            {
                if (this._EndTime != value)
                {
                    this._EndTime = value;
                }
            }
        }

        /// <summary>
        /// Sequence is a required int; an object left unset is inserted with 0.
        /// </summary>
        [Column(Storage="_Sequence", DbType="Int NOT NULL")]
        public int Sequence
        {
            get
            {
                return this._Sequence;
            }
            set
            {
                if (this._Sequence != value)
                {
                    this._Sequence = value;
                }
            }
        }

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
    }
}
