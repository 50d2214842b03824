/*
 * Maps dbo.CommentTag, a link table whose rows pair one CommentId with one TagId, and exposes the
 * Comment and Tag objects those keys point to. Both key columns are marked IsPrimaryKey, so the
 * pair together identifies a row, and one comment can carry many tags.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.CommentTag")]
    public class CommentTag
    {
        private System.Guid _CommentId;
        private System.Guid _TagId;
        private EntityRef<Comment> _Comment;
        private EntityRef<Tag> _Tag;

        public CommentTag()
        {
        }

        [Column(Storage="_CommentId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid CommentId
        {
            get
            {
                return this._CommentId;
            }
            set
            {
                if (this._CommentId != value)
                {
                    this._CommentId = value;
                }
            }
        }

        [Column(Storage="_TagId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid TagId
        {
            get
            {
                return this._TagId;
            }
            set
            {
                if (this._TagId != value)
                {
                    this._TagId = value;
                }
            }
        }

        /// <summary>
        /// Read-only navigation: the link is changed by setting CommentId. The EntityRef loads the
        /// matching Comment on first access when the DataContext allows deferred loading.
        /// </summary>
        [Association(Storage="_Comment", ThisKey="CommentId", OtherKey="CommentId", IsForeignKey=true)]
        public Comment Comment
        {
            get
            {
                return this._Comment.Entity;
            }
        }

        [Association(Storage="_Tag", ThisKey="TagId", OtherKey="TagId", IsForeignKey=true)]
        public Tag Tag
        {
            get
            {
                return this._Tag.Entity;
            }
        }
    }
}
