/*
 * Maps dbo.OrderDetail rows. Each row records one product line of an order, with a count, an
 * optional product code and size, and an optional package identifier. Order reaches these rows
 * through its OrderDetails association by matching OrderId. This class holds no reference back, so
 * OrderId must be set to the parent's key for the row to be found from the order.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.OrderDetail")]
    public class OrderDetail
    {
        /// <summary>
        /// The primary key is assigned by the caller, not by the database, so each line needs its
        /// own distinct value before insert.
        /// </summary>
        private System.Guid _OrderDetailId;
        private System.Guid _OrderId;
        private System.Guid _ProductId;
        private int _Count;
        private string _ProductCode;
        private string _Size;
        private System.Nullable<System.Guid> _PackageId;

        public OrderDetail()
        {
        }

        [Column(Storage="_OrderDetailId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid OrderDetailId
        {
            get
            {
                return this._OrderDetailId;
            }
            set
            {
                if (this._OrderDetailId != value)
                {
                    this._OrderDetailId = value;
                }
            }
        }

        /// <summary>
        /// This required column is the only link to the owning order. The association declared on
        /// Order compares it against Order.OrderId.
        /// </summary>
        [Column(Storage="_OrderId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid OrderId
        {
            get
            {
                return this._OrderId;
            }
            set
            {
                if (this._OrderId != value)
                {
                    this._OrderId = value;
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

        /// <summary>
        /// Int NOT NULL with no range check here, so zero or negative counts are stored exactly as
        /// given.
        /// </summary>
        [Column(Storage="_Count", DbType="Int NOT NULL")]
        public int Count
        {
            get
            {
                return this._Count;
            }
            set
            {
                if (this._Count != value)
                {
                    this._Count = value;
                }
            }
        }

        /// <summary>
        /// ProductCode and Size are optional strings of up to 50 characters, stored alongside
        /// ProductId rather than derived from it.
        /// </summary>
        [Column(Storage="_ProductCode", DbType="NVarChar(50)")]
        public string ProductCode
        {
            get
            {
                return this._ProductCode;
            }
            set
            {
                if (this._ProductCode != value)
                {
                    this._ProductCode = value;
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

        /// <summary>
        /// A nullable Guid. Null is written as NULL for lines that belong to no package.
        /// </summary>
        [Column(Storage="_PackageId", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> PackageId
        {
            get
            {
                return this._PackageId;
            }
            set
            {
                if (this._PackageId != value)
                {
                    this._PackageId = value;
                }
            }
        }
    }
}
