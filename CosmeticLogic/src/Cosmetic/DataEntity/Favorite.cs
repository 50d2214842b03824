/*
 * Maps dbo.Favorite rows, each pairing a ProductId and a UserId with the time the pair was
 * created.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    /// <summary>
    /// No column carries IsPrimaryKey. LINQ to SQL can therefore read these rows but refuses to
    /// insert, update or delete them through SubmitChanges, and it keeps no identity cache for
    /// them.
    /// </summary>
    [Table(Name="dbo.Favorite")]
    public class Favorite
    {
        private System.Guid _ProductId;
        private System.Guid _UserId;
        private System.DateTime _CreateTime;

        public Favorite()
        {
        }

        /// <summary>
        /// A plain Guid with no Association, so the product row is loaded by a separate query.
        /// </summary>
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
