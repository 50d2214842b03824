/*
 * Maps dbo.liuyan rows for LINQ to SQL: an identity key, the Guid useid, two NVarChar(1000) text
 * columns and a creation time. The DataContext materializes rows into the private fields and,
 * lacking change events, compares properties with the loaded values to build updates whose WHERE
 * clause checks every column.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.liuyan")]
    public class liuyan
    {
        private int _id;
        private System.Guid _useid;
        private string _contents;
        private string _fucontents;
        private System.DateTime _creattime;

        public liuyan()
        {
        }

        /// <summary>
        /// Set by the server; AutoSync.OnInsert refreshes _id after the insert so the new row can
        /// be found by key.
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

        /// <summary>
        /// UniqueIdentifier NOT NULL with no association, so the value is stored as given and
        /// nothing here checks that it matches another row.
        /// </summary>
        [Column(Storage="_useid", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid useid
        {
            get
            {
                return this._useid;
            }
            set
            {
                if (this._useid != value)
                {
                    this._useid = value;
                }
            }
        }

        [Column(Storage="_contents", DbType="NVarChar(1000)")]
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
        /// Nullable and separate from contents; a row may carry contents while fucontents is still
        /// null.
        /// </summary>
        [Column(Storage="_fucontents", DbType="NVarChar(1000)")]
        public string fucontents
        {
            get
            {
                return this._fucontents;
            }
            set
            {
                if (this._fucontents != value)
                {
                    this._fucontents = value;
                }
            }
        }

        [Column(Storage="_creattime", DbType="DateTime NOT NULL")]
        public System.DateTime creattime
        {
            get
            {
                return this._creattime;
            }
            set
            {
                if (this._creattime != value)
                {
                    this._creattime = value;
                }
            }
        }
    }
}
