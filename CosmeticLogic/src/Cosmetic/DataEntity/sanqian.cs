/*
 * Maps dbo.sanqian rows, a UniqueIdentifier ProductId and an int Sequence, for LINQ to SQL.
 * Because no column is marked IsPrimaryKey, the DataContext only reads this table and cannot
 * insert, update or delete its rows.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.sanqian")]
    public class sanqian
    {
        private System.Guid _ProductId;
        private int _Sequence;

        public sanqian()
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

        /// <summary>
        /// Non-nullable int, so a NULL in this column would fail when a row is read.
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
