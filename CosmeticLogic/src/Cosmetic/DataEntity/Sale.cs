/*
 * Maps the dbo.Sale table as a bare list of product ids. It has no primary key column, so LINQ to
 * SQL can only read it, and its rows cannot be changed through SubmitChanges.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.Sale")]
    public class Sale
    {
        private System.Guid _ProductId;

        public Sale()
        {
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
    }
}
