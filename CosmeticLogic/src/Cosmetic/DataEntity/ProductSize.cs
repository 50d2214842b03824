/*
 * Maps a dbo.ProductSize row that pairs a goods code of up to six characters with a size text. No
 * column is marked as primary key, so LINQ to SQL can query this table but will not insert, update
 * or delete its rows through SubmitChanges.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.ProductSize")]
    public class ProductSize
    {
        private string _GoodsCode;
        private string _Size;

        public ProductSize()
        {
        }

        [Column(Storage="_GoodsCode", DbType="NVarChar(6)")]
        public string GoodsCode
        {
            get
            {
                return this._GoodsCode;
            }
            set
            {
                if (this._GoodsCode != value)
                {
                    this._GoodsCode = value;
                }
            }
        }

        [Column(Storage="_Size", DbType="NVarChar(50)")]
        public string Size
        {
            get
            {
                return this._Size;
            }
            set
            {
                if (this._Size != value)
                {
                    this._Size = value;
                }
            }
        }
    }
}
