/*
 * Maps dbo.numbers rows for LINQ to SQL: an identity key, two NVarChar(50) strings number and
 * ynumber, two nullable Decimal(18,2) amounts, an IsUsed flag and a Guid userid. The DataContext
 * writes the private fields directly, compares them with the loaded values to find edits, and on
 * update checks every column in the WHERE clause, so a row changed by another context since it was
 * read raises a ChangeConflictException.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.numbers")]
    public class numbers
    {
        private int _id;
        private string _number;
        private string _ynumber;
        private System.Nullable<decimal> _blances;
        private System.Nullable<decimal> _blance;
        private bool _IsUsed;
        private System.Guid _userid;

        public numbers()
        {
        }

        /// <summary>
        /// IsDbGenerated keeps the key out of the INSERT; AutoSync.OnInsert copies the server's
        /// value into _id afterwards.
        /// </summary>
        [Column(Storage="_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int id
        {
            get
            {
                return this._id;
            }
            set
            {
                if (this._id != value)
                {
                    this._id = value;
                }
            }
        }

        [Column(Storage="_number", DbType="NVarChar(50)")]
        public string number
        {
            get
            {
                return this._number;
            }
            set
            {
                if (this._number != value)
                {
                    this._number = value;
                }
            }
        }

        [Column(Storage="_ynumber", DbType="NVarChar(50)")]
        public string ynumber
        {
            get
            {
                return this._ynumber;
            }
            set
            {
                if (this._ynumber != value)
                {
                    this._ynumber = value;
                }
            }
        }

        /// <summary>
        /// Nullable decimal so a NULL column comes back as null instead of failing; Decimal(18,2)
        /// holds at most 16 digits before the point and 2 after, so 1234.5 fits but 10^16 does not.
        /// </summary>
        [Column(Storage="_blances", DbType="Decimal(18,2)")]
        public System.Nullable<decimal> blances
        {
            get
            {
                return this._blances;
            }
            set
            {
                if (this._blances != value)
                {
                    this._blances = value;
                }
            }
        }

        /// <summary>
        /// Same type and range as blances, but a separate column; setting one does not change the
        /// other.
        /// </summary>
        [Column(Storage="_blance", DbType="Decimal(18,2)")]
        public System.Nullable<decimal> blance
        {
            get
            {
                return this._blance;
            }
            set
            {
                if (this._blance != value)
                {
                    this._blance = value;
                }
            }
        }

        /// <summary>
        /// Bit NOT NULL maps to bool; a new row stores false unless IsUsed is set.
        /// </summary>
        [Column(Storage="_IsUsed", DbType="Bit NOT NULL")]
        public bool IsUsed
        {
            get
            {
                return this._IsUsed;
            }
            set
            {
                if (this._IsUsed != value)
                {
                    this._IsUsed = value;
                }
            }
        }

        [Column(Storage="_userid", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid userid
        {
            get
            {
                return this._userid;
            }
            set
            {
                if (this._userid != value)
                {
                    this._userid = value;
                }
            }
        }
    }
}
