/*
 * Maps a dbo.Topic row: a titled thread in a forum, started by a user, with a state category and
 * creation and last-update times. It reaches its author through the User association, which is
 * kept in step with UserId, and its replies through Posts, the Post rows that share its TopicId.
 * ForumId and TopicStateCategoryId are plain Guid columns without associations.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.Topic")]
    public class Topic
    {
        private System.Guid _TopicId;
        private System.Guid _ForumId;
        private System.Guid _UserId;
        private System.Guid _TopicStateCategoryId;
        private string _Title;
        private System.DateTime _CreateTime;
        private System.DateTime _LastUpdateTime;
        /// <summary>
        /// _User holds the loaded author, while its key is kept separately in _UserId. The User
        /// setter keeps the two together.
        /// </summary>
        private EntityRef<User> _User;
        private EntitySet<Post> _Posts;

        public Topic()
        {
            // Building the set up front means Posts never returns null, so replies can be added to
            // a brand-new topic before it is saved.
            this._Posts = new EntitySet<Post>();
        }

        /// <summary>
        /// The key is caller-assigned; the database does not generate TopicId, so set a new Guid
        /// before inserting.
        /// </summary>
        [Column(Storage="_TopicId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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

        [Column(Storage="_ForumId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ForumId
        {
            get
            {
                return this._ForumId;
            }
            set
            {
                if (this._ForumId != value)
                {
                    this._ForumId = value;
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

        [Column(Storage="_TopicStateCategoryId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid TopicStateCategoryId
        {
            get
            {
                return this._TopicStateCategoryId;
            }
            set
            {
                if (this._TopicStateCategoryId != value)
                {
                    this._TopicStateCategoryId = value;
                }
            }
        }

        /// <summary>
        /// NVarChar(100) NOT NULL: a null Title, or one longer than 100 characters, fails when the
        /// row is submitted.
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
        /// Nothing in this class changes LastUpdateTime when Posts or Title change, so callers set
        /// it themselves. Like CreateTime, it must not stay at default(DateTime), which lies
        /// outside the SQL datetime range.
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

        [Association(Storage="_User", ThisKey="UserId", OtherKey="UserId", IsForeignKey=true)]
        public User User
        {
            get
            {
                return this._User.Entity;
            }
            set
            {
                this._User.Entity = value;
                // When a user is given, its UserId is written straight into _UserId, bypassing the
                // UserId setter, so the foreign key saved with the row matches the entity. When
                // null is given, the loaded author is cleared but _UserId keeps its previous
                // value.
                if (value != null)
                {
                    this._UserId = value.UserId;
                }
            }
        }

        [Association(Storage="_Posts", ThisKey="TopicId", OtherKey="TopicId")]
        public EntitySet<Post> Posts
        {
            get
            {
                return this._Posts;
            }
            set
            {
                // Assign replaces the contents of the existing set with the given posts; the
                // _Posts object itself stays the same.
                this._Posts.Assign(value);
            }
        }
    }
}
