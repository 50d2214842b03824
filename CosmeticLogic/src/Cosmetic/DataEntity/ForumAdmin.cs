/*
 * Maps dbo.ForumAdmin rows, each linking one UserId to one ForumId, with its own key and a
 * creation time. Forum.ForumAdmins loads these rows by matching ForumId.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.ForumAdmin")]
    public class ForumAdmin
    {
        private System.Guid _ForumAdminId;
        private System.Guid _ForumId;
        private System.Guid _UserId;
        private System.DateTime _CreateTime;

        public ForumAdmin()
        {
        }

        /// <summary>
        /// The row's own Guid key, assigned by the caller. The same UserId and ForumId pair can
        /// therefore occur in more than one row.
        /// </summary>
        [Column(Storage="_ForumAdminId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ForumAdminId
        {
            get
            {
                return this._ForumAdminId;
            }
            set
            {
                if (this._ForumAdminId != value)
                {
                    this._ForumAdminId = value;
                }
            }
        }

        /// <summary>
        /// Join column for Forum.ForumAdmins. Changing it moves the row into another forum's set on
        /// the next load. This class holds no reference back to Forum.
        /// </summary>
        [Column(Storage="_ForumId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ForumId
        {
            get
            {
                return this._ForumId;
            }
            set
            {
                if (this._ForumId != value)
                {
                    this._ForumId = value;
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
        /// Required column. Left at DateTime.MinValue, it is outside the SQL Server range and the
        /// insert fails.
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
