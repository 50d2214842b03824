/*
 * Maps dbo.Brand for LINQ to SQL and gives each brand the ProductSeries rows whose BrandId equals
 * its own. Name and EnglishName are required and ChineseName is optional. BrandAreaCategoryId is a
 * required Guid column with no association declared. The series collection starts empty in the
 * constructor; for a brand that comes from a query, LINQ to SQL loads it on first enumeration.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.Brand")]
    public class Brand
    {
        private System.Guid _BrandId;
        private string _Name;
        private string _EnglishName;
        private string _ChineseName;
        private System.Guid _BrandAreaCategoryId;
        private EntitySet<ProductSeries> _ProductSeries;

        public Brand()
        {
            // Created here so that ProductSeries is never null, even on a Brand built in code and
            // never loaded.
            this._ProductSeries = new EntitySet<ProductSeries>();
        }

        [Column(Storage="_BrandId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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

        /// <summary>
        /// CanBeNull=false matches the NOT NULL column, so a Brand inserted with a null Name fails
        /// on insert; EnglishName follows the same rule.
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

        [Column(Storage="_EnglishName", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string EnglishName
        {
            get
            {
                return this._EnglishName;
            }
            set
            {
                if (this._EnglishName != value)
                {
                    this._EnglishName = value;
                }
            }
        }

        [Column(Storage="_ChineseName", DbType="NVarChar(50)")]
        public string ChineseName
        {
            get
            {
                return this._ChineseName;
            }
            set
            {
                if (this._ChineseName != value)
                {
                    this._ChineseName = value;
                }
            }
        }

        [Column(Storage="_BrandAreaCategoryId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid BrandAreaCategoryId
        {
            get
            {
                return this._BrandAreaCategoryId;
            }
            set
            {
                if (this._BrandAreaCategoryId != value)
                {
                    this._BrandAreaCategoryId = value;
                }
            }
        }

        [Association(Storage="_ProductSeries", ThisKey="BrandId", OtherKey="BrandId")]
        public EntitySet<ProductSeries> ProductSeries
        {
            get
            {
                return this._ProductSeries;
            }
            set
            {
                // Assign replaces the contents of the existing set with the given items instead of
                // swapping the object. A reference to ProductSeries taken earlier therefore sees
                // the new contents.
                this._ProductSeries.Assign(value);
            }
        }
    }
}
