/*
 * Maps dbo.OrderInfo rows holding a user identifier, a text order number and a creation time. No
 * column is marked as primary key, so LINQ to SQL can query this table but rejects inserts,
 * updates and deletes made through it. It also keeps no single object per row.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.OrderInfo")]
    public class OrderInfo
    {
        private System.Guid _UserId;
        private string _OrderNum;
        private System.DateTime _CreateTime;

        public OrderInfo()
        {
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
        /// Optional text of up to 50 characters, so rows read back may carry null here.
        /// </summary>
        [Column(Storage="_OrderNum", DbType="NVarChar(50)")]
        public string OrderNum
        {
            get
            {
                return this._OrderNum;
            }
            set
            {
                if (this._OrderNum != value)
                {
                    this._OrderNum = value;
                }
            }
        }

        /// <summary>
        /// A required DateTime, so rows read back always carry a value here.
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
