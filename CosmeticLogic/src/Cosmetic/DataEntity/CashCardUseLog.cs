/*
 * Maps dbo.CashCardUseLog for LINQ to SQL. Each row carries a card number, an order id and order
 * number, a user id, two amounts (Balance and UsedAmount) and a creation time. Only Id is
 * generated by the database, so every other required column must be set by the caller. No
 * association ties a row to CashCard or to an order, so rows are found by filtering on CardNum,
 * OrderId or UserId.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.CashCardUseLog")]
    public class CashCardUseLog
    {
        private int _Id;
        private string _CardNum;
        private System.DateTime _CreateTime;
        private decimal _Balance;
        private string _OrderNum;
        private System.Guid _OrderId;
        private System.Guid _UserId;
        private decimal _UsedAmount;

        public CashCardUseLog()
        {
        }

        /// <summary>
        /// IDENTITY column: the INSERT leaves Id out and the database assigns it. AutoSync.OnInsert
        /// reads that value back into _Id during SubmitChanges, so Id is meaningful only after the
        /// submit, and any Id set beforehand is not written.
        /// </summary>
        [Column(Storage="_Id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int Id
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
        /// Nullable here although CashCard.CardNum is a NOT NULL key, so a log row can be stored
        /// with no card number.
        /// </summary>
        [Column(Storage="_CardNum", DbType="NVarChar(50)")]
        public string CardNum
        {
            get
            {
                return this._CardNum;
            }
            set
            {
                if (this._CardNum != value)
                {
                    this._CardNum = value;
                }
            }
        }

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
        /// Balance and UsedAmount have the same Decimal(18,2) type as CashCard.balance, so values
        /// copied between these columns keep all their digits.
        /// </summary>
        [Column(Storage="_Balance", DbType="Decimal(18,2) NOT NULL")]
        public decimal Balance
        {
            get
            {
                return this._Balance;
            }
            set
            {
                if (this._Balance != value)
                {
                    this._Balance = value;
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

        /// <summary>
        /// A required Guid with no default. OrderNum beside it is an optional text, so a row can
        /// hold an OrderId with no OrderNum.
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

        [Column(Storage="_UsedAmount", DbType="Decimal(18,2) NOT NULL")]
        public decimal UsedAmount
        {
            get
            {
                return this._UsedAmount;
            }
            set
            {
                if (this._UsedAmount != value)
                {
                    this._UsedAmount = value;
                }
            }
        }
    }
}
