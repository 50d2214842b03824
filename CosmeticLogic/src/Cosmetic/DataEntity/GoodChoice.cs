/*
 * Maps dbo.GoodChoice rows, each naming one product by ProductId, with its own Guid key, a
 * creation time and an optional Sequcnce number.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.GoodChoice")]
    public class GoodChoice
    {
        private System.Guid _Id;
        private System.Guid _ProductId;
        private System.DateTime _CreateTime;
        private System.Nullable<int> _Sequcnce;

        public GoodChoice()
        {
        }

        /// <summary>
        /// A separate caller-assigned key, so the same ProductId can be listed in several rows.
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
        /// Plain Guid with no Association, so the product row is fetched separately. An unset value
        /// is stored as Guid.Empty.
        /// </summary>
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

        /// <summary>
        /// Required column. An unset DateTime.MinValue falls outside the SQL Server datetime range
        /// and the insert fails.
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
        /// The Column attribute gives no Name, so the column name follows the property name
        /// Sequcnce. The table and any query text must use exactly this spelling.
        /// </summary>
        [Column(Storage="_Sequcnce", DbType="Int")]
        public System.Nullable<int> Sequcnce
        {
            get
            {
                return this._Sequcnce;
            }
            set
            {
                if (this._Sequcnce != value)
                {
                    this._Sequcnce = value;
                }
            }
        }
    }
}
