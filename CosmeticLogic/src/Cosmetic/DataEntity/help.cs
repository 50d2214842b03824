/*
 * Maps dbo.help rows for LINQ to SQL: a server-generated integer key, an integer classid, a title
 * and an NText body. The DataContext fills the private fields through their Storage names and
 * tracks edits by comparing with the values it loaded, using the non-NText columns as the
 * concurrency check on update.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.help")]
    public class help
    {
        private int _id;
        private int _classid;
        private string _title;
        private string _contents;

        public help()
        {
        }

        /// <summary>
        /// The key is excluded from the INSERT and read back into _id afterwards because of
        /// IsDbGenerated and AutoSync.OnInsert.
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
        /// No association is mapped, so linking this value to any other table is left to the
        /// queries.
        /// </summary>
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

        [Column(Storage="_title", DbType="NVarChar(100)")]
        public string title
        {
            get
            {
                return this._title;
            }
            set
            {
                if (this._title != value)
                {
                    this._title = value;
                }
            }
        }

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
    }
}
