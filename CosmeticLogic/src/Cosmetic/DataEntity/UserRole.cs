/*
 * Maps a dbo.UserRole row that assigns one role category to one user. The key is UserRoleId rather
 * than UserId, so the mapping itself allows several rows for one user. No associations are
 * declared, so the user and the role category are found by querying on UserId and RoleCategoryId.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.UserRole")]
    public class UserRole
    {
        private System.Guid _UserRoleId;
        private System.Guid _UserId;
        private System.Guid _RoleCategoryId;

        public UserRole()
        {
        }

        /// <summary>
        /// The key is caller-assigned: set a new Guid before inserting, because the database does
        /// not generate it.
        /// </summary>
        [Column(Storage="_UserRoleId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid UserRoleId
        {
            get
            {
                return this._UserRoleId;
            }
            set
            {
                if (this._UserRoleId != value)
                {
                    this._UserRoleId = value;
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

        [Column(Storage="_RoleCategoryId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid RoleCategoryId
        {
            get
            {
                return this._RoleCategoryId;
            }
            set
            {
                if (this._RoleCategoryId != value)
                {
                    this._RoleCategoryId = value;
                }
            }
        }
    }
}
