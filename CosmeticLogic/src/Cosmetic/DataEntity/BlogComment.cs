/*
 * Maps dbo.BlogComment for LINQ to SQL: a Guid key, the BlogId of its blog and a required creation
 * time. BlogId is a plain column with no association, so a blog's comments are read by filtering
 * on it.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.BlogComment")]
    public class BlogComment
    {
        private System.Guid _BlogCommentId;
        private System.Guid _BlogId;
        private System.DateTime _CreateTime;

        public BlogComment()
        {
        }

        [Column(Storage="_BlogCommentId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid BlogCommentId
        {
            get
            {
                return this._BlogCommentId;
            }
            set
            {
                if (this._BlogCommentId != value)
                {
                    this._BlogCommentId = value;
                }
            }
        }

        [Column(Storage="_BlogId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid BlogId
        {
            get
            {
                return this._BlogId;
            }
            set
            {
                if (this._BlogId != value)
                {
                    this._BlogId = value;
                }
            }
        }

        /// <summary>
        /// Must be set before insert, because DateTime's default value is below SQL Server's
        /// datetime range and makes the insert fail.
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
    }
}
