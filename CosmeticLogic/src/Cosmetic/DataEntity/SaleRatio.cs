/*
 * Reads dbo.SaleRatio, which has two nullable decimal columns, ratio and ratio1, and no primary
 * key, so the table can only be queried through LINQ to SQL.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.SaleRatio")]
    public class SaleRatio
    {
        private System.Nullable<decimal> _ratio;
        private System.Nullable<decimal> _ratio1;

        public SaleRatio()
        {
        }

        /// <summary>
        /// Decimal(18,2) keeps two decimal places, so a value of 0.855 written to the column is
        /// stored as 0.86. A database NULL comes back as a null Nullable&lt;decimal&gt;.
        /// </summary>
        [Column(Storage="_ratio", DbType="Decimal(18,2)")]
        public System.Nullable<decimal> ratio
        {
            get
            {
                return this._ratio;
            }
            set
            {
                if (this._ratio != value)
                {
                    this._ratio = value;
                }
            }
        }

        [Column(Storage="_ratio1", DbType="Decimal(18,2)")]
        public System.Nullable<decimal> ratio1
        {
            get
            {
                return this._ratio1;
            }
            set
            {
                if (this._ratio1 != value)
                {
                    this._ratio1 = value;
                }
            }
        }
    }
}
