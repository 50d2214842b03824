/*
 * Maps dbo.helpclass rows for LINQ to SQL as an identity key and a classname string; each setter
 * skips the assignment when the new value equals the current one.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.helpclass")]
    public class helpclass
    {
        private int _id;
        private string _classname;

        public helpclass()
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
        /// Nullable NVarChar(50): null round-trips as NULL, while a string over 50 characters makes
        /// the submit fail.
        /// </summary>
        [Column(Storage="_classname", DbType="NVarChar(50)")]
        public string classname
        {
            get
            {
                return this._classname;
            }
            set
            {
                if (this._classname != value)
                {
                    this._classname = value;
                }
            }
        }
    }
}
