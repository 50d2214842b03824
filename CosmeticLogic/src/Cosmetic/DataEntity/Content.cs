/*
 * Maps dbo.Content rows to objects for LINQ to SQL. Each row carries only its key, a
 * ContentCategoryId and a creation time. ContentCategoryId is a plain Guid column with no
 * Association, so the category row, if any, is found by a separate query.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.Content")]
    public class Content
    {
        private System.Guid _ContentId;
        private System.Guid _ContentCategoryId;
        private System.DateTime _CreateTime;

        public Content()
        {
        }

        /// <summary>
        /// The database does not generate this key, so callers assign it before insert. Every unset
        /// instance shares Guid.Empty.
        /// </summary>
        [Column(Storage="_ContentId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ContentId
        {
            get
            {
                return this._ContentId;
            }
            set
            {
                if (this._ContentId != value)
                {
                    this._ContentId = value;
                }
            }
        }

        [Column(Storage="_ContentCategoryId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ContentCategoryId
        {
            get
            {
                return this._ContentCategoryId;
            }
            set
            {
                if (this._ContentCategoryId != value)
                {
                    this._ContentCategoryId = value;
                }
            }
        }

        /// <summary>
        /// Required column. Left at DateTime.MinValue, it falls outside the SQL Server datetime
        /// range and the insert fails.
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
