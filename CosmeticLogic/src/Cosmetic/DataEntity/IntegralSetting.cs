/*
 * Maps dbo.IntegralSetting rows for LINQ to SQL. Each row holds two decimal values, Integral and
 * Coefficient, a StartDate to EndDate span, and a category scope. The scope is one required
 * SupCategoryId plus two optional ids, CategoryId and SubCategoryId. The class only stores these
 * values: it does not compare the dates, combine the decimals or resolve the category ids.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.IntegralSetting")]
    public class IntegralSetting
    {
        private System.Guid _Id;
        private decimal _Integral;
        private decimal _Coefficient;
        private System.DateTime _StartDate;
        private System.DateTime _EndDate;
        private System.Guid _SupCategoryId;
        private System.Nullable<System.Guid> _CategoryId;
        private System.Nullable<System.Guid> _SubCategoryId;

        public IntegralSetting()
        {
        }

        /// <summary>
        /// Caller-assigned Guid key that the database does not generate. Every unset instance
        /// shares Guid.Empty.
        /// </summary>
        [Column(Storage="_Id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                if (this._Id != value)
                {
                    this._Id = value;
                }
            }
        }

        /// <summary>
        /// Decimal(18,2), so the column keeps two decimal places. A C# decimal carrying more digits
        /// does not keep them after a round trip through the database. Coefficient has the same
        /// column type.
        /// </summary>
        [Column(Storage="_Integral", DbType="Decimal(18,2) NOT NULL")]
        public decimal Integral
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

        [Column(Storage="_Coefficient", DbType="Decimal(18,2) NOT NULL")]
        public decimal Coefficient
        {
            get
            {
                return this._Coefficient;
            }
            set
            {
                if (this._Coefficient != value)
                {
                    this._Coefficient = value;
                }
            }
        }

        /// <summary>
        /// Both dates are required. DateTime.MinValue, the default when unset, is outside the SQL
        /// Server datetime range, so the insert fails. Nothing in this class checks that StartDate
        /// comes before EndDate.
        /// </summary>
        [Column(Storage="_StartDate", DbType="DateTime NOT NULL")]
        public System.DateTime StartDate
        {
            get
            {
                return this._StartDate;
            }
            set
            {
                if (this._StartDate != value)
                {
                    this._StartDate = value;
                }
            }
        }

        [Column(Storage="_EndDate", DbType="DateTime NOT NULL")]
        public System.DateTime EndDate
        {
            get
            {
                return this._EndDate;
            }
            set
            {
                if (this._EndDate != value)
                {
                    this._EndDate = value;
                }
            }
        }

        /// <summary>
        /// The only required category id. Because it is NOT NULL, an unset value is written as
        /// Guid.Empty rather than NULL.
        /// </summary>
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

        /// <summary>
        /// Nullable, unlike SupCategoryId, so a setting may leave this id unspecified, and null is
        /// written as SQL NULL. The setter's != compares lifted Nullable values, so setting null
        /// over null changes nothing. SubCategoryId behaves the same way.
        /// </summary>
        [Column(Storage="_CategoryId", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> CategoryId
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

        [Column(Storage="_SubCategoryId", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> SubCategoryId
        {
            get
            {
                return this._SubCategoryId;
            }
            set
            {
                if (this._SubCategoryId != value)
                {
                    this._SubCategoryId = value;
                }
            }
        }
    }
}
