/*
 * Maps dbo.Order rows, one per order, together with the OrderDetail rows that share its OrderId.
 * The constructor creates an empty OrderDetails set so the association can be used before the
 * object is attached to a DataContext. Once a DataContext materializes an order, the set can be
 * filled from dbo.OrderDetail by matching OrderId. The remaining members are plain scalar columns
 * of Guid, string, DateTime, decimal, bool and int types, several of them nullable. Each is
 * reached through the private field named in its Storage setting, and no setter raises change
 * events.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.Order")]
    public class Order
    {
        /// <summary>
        /// OrderId is the primary key but is not generated by the database, so the caller must
        /// assign a distinct Guid before inserting. OrderDetail rows point back to it through their
        /// own OrderId.
        /// </summary>
        private System.Guid _OrderId;
        private System.Guid _UserId;
        private string _PayType;
        private System.DateTime _CreateTime;
        /// <summary>
        /// Stored as text of up to 50 characters and allowed to be NULL. The mapping neither
        /// generates it nor keeps it unique.
        /// </summary>
        private string _OrderNum;
        private string _DeliveryType;
        /// <summary>
        /// AddressId is required like UserId. No association is declared for either, so the related
        /// records can be reached only by querying with these values.
        /// </summary>
        private System.Guid _AddressId;
        /// <summary>
        /// Nullable because the column allows NULL. A null here stays NULL in the database, and
        /// HasValue tells whether a value was recorded.
        /// </summary>
        private System.Nullable<System.DateTime> _SendDate;
        private string _State;
        private string _Remark;
        private string _DeliveryTime;
        /// <summary>
        /// Decimal NOT NULL fields start at 0 on a new object, so an amount that is never set is
        /// stored as 0 rather than NULL.
        /// </summary>
        private decimal _Price;
        private string _DeliveryUserName;
        private string _DeliveryAddress;
        private string _DeliveryPostCode;
        private string _DeliveryTel;
        private string _DeliveryCellPhone;
        /// <summary>
        /// A nullable bool over a nullable Bit column gives three states: true, false and null. For
        /// example, Valid == true evaluates to false when the column is NULL, so null must be
        /// handled separately.
        /// </summary>
        private System.Nullable<bool> _Valid;
        private decimal _Intergral;
        private decimal _DeliveryPrice;
        /// <summary>
        /// A non-nullable bool over Bit NOT NULL, so a value that is never set is stored as false.
        /// </summary>
        private bool _IsBook;
        private decimal _UseIntegral;
        private decimal _UseCashCard;
        private decimal _UseDiscountCard;
        private string _UsedDiscountCardId;
        private string _UsedCashCardId;
        /// <summary>
        /// The four address strings have different limits: 100 characters for the first three and
        /// 200 for the fourth, as set by their Column DbType values.
        /// </summary>
        private string _adress1;
        private string _adress2;
        private string _adress3;
        private string _adress4;
        private string _tel2;
        /// <summary>
        /// month, allprice and Year are each nullable on their own. Nothing in this class derives
        /// them from CreateTime or Price, so they hold only what was written to them.
        /// </summary>
        private System.Nullable<int> _month;
        private System.Nullable<decimal> _allprice;
        private System.Nullable<int> _Year;
        /// <summary>
        /// Holds the child rows for this order. It is created once in the constructor and kept for
        /// the object's lifetime, because the setter copies into it instead of replacing it.
        /// </summary>
        private EntitySet<OrderDetail> _OrderDetails;

        public Order()
        {
            // Created here so OrderDetails is never null, even for an order built in code and not
            // yet attached to a DataContext.
            this._OrderDetails = new EntitySet<OrderDetail>();
        }

        /// <summary>
        /// Because there is no IsDbGenerated, the value assigned in code is the one inserted. A
        /// DataContext also keys its identity cache on it, so attaching two orders with the same
        /// OrderId raises a duplicate key error.
        /// </summary>
        [Column(Storage="_OrderId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid OrderId
        {
            get
            {
                return this._OrderId;
            }
            // The equality check only skips redundant writes. No notification is raised, so change
            // tracking depends on the DataContext's snapshot of the loaded values.
            set
            {
                if (this._OrderId != value)
                {
                    this._OrderId = value;
                }
            }
        }

        [Column(Storage="_UserId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid UserId
        {
            get
            {
                return this._UserId;
            }
            set
            {
                if (this._UserId != value)
                {
                    this._UserId = value;
                }
            }
        }

        [Column(Storage="_PayType", DbType="NVarChar(50)")]
        public string PayType
        {
            get
            {
                return this._PayType;
            }
            set
            {
                if (this._PayType != value)
                {
                    this._PayType = value;
                }
            }
        }

        /// <summary>
        /// CreateTime is DateTime NOT NULL. A new order must set it, because the default DateTime
        /// is below the range of SQL datetime and makes the insert fail.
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

        [Column(Storage="_OrderNum", DbType="NVarChar(50)")]
        public string OrderNum
        {
            get
            {
                return this._OrderNum;
            }
            set
            {
                if (this._OrderNum != value)
                {
                    this._OrderNum = value;
                }
            }
        }

        [Column(Storage="_DeliveryType", DbType="NVarChar(50)")]
        public string DeliveryType
        {
            get
            {
                return this._DeliveryType;
            }
            set
            {
                if (this._DeliveryType != value)
                {
                    this._DeliveryType = value;
                }
            }
        }

        [Column(Storage="_AddressId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid AddressId
        {
            get
            {
                return this._AddressId;
            }
            set
            {
                if (this._AddressId != value)
                {
                    this._AddressId = value;
                }
            }
        }

        [Column(Storage="_SendDate", DbType="DateTime")]
        public System.Nullable<System.DateTime> SendDate
        {
            get
            {
                return this._SendDate;
            }
            set
            {
                // Comparing two nullables treats null against null as equal, so assigning null
                // when the field is already null writes nothing.
                if (this._SendDate != value)
                {
                    this._SendDate = value;
                }
            }
        }

        [Column(Storage="_State", DbType="NVarChar(50)")]
        public string State
        {
            get
            {
                return this._State;
            }
            set
            {
                if (this._State != value)
                {
                    this._State = value;
                }
            }
        }

        [Column(Storage="_Remark", DbType="NVarChar(500)")]
        public string Remark
        {
            get
            {
                return this._Remark;
            }
            set
            {
                if (this._Remark != value)
                {
                    this._Remark = value;
                }
            }
        }

        [Column(Storage="_DeliveryTime", DbType="NVarChar(50)")]
        public string DeliveryTime
        {
            get
            {
                return this._DeliveryTime;
            }
            set
            {
                if (this._DeliveryTime != value)
                {
                    this._DeliveryTime = value;
                }
            }
        }

        /// <summary>
        /// Decimal(18,2) holds at most 16 digits before the point and two after. For example,
        /// 1234.5 comes back as 1234.50.
        /// </summary>
        [Column(Storage="_Price", DbType="Decimal(18,2) NOT NULL")]
        public decimal Price
        {
            get
            {
                return this._Price;
            }
            set
            {
                if (this._Price != value)
                {
                    this._Price = value;
                }
            }
        }

        [Column(Storage="_DeliveryUserName", DbType="NVarChar(50)")]
        public string DeliveryUserName
        {
            get
            {
                return this._DeliveryUserName;
            }
            set
            {
                if (this._DeliveryUserName != value)
                {
                    this._DeliveryUserName = value;
                }
            }
        }

        [Column(Storage="_DeliveryAddress", DbType="NVarChar(200)")]
        public string DeliveryAddress
        {
            get
            {
                return this._DeliveryAddress;
            }
            set
            {
                if (this._DeliveryAddress != value)
                {
                    this._DeliveryAddress = value;
                }
            }
        }

        [Column(Storage="_DeliveryPostCode", DbType="NVarChar(50)")]
        public string DeliveryPostCode
        {
            get
            {
                return this._DeliveryPostCode;
            }
            set
            {
                if (this._DeliveryPostCode != value)
                {
                    this._DeliveryPostCode = value;
                }
            }
        }

        [Column(Storage="_DeliveryTel", DbType="NVarChar(50)")]
        public string DeliveryTel
        {
            get
            {
                return this._DeliveryTel;
            }
            set
            {
                if (this._DeliveryTel != value)
                {
                    this._DeliveryTel = value;
                }
            }
        }

        [Column(Storage="_DeliveryCellPhone", DbType="NVarChar(50)")]
        public string DeliveryCellPhone
        {
            get
            {
                return this._DeliveryCellPhone;
            }
            set
            {
                if (this._DeliveryCellPhone != value)
                {
                    this._DeliveryCellPhone = value;
                }
            }
        }

        [Column(Storage="_Valid", DbType="Bit")]
        public System.Nullable<bool> Valid
        {
            get
            {
                return this._Valid;
            }
            set
            {
                if (this._Valid != value)
                {
                    this._Valid = value;
                }
            }
        }

        [Column(Storage="_Intergral", DbType="Decimal(18,2) NOT NULL")]
        public decimal Intergral
        {
            get
            {
                return this._Intergral;
            }
            set
            {
                if (this._Intergral != value)
                {
                    this._Intergral = value;
                }
            }
        }

        [Column(Storage="_DeliveryPrice", DbType="Decimal(18,2) NOT NULL")]
        public decimal DeliveryPrice
        {
            get
            {
                return this._DeliveryPrice;
            }
            set
            {
                if (this._DeliveryPrice != value)
                {
                    this._DeliveryPrice = value;
                }
            }
        }

        [Column(Storage="_IsBook", DbType="Bit NOT NULL")]
        public bool IsBook
        {
            get
            {
                return this._IsBook;
            }
            set
            {
                if (this._IsBook != value)
                {
                    this._IsBook = value;
                }
            }
        }

        /// <summary>
        /// UseIntegral, UseCashCard and UseDiscountCard are separate required amounts. Nothing here
        /// ties them to Price or to each other, so any total must be computed by the caller.
        /// </summary>
        [Column(Storage="_UseIntegral", DbType="Decimal(18,2) NOT NULL")]
        public decimal UseIntegral
        {
            get
            {
                return this._UseIntegral;
            }
            set
            {
                if (this._UseIntegral != value)
                {
                    this._UseIntegral = value;
                }
            }
        }

        [Column(Storage="_UseCashCard", DbType="Decimal(18,2) NOT NULL")]
        public decimal UseCashCard
        {
            get
            {
                return this._UseCashCard;
            }
            set
            {
                if (this._UseCashCard != value)
                {
                    this._UseCashCard = value;
                }
            }
        }

        [Column(Storage="_UseDiscountCard", DbType="Decimal(18,2) NOT NULL")]
        public decimal UseDiscountCard
        {
            get
            {
                return this._UseDiscountCard;
            }
            set
            {
                if (this._UseDiscountCard != value)
                {
                    this._UseDiscountCard = value;
                }
            }
        }

        /// <summary>
        /// The card identifiers are strings of up to 50 characters rather than Guids, and they may
        /// be NULL, so an order that used no card can leave them unset.
        /// </summary>
        [Column(Storage="_UsedDiscountCardId", DbType="NVarChar(50)")]
        public string UsedDiscountCardId
        {
            get
            {
                return this._UsedDiscountCardId;
            }
            set
            {
                if (this._UsedDiscountCardId != value)
                {
                    this._UsedDiscountCardId = value;
                }
            }
        }

        [Column(Storage="_UsedCashCardId", DbType="NVarChar(50)")]
        public string UsedCashCardId
        {
            get
            {
                return this._UsedCashCardId;
            }
            set
            {
                if (this._UsedCashCardId != value)
                {
                    this._UsedCashCardId = value;
                }
            }
        }

        [Column(Storage="_adress1", DbType="NVarChar(100)")]
        public string adress1
        {
            get
            {
                return this._adress1;
            }
            set
            {
                if (this._adress1 != value)
                {
                    this._adress1 = value;
                }
            }
        }

        [Column(Storage="_adress2", DbType="NVarChar(100)")]
        public string adress2
        {
            get
            {
                return this._adress2;
            }
            set
            {
                if (this._adress2 != value)
                {
                    this._adress2 = value;
                }
            }
        }

        [Column(Storage="_adress3", DbType="NVarChar(100)")]
        public string adress3
        {
            get
            {
                return this._adress3;
            }
            set
            {
                if (this._adress3 != value)
                {
                    this._adress3 = value;
                }
            }
        }

        [Column(Storage="_adress4", DbType="NVarChar(200)")]
        public string adress4
        {
            get
            {
                return this._adress4;
            }
            set
            {
                if (this._adress4 != value)
                {
                    this._adress4 = value;
                }
            }
        }

        [Column(Storage="_tel2", DbType="NVarChar(50)")]
        public string tel2
        {
            get
            {
                return this._tel2;
            }
            set
            {
                if (this._tel2 != value)
                {
                    this._tel2 = value;
                }
            }
        }

        /// <summary>
        /// As a nullable int, month accepts any integer. Neither the column nor the setter limits
        /// it to a calendar range.
        /// </summary>
        [Column(Storage="_month", DbType="Int")]
        public System.Nullable<int> month
        {
            get
            {
                return this._month;
            }
            set
            {
                if (this._month != value)
                {
                    this._month = value;
                }
            }
        }

        [Column(Storage="_allprice", DbType="Decimal(18,2)")]
        public System.Nullable<decimal> allprice
        {
            get
            {
                return this._allprice;
            }
            set
            {
                if (this._allprice != value)
                {
                    this._allprice = value;
                }
            }
        }

        [Column(Storage="_Year", DbType="Int")]
        public System.Nullable<int> Year
        {
            get
            {
                return this._Year;
            }
            set
            {
                if (this._Year != value)
                {
                    this._Year = value;
                }
            }
        }

        /// <summary>
        /// ThisKey and OtherKey both name OrderId, so the set holds the OrderDetail rows whose
        /// OrderId equals this order's OrderId. OrderDetail has no reference back, so the link
        /// exists only from this side.
        /// </summary>
        [Association(Name="Order_OrderDetail", Storage="_OrderDetails", ThisKey="OrderId", OtherKey="OrderId")]
        public EntitySet<OrderDetail> OrderDetails
        {
            get
            {
                return this._OrderDetails;
            }
            set
            {
                // Assign replaces the contents of the existing set with the given items instead of
                // swapping the reference. This keeps the same instance that a DataContext may
                // already be tracking.
                this._OrderDetails.Assign(value);
            }
        }
    }
}
