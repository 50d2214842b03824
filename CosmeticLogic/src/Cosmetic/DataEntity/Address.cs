/*
 * LINQ to SQL mapping for dbo.Address, holding only its Guid key, a required UserId and an
 * optional Mark flag. No association is declared, so the user behind an address is found by
 * querying on UserId directly.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.Address")]
    public class Address
    {
        private System.Guid _AddressId;
        private System.Guid _UserId;
        private System.Nullable<bool> _Mark;

        public Address()
        {
        }

        [Column(Storage="_AddressId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid AddressId
        {
            get
            {
                return this._AddressId;
            }
            set
            {
                if (this._AddressId != value)
                {
                    this._AddressId = value;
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
        /// A nullable bit, so Mark has three states: true, false, and null when the column is
        /// empty. Callers testing it must handle the null case.
        /// </summary>
        [Column(Storage="_Mark", DbType="Bit")]
        public System.Nullable<bool> Mark
        {
            get
            {
                return this._Mark;
            }
            set
            {
                if (this._Mark != value)
                {
                    this._Mark = value;
                }
            }
        }
    }
}
