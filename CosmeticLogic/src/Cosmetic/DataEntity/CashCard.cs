/*
 * Maps dbo.CashCard for LINQ to SQL. Each card is keyed by its number stored as text, and carries
 * an optional ValidateCode, an optional UserId and a required balance. No association is declared
 * to users or to CashCardUseLog.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.CashCard")]
    public class CashCard
    {
        private string _CardNum;
        private string _ValidateCode;
        private System.Nullable<System.Guid> _UserId;
        private decimal _balance;

        public CashCard()
        {
        }

        /// <summary>
        /// The key is a string the caller supplies. It must be non-null and at most 50 characters
        /// long, and a duplicate number fails on insert.
        /// </summary>
        [Column(Storage="_CardNum", DbType="NVarChar(50) NOT NULL", IsPrimaryKey=true, CanBeNull=false)]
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

        [Column(Storage="_ValidateCode", DbType="NVarChar(50)")]
        public string ValidateCode
        {
            get
            {
                return this._ValidateCode;
            }
            set
            {
                if (this._ValidateCode != value)
                {
                    this._ValidateCode = value;
                }
            }
        }

        /// <summary>
        /// Nullable, so a card row can exist with no user; test HasValue before reading Value.
        /// </summary>
        [Column(Storage="_UserId", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> UserId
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

        /// <summary>
        /// Decimal(18,2) keeps two decimal places and up to 16 digits before the point; larger
        /// amounts overflow at the database.
        /// </summary>
        [Column(Storage="_balance", DbType="Decimal(18,2) NOT NULL")]
        public decimal balance
        {
            get
            {
                return this._balance;
            }
            set
            {
                if (this._balance != value)
                {
                    this._balance = value;
                }
            }
        }
    }
}
