/*
 * Maps dbo.Category for LINQ to SQL as a tree: every row names a parent through SupCategoryId, and
 * SupCategory reads the Category whose CategoryId matches. Blog.BlogCategory points into this same
 * table. The parent reference has only a getter, so a parent is changed by setting SupCategoryId,
 * while LINQ to SQL fills the reference through its Storage field.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.Category")]
    public class Category
    {
        private System.Guid _CategoryId;
        private string _Name;
        private int _Index;
        /// <summary>
        /// A required column, so each category row holds some parent id. SupCategory returns null
        /// when no row has that CategoryId.
        /// </summary>
        private System.Guid _SupCategoryId;
        private System.DateTime _CreateTime;
        private int _count;
        private EntityRef<Category> _SupCategory;

        public Category()
        {
        }

        [Column(Storage="_CategoryId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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

        [Column(Storage="_Name", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                if (this._Name != value)
                {
                    this._Name = value;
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

        [Column(Storage="_SupCategoryId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid SupCategoryId
        {
            get
            {
                return this._SupCategoryId;
            }
            set
            {
                if (this._SupCategoryId != value)
                {
                    this._SupCategoryId = value;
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
        /// The property carries no Name in its Column attribute, so it maps to a column called
        /// count, read and written through _count.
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

        /// <summary>
        /// ThisKey on this row joins to OtherKey on the parent. For example, a row whose
        /// SupCategoryId is X returns the Category whose CategoryId is X, fetched on first read.
        /// </summary>
        [Association(Storage="_SupCategory", ThisKey="SupCategoryId", OtherKey="CategoryId", IsForeignKey=true)]
        public Category SupCategory
        {
            // With no setter, LINQ to SQL writes _SupCategory directly. Code that moves a category
            // to another parent changes SupCategoryId instead.
            get
            {
                return this._SupCategory.Entity;
            }
        }
    }
}
