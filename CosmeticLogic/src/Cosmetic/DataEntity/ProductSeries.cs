/*
 * Maps a dbo.ProductSeries row: a named series under a brand, with the Product rows sharing its
 * ProductSeriesId exposed as a one-to-many set. The database does not generate the Guid key, so
 * callers assign ProductSeriesId before inserting.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.ProductSeries")]
    public class ProductSeries
    {
        private System.Guid _ProductSeriesId;
        private string _Name;
        private System.Guid _BrandId;
        private EntitySet<Product> _Products;

        public ProductSeries()
        {
            // Creating the set here means Products is never null, even on an object that was never
            // loaded from the database.
            this._Products = new EntitySet<Product>();
        }

        [Column(Storage="_ProductSeriesId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
        /// NOT NULL with CanBeNull=false and a 50-character limit mean a null Name, or one longer
        /// than 50 characters, fails when the row is submitted.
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

        [Association(Storage="_Products", ThisKey="ProductSeriesId", OtherKey="ProductSeriesId")]
        public EntitySet<Product> Products
        {
            get
            {
                return this._Products;
            }
            set
            {
                // Assign replaces the set's contents with the given items instead of swapping the
                // collection object, so references already held to Products stay valid.
                this._Products.Assign(value);
            }
        }
    }
}
