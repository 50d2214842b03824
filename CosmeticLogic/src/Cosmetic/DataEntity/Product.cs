/*
 * Maps one row of dbo.Product for LINQ to SQL and links it to related rows. Its Comments and
 * ProductFits are the rows that share its ProductId, and ProductCategory is the Category whose
 * CategoryId equals its ProductCategoryId. The scalar columns hold names, a code, prices, a weight
 * and optional decimals, all read and written through private Storage fields. The constructor
 * creates both EntitySets, and the ProductFits set stamps this product's ProductId on each fit as
 * it is added. ProductId should therefore be set before any fits are added. The category reference
 * has no setter and changes only through ProductCategoryId.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.Product")]
    public class Product
    {
        private System.Guid _ProductId;
        private System.Guid _ProductSeriesId;
        private string _Name;
        private string _PictureUrl;
        private System.Guid _BrandId;
        private System.Guid _ProductCategoryId;
        private string _ProductCode;
        private System.DateTime _CreateTime;
        private decimal _Price;
        private System.Nullable<decimal> _eprice;
        private System.Nullable<decimal> _coefficient;
        private int _weight;
        private System.Nullable<decimal> _Integral;
        /// <summary>
        /// Both EntitySet fields are created in the constructor. A Product loaded by a DataContext
        /// has their contents supplied through the associations below.
        /// </summary>
        private EntitySet<Comment> _Comments;
        private EntitySet<ProductFit> _ProductFits;
        /// <summary>
        /// EntityRef is a struct that the constructor does not assign. For a Product built with new
        /// and never attached, its Entity stays null. A loaded Product gets a source that can fetch
        /// the Category when first accessed.
        /// </summary>
        private EntityRef<Category> _ProductCategory;

        public Product()
        {
            // Comments is created without add or remove callbacks, so adding a Comment here
            // changes nothing on the Comment itself.
            this._Comments = new EntitySet<Comment>();
            // The add callback writes this.ProductId into each fit at the moment it is added, and
            // the remove callback is null. The value is read at add time, not at save. A fit added
            // before the product's ProductId is changed keeps whatever ProductId the product had
            // then.
            this._ProductFits = new EntitySet<ProductFit>(theFit => theFit.ProductId = this.ProductId, null);
        }

        /// <summary>
        /// ProductId is the key and is not database-generated, so the caller assigns it. It is also
        /// ThisKey for both EntitySets, so it should be fixed before related rows are attached.
        /// </summary>
        [Column(Storage="_ProductId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ProductId
        {
            get
            {
                return this._ProductId;
            }
            set
            {
                if (this._ProductId != value)
                {
                    this._ProductId = value;
                }
            }
        }

        [Column(Storage="_ProductSeriesId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ProductSeriesId
        {
            get
            {
                return this._ProductSeriesId;
            }
            set
            {
                if (this._ProductSeriesId != value)
                {
                    this._ProductSeriesId = value;
                }
            }
        }

        /// <summary>
        /// Name and PictureUrl carry CanBeNull=false to match their NOT NULL columns, so both must
        /// hold a string before insert. Name fits 50 characters and PictureUrl 200.
        /// </summary>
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

        [Column(Storage="_PictureUrl", DbType="NVarChar(200) NOT NULL", CanBeNull=false)]
        public string PictureUrl
        {
            get
            {
                return this._PictureUrl;
            }
            set
            {
                if (this._PictureUrl != value)
                {
                    this._PictureUrl = value;
                }
            }
        }

        /// <summary>
        /// BrandId and ProductCategoryId are NOT NULL Guids. Only ProductCategoryId is tied to an
        /// association in this class.
        /// </summary>
        [Column(Storage="_BrandId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid BrandId
        {
            get
            {
                return this._BrandId;
            }
            set
            {
                if (this._BrandId != value)
                {
                    this._BrandId = value;
                }
            }
        }

        [Column(Storage="_ProductCategoryId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ProductCategoryId
        {
            get
            {
                return this._ProductCategoryId;
            }
            set
            {
                if (this._ProductCategoryId != value)
                {
                    this._ProductCategoryId = value;
                }
            }
        }

        /// <summary>
        /// ProductCode is nullable and at most six characters.
        /// </summary>
        [Column(Storage="_ProductCode", DbType="NVarChar(6)")]
        public string ProductCode
        {
            get
            {
                return this._ProductCode;
            }
            set
            {
                if (this._ProductCode != value)
                {
                    this._ProductCode = value;
                }
            }
        }

        /// <summary>
        /// CreateTime must be set before insert, because the default DateTime is below the range of
        /// SQL Server's datetime type.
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
        /// Price is a required Decimal(18,2). eprice below has the same scale but is nullable, so a
        /// product may have no eprice.
        /// </summary>
        [Column(Storage="_Price", DbType="Decimal(18,2) NOT NULL")]
        public decimal Price
        {
            get
            {
                return this._Price;
            }
            set
            {
                if (this._Price != value)
                {
                    this._Price = value;
                }
            }
        }

        [Column(Storage="_eprice", DbType="Decimal(18,2)")]
        public System.Nullable<decimal> eprice
        {
            get
            {
                return this._eprice;
            }
            set
            {
                if (this._eprice != value)
                {
                    this._eprice = value;
                }
            }
        }

        /// <summary>
        /// coefficient keeps one decimal place (Decimal(18,1)), so 1.25 cannot be stored exactly;
        /// null is allowed.
        /// </summary>
        [Column(Storage="_coefficient", DbType="Decimal(18,1)")]
        public System.Nullable<decimal> coefficient
        {
            get
            {
                return this._coefficient;
            }
            set
            {
                if (this._coefficient != value)
                {
                    this._coefficient = value;
                }
            }
        }

        /// <summary>
        /// weight is Int NOT NULL, so an unset weight is saved as 0.
        /// </summary>
        [Column(Storage="_weight", DbType="Int NOT NULL")]
        public int weight
        {
            get
            {
                return this._weight;
            }
            set
            {
                if (this._weight != value)
                {
                    this._weight = value;
                }
            }
        }

        /// <summary>
        /// Integral is Decimal(18,0), which keeps whole numbers only, so a value such as 2.5 is not
        /// stored as given; null is allowed.
        /// </summary>
        [Column(Storage="_Integral", DbType="Decimal(18,0)")]
        public System.Nullable<decimal> Integral
        {
            get
            {
                return this._Integral;
            }
            set
            {
                if (this._Integral != value)
                {
                    this._Integral = value;
                }
            }
        }

        /// <summary>
        /// Comments relate by ProductId on both sides. The property has no setter, so callers
        /// change the set's contents instead of replacing the set.
        /// </summary>
        [Association(Storage="_Comments", ThisKey="ProductId", OtherKey="ProductId")]
        public EntitySet<Comment> Comments
        {
            get
            {
                return this._Comments;
            }
        }

        /// <summary>
        /// Uses the same key pairing as Comments, but adding through this set also assigns each
        /// fit's ProductId by way of the constructor's callback.
        /// </summary>
        [Association(Storage="_ProductFits", ThisKey="ProductId", OtherKey="ProductId")]
        public EntitySet<ProductFit> ProductFits
        {
            get
            {
                return this._ProductFits;
            }
        }

        /// <summary>
        /// IsForeignKey marks ProductCategoryId as the column that references Category.CategoryId.
        /// With only a getter here, moving a product to another category means setting
        /// ProductCategoryId.
        /// </summary>
        [Association(Storage="_ProductCategory", ThisKey="ProductCategoryId", OtherKey="CategoryId", IsForeignKey=true)]
        public Category ProductCategory
        {
            get
            {
                // Returns the Category held by the EntityRef. For a loaded Product this may run a
                // query on first access; for an unattached new Product it returns null.
                return this._ProductCategory.Entity;
            }
        }
    }
}
