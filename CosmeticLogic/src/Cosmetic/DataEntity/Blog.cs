/*
 * Maps dbo.Blog for LINQ to SQL and links each blog to the Category row whose CategoryId equals
 * its BlogCategoryId. BlogCategory reads that row through an EntityRef, and assigning it copies
 * the category's key back into BlogCategoryId, so key and reference stay in step when set this
 * way. The separate CategoryId column takes no part in that link.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.Blog")]
    public class Blog
    {
        private System.Guid _BlogId;
        private System.Guid _CategoryId;
        private System.Guid _BlogCategoryId;
        private System.DateTime _CreateTime;
        /// <summary>
        /// Left at its default value; LINQ to SQL fills it when a blog is loaded, so that
        /// BlogCategory can fetch the category on first read.
        /// </summary>
        private EntityRef<Category> _BlogCategory;

        public Blog()
        {
        }

        [Column(Storage="_BlogId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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

        [Column(Storage="_CategoryId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid CategoryId
        {
            get
            {
                return this._CategoryId;
            }
            set
            {
                if (this._CategoryId != value)
                {
                    this._CategoryId = value;
                }
            }
        }

        [Column(Storage="_BlogCategoryId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid BlogCategoryId
        {
            get
            {
                return this._BlogCategoryId;
            }
            set
            {
                if (this._BlogCategoryId != value)
                {
                    this._BlogCategoryId = value;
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

        [Association(Storage="_BlogCategory", ThisKey="BlogCategoryId", OtherKey="CategoryId", IsForeignKey=true)]
        public Category BlogCategory
        {
            get
            {
                return this._BlogCategory.Entity;
            }
            set
            {
                this._BlogCategory.Entity = value;
                // Example: assigning a Category whose CategoryId is X sets BlogCategoryId to X and
                // leaves CategoryId as it was. Assigning null clears the reference but keeps the
                // old BlogCategoryId.
                if (value != null)
                {
                    this._BlogCategoryId = value.CategoryId;
                }
            }
        }
    }
}
