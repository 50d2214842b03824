/*
 * Maps dbo.Forum rows together with their child rows. Each Forum has a key, a title and an Index
 * number, plus two EntitySet collections holding the Topic and ForumAdmin rows whose ForumId
 * equals this ForumId. The constructor creates both sets so they are never null. LINQ to SQL
 * loading and the Assign calls in the setters both depend on that.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.Forum")]
    public class Forum
    {
        private System.Guid _ForumId;
        private string _Title;
        private int _Index;
        private EntitySet<Topic> _Topics;
        private EntitySet<ForumAdmin> _ForumAdmins;

        public Forum()
        {
            this._ForumAdmins = new EntitySet<ForumAdmin>();
            this._Topics = new EntitySet<Topic>();
        }

        [Column(Storage="_ForumId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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

        /// <summary>
        /// NOT NULL with CanBeNull=false, so the database refuses a null Title. The text is limited
        /// to 50 characters.
        /// </summary>
        [Column(Storage="_Title", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_Index", DbType="Int NOT NULL")]
        public int Index
        {
            get
            {
                return this._Index;
            }
            set
            {
                if (this._Index != value)
                {
                    this._Index = value;
                }
            }
        }

        /// <summary>
        /// One-to-many link without IsForeignKey, so Forum is the parent side. The set is filled
        /// from Topic rows that match ForumId. The setter copies the given items into the existing
        /// set with Assign rather than swapping out the instance that LINQ to SQL tracks.
        /// </summary>
        [Association(Storage="_Topics", ThisKey="ForumId", OtherKey="ForumId")]
        public EntitySet<Topic> Topics
        {
            get
            {
                return this._Topics;
            }
            set
            {
                this._Topics.Assign(value);
            }
        }

        [Association(Storage="_ForumAdmins", ThisKey="ForumId", OtherKey="ForumId")]
        public EntitySet<ForumAdmin> ForumAdmins
        {
            get
            {
                return this._ForumAdmins;
            }
            set
            {
                this._ForumAdmins.Assign(value);
            }
        }
    }
}
