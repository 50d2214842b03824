/*
 * Maps a dbo.ProductTag row linking one tag to one product, with a Counts value and creation and
 * last-use times for that pairing. TagId and ProductId are plain Guid columns with no association
 * properties, so the related tag and product must be looked up by key in separate queries.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.ProductTag")]
    public class ProductTag
    {
        private System.Guid _ProductTagId;
        private System.Guid _TagId;
        private System.Guid _ProductId;
        private int _Counts;
        private System.DateTime _CreateTime;
        private System.DateTime _LastUseTime;

        public ProductTag()
        {
        }

        /// <summary>
        /// The database does not generate this key. Callers assign a Guid before inserting, and a
        /// value already in the table violates the primary key on submit.
        /// </summary>
        [Column(Storage="_ProductTagId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ProductTagId
        {
            get
            {
                return this._ProductTagId;
            }
            set
            {
                if (this._ProductTagId != value)
                {
                    this._ProductTagId = value;
                }
            }
        }

        [Column(Storage="_TagId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid TagId
        {
            get
            {
                return this._TagId;
            }
            set
            {
                if (this._TagId != value)
                {
                    this._TagId = value;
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
        /// Counts is a NOT NULL int, so a new object starts at 0 and is inserted as 0 unless it is
        /// assigned.
        /// </summary>
        [Column(Storage="_Counts", DbType="Int NOT NULL")]
        public int Counts
        {
            get
            {
                return this._Counts;
            }
            set
            {
                if (this._Counts != value)
                {
                    this._Counts = value;
                }
            }
        }

        /// <summary>
        /// Both times are NOT NULL SQL datetime columns. default(DateTime) lies below the range of
        /// that type, so both must be set before an insert, or SubmitChanges fails with an
        /// overflow.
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

        [Column(Storage="_LastUseTime", DbType="DateTime NOT NULL")]
        public System.DateTime LastUseTime
        {
            get
            {
                return this._LastUseTime;
            }
            set
            {
                if (this._LastUseTime != value)
                {
                    this._LastUseTime = value;
                }
            }
        }
    }
}
