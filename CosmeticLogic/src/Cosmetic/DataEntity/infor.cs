/*
 * Maps dbo.infor rows for LINQ to SQL: a server-generated key plus two optional text columns, tel
 * and email. The context writes the private fields directly and detects edits by comparing every
 * column against the values it loaded.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.infor")]
    public class infor
    {
        private int _id;
        private string _tel;
        private string _email;

        public infor()
        {
        }

        [Column(Storage="_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int id
        {
            get
            {
                return this._id;
            }
            set
            {
                if (this._id != value)
                {
                    this._id = value;
                }
            }
        }

        /// <summary>
        /// No format is enforced here; any string up to 50 characters, or null, is accepted.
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

        /// <summary>
        /// Allows up to 100 characters, twice the limit of tel.
        /// </summary>
        [Column(Storage="_email", DbType="NVarChar(100)")]
        public string email
        {
            get
            {
                return this._email;
            }
            set
            {
                if (this._email != value)
                {
                    this._email = value;
                }
            }
        }
    }
}
