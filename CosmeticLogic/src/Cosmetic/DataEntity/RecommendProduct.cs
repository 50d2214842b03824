/*
 * Maps a dbo.RecommendProduct row that attaches three optional flags, Recommend, Focus and Point,
 * to a product by ProductId. Each flag is a nullable Bit, so a row can hold true, false or no
 * value, and a query filtering on a flag has to treat null apart from false.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.RecommendProduct")]
    public class RecommendProduct
    {
        private System.Guid _RecommendProductId;
        private System.Guid _ProductId;
        private System.Nullable<bool> _Recommend;
        private System.Nullable<bool> _Focus;
        private System.Nullable<bool> _Point;

        public RecommendProduct()
        {
        }

        /// <summary>
        /// RecommendProductId, not ProductId, is the key, so the caller assigns a Guid for each row
        /// before inserting.
        /// </summary>
        [Column(Storage="_RecommendProductId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid RecommendProductId
        {
            get
            {
                return this._RecommendProductId;
            }
            set
            {
                if (this._RecommendProductId != value)
                {
                    this._RecommendProductId = value;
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

        [Column(Storage="_Recommend", DbType="Bit")]
        public System.Nullable<bool> Recommend
        {
            get
            {
                return this._Recommend;
            }
            set
            {
                // The lifted != treats null as a value of its own. Going from null to false gives
                // null != false, which is true, so the field is written; going from false to false
                // skips the write.
                if (this._Recommend != value)
                {
                    this._Recommend = value;
                }
            }
        }

        [Column(Storage="_Focus", DbType="Bit")]
        public System.Nullable<bool> Focus
        {
            get
            {
                return this._Focus;
            }
            set
            {
                if (this._Focus != value)
                {
                    this._Focus = value;
                }
            }
        }

        [Column(Storage="_Point", DbType="Bit")]
        public System.Nullable<bool> Point
        {
            get
            {
                return this._Point;
            }
            set
            {
                if (this._Point != value)
                {
                    this._Point = value;
                }
            }
        }
    }
}
