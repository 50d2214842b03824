/*
 * Maps dbo.news rows for LINQ to SQL under a caller-supplied Guid key, with a title, an NText
 * body, a Guid newCategoryId, an int classid and a creation time. The DataContext fills the
 * private fields directly and, since the class raises no change events, compares against the
 * loaded values to decide what to update.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.news")]
    public class news
    {
        private System.Guid _newid;
        private string _title;
        private string _contents;
        private System.Guid _newCategoryId;
        private int _classid;
        private System.DateTime _createTime;

        public news()
        {
        }

        /// <summary>
        /// The key is not generated by the database, so assign a new Guid before inserting; a
        /// repeated value makes SubmitChanges fail on the primary key.
        /// </summary>
        [Column(Storage="_newid", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid newid
        {
            get
            {
                return this._newid;
            }
            set
            {
                if (this._newid != value)
                {
                    this._newid = value;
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

        /// <summary>
        /// UpdateCheck.Never keeps the NText body out of the UPDATE's WHERE clause, because SQL
        /// Server cannot compare NText values.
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
        /// Neither newCategoryId nor classid has an association mapped, so both are stored as
        /// given.
        /// </summary>
        [Column(Storage="_newCategoryId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid newCategoryId
        {
            get
            {
                return this._newCategoryId;
            }
            set
            {
                if (this._newCategoryId != value)
                {
                    this._newCategoryId = value;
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

        /// <summary>
        /// An unset DateTime is year 1, outside SQL Server's datetime range starting at 1753, so
        /// the insert fails unless the time is set.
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
    }
}
