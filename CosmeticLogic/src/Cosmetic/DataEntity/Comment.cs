/*
 * Maps each row of the dbo.Comment table to one object through LINQ to SQL attribute mapping, so a
 * DataContext can query, insert and update comments. Each Column attribute names a private Storage
 * field, and LINQ to SQL fills that field directly when it materializes a row, bypassing the
 * property setters. The class raises no change notifications, so change tracking relies on the
 * DataContext keeping its own copy of the values it loaded.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    /// <summary>
    /// Rows are identified by CommentId alone. ProductId, UserId, PurchaseChannelsCategoryId and
    /// BigCategory are plain Guid columns with no Association attributes, so the related rows must
    /// be loaded by separate queries.
    /// </summary>
    [Table(Name="dbo.Comment")]
    public class Comment
    {
        private System.Guid _CommentId;
        private System.Guid _ProductId;
        private System.Guid _UserId;
        private string _Content;
        private int _Score;
        private System.DateTime _CreateTime;
        private System.Guid _PurchaseChannelsCategoryId;
        private System.Guid _BigCategory;
        private string _Tag;

        public Comment()
        {
        }

        /// <summary>
        /// The database does not generate this key, so the caller must assign it before insert.
        /// Every new Comment left unset shares the key Guid.Empty.
        /// </summary>
        [Column(Storage="_CommentId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid CommentId
        {
            get
            {
                return this._CommentId;
            }
            set
            {
                if (this._CommentId != value)
                {
                    this._CommentId = value;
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

        [Column(Storage="_UserId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid UserId
        {
            get
            {
                return this._UserId;
            }
            set
            {
                if (this._UserId != value)
                {
                    this._UserId = value;
                }
            }
        }

        /// <summary>
        /// Nullable NVarChar(1000), so null is stored as SQL NULL. Text longer than 1000 characters
        /// is not shortened here, and the database rejects the write.
        /// </summary>
        [Column(Storage="_Content", DbType="NVarChar(1000)")]
        public string Content
        {
            get
            {
                return this._Content;
            }
            set
            {
                if (this._Content != value)
                {
                    this._Content = value;
                }
            }
        }

        /// <summary>
        /// Int NOT NULL with no range check in this class, so whatever int the caller sets,
        /// negative included, is written as is.
        /// </summary>
        [Column(Storage="_Score", DbType="Int NOT NULL")]
        public int Score
        {
            get
            {
                return this._Score;
            }
            set
            {
                if (this._Score != value)
                {
                    this._Score = value;
                }
            }
        }

        /// <summary>
        /// Required column. An unset value stays at DateTime.MinValue, which lies before the
        /// earliest value the SQL Server datetime type accepts, so the insert fails unless the
        /// caller sets it.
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

        [Column(Storage="_PurchaseChannelsCategoryId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid PurchaseChannelsCategoryId
        {
            get
            {
                return this._PurchaseChannelsCategoryId;
            }
            set
            {
                if (this._PurchaseChannelsCategoryId != value)
                {
                    this._PurchaseChannelsCategoryId = value;
                }
            }
        }

        [Column(Storage="_BigCategory", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid BigCategory
        {
            get
            {
                return this._BigCategory;
            }
            set
            {
                if (this._BigCategory != value)
                {
                    this._BigCategory = value;
                }
            }
        }

        /// <summary>
        /// Up to 200 characters of text stored on the comment row itself. The CommentTag table
        /// links comments to Tag rows separately, and nothing in this class keeps the two in step.
        /// </summary>
        [Column(Storage="_Tag", DbType="NVarChar(200)")]
        public string Tag
        {
            get
            {
                return this._Tag;
            }
            set
            {
                if (this._Tag != value)
                {
                    this._Tag = value;
                }
            }
        }
    }
}
