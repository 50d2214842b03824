/*
 * Maps dbo.BusinessInfo for LINQ to SQL, pairing a UserId with an optional BusinessNo of up to 50
 * characters.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.BusinessInfo")]
    public class BusinessInfo
    {
        private System.Guid _UserId;
        private string _BusinessNo;

        public BusinessInfo()
        {
        }

        /// <summary>
        /// UserId is the primary key, so each user has at most one BusinessInfo row, and inserting
        /// a second one for the same user fails.
        /// </summary>
        [Column(Storage="_UserId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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

        [Column(Storage="_BusinessNo", DbType="NVarChar(50)")]
        public string BusinessNo
        {
            get
            {
                return this._BusinessNo;
            }
            set
            {
                if (this._BusinessNo != value)
                {
                    this._BusinessNo = value;
                }
            }
        }
    }
}
