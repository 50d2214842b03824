/*
 * Maps dbo.PackageSales rows, each pairing a Guid key with three product identifiers. The Table
 * attribute supplies the name used in SQL, which differs from the class name. All four columns are
 * NOT NULL, so a row must store three product values. None is generated by the database, so the
 * caller assigns every value, including Id, before insert.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.PackageSales")]
    public class PackageSale
    {
        private System.Guid _Id;
        private System.Guid _ProductId1;
        private System.Guid _ProductId2;
        private System.Guid _ProductId3;

        public PackageSale()
        {
        }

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
        /// The three product columns carry no association and no ordering rule in this class. The
        /// same Guid may be stored in more than one of them.
        /// </summary>
        [Column(Storage="_ProductId1", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ProductId1
        {
            get
            {
                return this._ProductId1;
            }
            set
            {
                if (this._ProductId1 != value)
                {
                    this._ProductId1 = value;
                }
            }
        }

        [Column(Storage="_ProductId2", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ProductId2
        {
            get
            {
                return this._ProductId2;
            }
            set
            {
                if (this._ProductId2 != value)
                {
                    this._ProductId2 = value;
                }
            }
        }

        [Column(Storage="_ProductId3", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ProductId3
        {
            get
            {
                return this._ProductId3;
            }
            set
            {
                if (this._ProductId3 != value)
                {
                    this._ProductId3 = value;
                }
            }
        }
    }
}
