/*
 * Maps dbo.articleclass rows for LINQ to SQL as an identity key plus a name; the setters only
 * store a new value when it differs, and change tracking works by comparing against the values
 * read at load time.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.articleclass")]
    public class articleclass
    {
        private int _id;
        private string _name;

        public articleclass()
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
        /// Nullable NVarChar(50); a longer name makes SubmitChanges fail at the server.
        /// </summary>
        [Column(Storage="_name", DbType="NVarChar(50)")]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                if (this._name != value)
                {
                    this._name = value;
                }
            }
        }
    }
}
