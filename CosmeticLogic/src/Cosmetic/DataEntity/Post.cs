/*
 * Maps one row of dbo.Post for LINQ to SQL: a post keyed by its own Guid and tied to a topic Guid
 * and a user Guid. It also holds a required title, content of unbounded length, and creation and
 * last-update times. No column is database-generated, so every value, including the key, must be
 * filled in before insert. Storage names the private fields, so rows read by LINQ to SQL bypass
 * the setters. For updates, every column except Content takes part in the optimistic concurrency
 * check.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.Post")]
    public class Post
    {
        private System.Guid _PostId;
        private System.Guid _TopicId;
        private System.Guid _UserId;
        private string _Title;
        private string _Content;
        private System.DateTime _CreateTime;
        private System.DateTime _LastUpdateTime;

        public Post()
        {
        }

        /// <summary>
        /// PostId is the key but is not IsDbGenerated, so the caller must assign a unique Guid, for
        /// example from Guid.NewGuid(). Two new posts left at the default Guid would share a key,
        /// and the second insert would fail.
        /// </summary>
        [Column(Storage="_PostId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid PostId
        {
            get
            {
                return this._PostId;
            }
            set
            {
                if (this._PostId != value)
                {
                    this._PostId = value;
                }
            }
        }

        /// <summary>
        /// TopicId and UserId are NOT NULL Guids, so each post carries exactly one topic and one
        /// user value.
        /// </summary>
        [Column(Storage="_TopicId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid TopicId
        {
            get
            {
                return this._TopicId;
            }
            set
            {
                if (this._TopicId != value)
                {
                    this._TopicId = value;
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
        /// CanBeNull=false tells LINQ to SQL that Title is required, matching the NOT NULL column.
        /// The title holds at most 100 characters.
        /// </summary>
        [Column(Storage="_Title", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                if (this._Title != value)
                {
                    this._Title = value;
                }
            }
        }

        /// <summary>
        /// UpdateCheck.Never leaves Content out of the WHERE clause LINQ to SQL builds to detect
        /// conflicting updates and deletes, because SQL Server cannot compare NText values with =.
        /// A change someone else makes to Content alone is therefore not reported as a conflict.
        /// </summary>
        [Column(Storage="_Content", DbType="NText", UpdateCheck=UpdateCheck.Never)]
        public string Content
        {
            get
            {
                return this._Content;
            }
            set
            {
                if (this._Content != value)
                {
                    this._Content = value;
                }
            }
        }

        /// <summary>
        /// The default DateTime is below SQL Server's datetime minimum of 1753, so CreateTime must
        /// be set before insert.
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

        /// <summary>
        /// LastUpdateTime is also NOT NULL DateTime and needs a real date on insert, just as
        /// CreateTime does.
        /// </summary>
        [Column(Storage="_LastUpdateTime", DbType="DateTime NOT NULL")]
        public System.DateTime LastUpdateTime
        {
            get
            {
                return this._LastUpdateTime;
            }
            set
            {
                if (this._LastUpdateTime != value)
                {
                    this._LastUpdateTime = value;
                }
            }
        }
    }
}
