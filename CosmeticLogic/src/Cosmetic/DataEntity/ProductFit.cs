/*
 * Maps one row of the dbo.ProductFit table, pairing a product with a fit category and an integer
 * Score, for LINQ to SQL. Column attributes name private Storage fields, so LINQ to SQL fills
 * those fields directly when it materializes rows, while application code goes through the
 * properties.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.ProductFit")]
    public class ProductFit
    {
        private int _Id;
        private System.Guid _ProductId;
        private System.Guid _FitCategoryId;
        private int _Score;
        private EntityRef<Category> _FitCategory;

        public ProductFit()
        {
        }

        /// <summary>
        /// IDENTITY means the database picks Id. IsDbGenerated keeps Id out of the INSERT, and
        /// AutoSync.OnInsert copies the generated number back into _Id once SubmitChanges has
        /// inserted the row.
        /// </summary>
        [Column(Storage="_Id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // The comparison only skips a redundant write. No change notification is raised
                // here.
                if (this._Id != value)
                {
                    this._Id = value;
                }
            }
        }

        [Column(Storage="_ProductId", DbType="UniqueIdentifier NOT NULL")]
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

        [Column(Storage="_FitCategoryId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid FitCategoryId
        {
            get
            {
                return this._FitCategoryId;
            }
            set
            {
                if (this._FitCategoryId != value)
                {
                    this._FitCategoryId = value;
                }
            }
        }

        [Column(Storage="_Score", DbType="Int NOT NULL")]
        public int Score
        {
            get
            {
                return this._Score;
            }
            set
            {
                if (this._Score != value)
                {
                    this._Score = value;
                }
            }
        }

        /// <summary>
        /// There is no setter, so this link is changed by assigning FitCategoryId. The getter
        /// returns the Category held in _FitCategory whose CategoryId matches that key.
        /// </summary>
        [Association(Storage="_FitCategory", ThisKey="FitCategoryId", OtherKey="CategoryId", IsForeignKey=true)]
        public Category FitCategory
        {
            get
            {
                return this._FitCategory.Entity;
            }
        }
    }
}
