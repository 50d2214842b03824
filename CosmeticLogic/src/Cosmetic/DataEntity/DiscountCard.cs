/*
 * Maps dbo.DiscountCard so LINQ to SQL can look up a card by its string Id, see which user holds
 * it and whether it has been used.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.DiscountCard")]
    public class DiscountCard
    {
        private string _Id;
        private System.Nullable<System.Guid> _UserId;
        private bool _IsUsed;

        public DiscountCard()
        {
        }

        /// <summary>
        /// The primary key is a caller-supplied string of up to 50 characters. CanBeNull=false
        /// tells LINQ to SQL the column never holds NULL.
        /// </summary>
        [Column(Storage="_Id", DbType="NVarChar(50) NOT NULL", IsPrimaryKey=true, CanBeNull=false)]
        public string Id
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
        /// Nullable Guid, so a card can exist with no user assigned. Null is written as SQL NULL.
        /// </summary>
        [Column(Storage="_UserId", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> UserId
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

        [Column(Storage="_IsUsed", DbType="Bit NOT NULL")]
        public bool IsUsed
        {
            get
            {
                return this._IsUsed;
            }
            set
            {
                if (this._IsUsed != value)
                {
                    this._IsUsed = value;
                }
            }
        }
    }
}
