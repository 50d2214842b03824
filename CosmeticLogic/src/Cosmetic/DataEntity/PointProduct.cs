/*
 * Maps one row of dbo.PointProduct for LINQ to SQL. Each row ties a product Guid to a cash amount,
 * a Sequence and a creation time, under an IDENTITY Id assigned by the database. Storage points
 * each column at its private field, so loaded values land in the fields directly. The setters,
 * which ignore equal values, serve only application code.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.PointProduct")]
    public class PointProduct
    {
        private int _Id;
        private System.Guid _ProductId;
        private decimal _CashAmount;
        private int _Sequence;
        private System.DateTime _CreateTime;

        public PointProduct()
        {
        }

        /// <summary>
        /// The database fills this on insert and AutoSync.OnInsert copies it back, so a new
        /// PointProduct reads 0 until submitted.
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
        /// CashAmount is Decimal(18,2): the column keeps two decimal places and at most sixteen
        /// digits before the point. A value such as 12.345 therefore cannot be stored exactly.
        /// </summary>
        [Column(Storage="_CashAmount", DbType="Decimal(18,2) NOT NULL")]
        public decimal CashAmount
        {
            get
            {
                return this._CashAmount;
            }
            set
            {
                if (this._CashAmount != value)
                {
                    this._CashAmount = value;
                }
            }
        }

        /// <summary>
        /// NOT NULL int, saved as 0 when never set.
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

        /// <summary>
        /// CreateTime needs a real date before insert. The default DateTime lies below SQL Server's
        /// datetime range, which starts in 1753, so an unset value fails on submit.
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
    }
}
