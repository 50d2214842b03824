/*
 * Maps dbo.fontprod rows, each a UniqueIdentifier and an int Sequence, for LINQ to SQL. No member
 * is marked IsPrimaryKey, so the DataContext treats the table as read-only: queries work, but
 * inserting, updating or deleting through SubmitChanges throws.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.fontprod")]
    public class fontprod
    {
        private System.Guid _productid;
        private int _Sequence;

        public fontprod()
        {
        }

        [Column(Storage="_productid", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid productid
        {
            get
            {
                return this._productid;
            }
            set
            {
                if (this._productid != value)
                {
                    this._productid = value;
                }
            }
        }

        /// <summary>
        /// Int NOT NULL maps to a non-nullable int, so a NULL coming from the database would fail
        /// when the row is materialized.
        /// </summary>
        [Column(Storage="_Sequence", DbType="Int NOT NULL")]
        public int Sequence
        {
            get
            {
                return this._Sequence;
            }
            set
            {
                if (this._Sequence != value)
                {
                    this._Sequence = value;
                }
            }
        }
    }
}
