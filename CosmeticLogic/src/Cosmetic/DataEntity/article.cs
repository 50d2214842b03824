/*
 * Holds one dbo.article row for LINQ to SQL, which fills the private fields named by Storage
 * directly and, since the class raises no change events, finds edits by comparing against a
 * snapshot taken at load; on SubmitChanges every column except contents is checked in the UPDATE's
 * WHERE clause for concurrency.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.article")]
    public class article
    {
        private int _id;
        private int _classid;
        private string _tilte;
        private string _contents;
        private System.DateTime _createTime;
        private int _count;

        public article()
        {
        }

        /// <summary>
        /// Identity column: the server picks the key, and AutoSync.OnInsert copies it back into _id
        /// after SubmitChanges inserts the row.
        /// </summary>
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

        [Column(Storage="_classid", DbType="Int NOT NULL")]
        public int classid
        {
            get
            {
                return this._classid;
            }
            set
            {
                if (this._classid != value)
                {
                    this._classid = value;
                }
            }
        }

        [Column(Storage="_tilte", DbType="NVarChar(100)")]
        public string tilte
        {
            get
            {
                return this._tilte;
            }
            set
            {
                if (this._tilte != value)
                {
                    this._tilte = value;
                }
            }
        }

        /// <summary>
        /// NText cannot be compared in SQL, so UpdateCheck.Never keeps this column out of the
        /// concurrency check.
        /// </summary>
        [Column(Storage="_contents", DbType="NText", UpdateCheck=UpdateCheck.Never)]
        public string contents
        {
            get
            {
                return this._contents;
            }
            set
            {
                if (this._contents != value)
                {
                    this._contents = value;
                }
            }
        }

        /// <summary>
        /// Left unset, this holds DateTime.MinValue (year 1), below the SQL Server datetime floor
        /// of 1753, so the insert fails.
        /// </summary>
        [Column(Storage="_createTime", DbType="DateTime NOT NULL")]
        public System.DateTime createTime
        {
            get
            {
                return this._createTime;
            }
            set
            {
                if (this._createTime != value)
                {
                    this._createTime = value;
                }
            }
        }

        /// <summary>
        /// Int NOT NULL with no generation, so a new row gets whatever the caller set, or 0 if
        /// nothing was set.
        /// </summary>
        [Column(Storage="_count", DbType="Int NOT NULL")]
        public int count
        {
            get
            {
                return this._count;
            }
            set
            {
                if (this._count != value)
                {
                    this._count = value;
                }
            }
        }
    }
}
