/*
 * Maps a dbo.User row by its caller-assigned Guid UserId, with one optional tel column of up to 50
 * characters. Topic points here through its UserId column and User association.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.User")]
    public class User
    {
        private System.Guid _UserId;
        private string _tel;

        public User()
        {
        }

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

        /// <summary>
        /// Nullable NVarChar(50): null is stored as NULL, and a value longer than 50 characters
        /// fails when submitted.
        /// </summary>
        [Column(Storage="_tel", DbType="NVarChar(50)")]
        public string tel
        {
            get
            {
                return this._tel;
            }
            set
            {
                if (this._tel != value)
                {
                    this._tel = value;
                }
            }
        }
    }
}
