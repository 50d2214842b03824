/*
 * Maps dbo.ElecSubscribe rows for LINQ to SQL; each row is an email address with an optional user
 * Guid and a creation time. Both Email and UserId accept NULL, so a row may carry either, both or,
 * as far as this mapping goes, neither.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.ElecSubscribe")]
    public class ElecSubscribe
    {
        private System.Guid _Id;
        private string _Email;
        private System.Nullable<System.Guid> _UserId;
        private System.DateTime _CreateTime;

        public ElecSubscribe()
        {
        }

        /// <summary>
        /// Caller-assigned Guid key that the database does not generate. Rows are identified by
        /// this Id only, not by Email.
        /// </summary>
        [Column(Storage="_Id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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

        /// <summary>
        /// Up to 100 characters. Longer text is not trimmed here, and the database rejects the
        /// write.
        /// </summary>
        [Column(Storage="_Email", DbType="NVarChar(100)")]
        public string Email
        {
            get
            {
                return this._Email;
            }
            set
            {
                if (this._Email != value)
                {
                    this._Email = value;
                }
            }
        }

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

        /// <summary>
        /// Required column. An unset DateTime.MinValue is outside the SQL Server datetime range, so
        /// it must be set before insert.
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
