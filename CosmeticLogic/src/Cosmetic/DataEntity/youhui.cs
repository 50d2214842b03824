/*
 * Maps dbo.youhui rows for LINQ to SQL: an identity key, a number string, a Guid userid, and an
 * optional date and rate. The context writes the private fields directly and finds edits by
 * comparing with the values loaded, checking every column on update.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.youhui")]
    public class youhui
    {
        private int _id;
        private string _number;
        private System.Guid _userid;
        private System.Nullable<System.DateTime> _date;
        private System.Nullable<decimal> _rate;

        public youhui()
        {
        }

        /// <summary>
        /// AutoSync.OnInsert reads the server-assigned identity back into _id once SubmitChanges
        /// has inserted the row.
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

        /// <summary>
        /// Nullable DateTime because the column allows NULL; a non-null value must still fall
        /// within SQL Server's datetime range, from 1753 on.
        /// </summary>
        [Column(Storage="_date", DbType="DateTime")]
        public System.Nullable<System.DateTime> date
        {
            get
            {
                return this._date;
            }
            set
            {
                if (this._date != value)
                {
                    this._date = value;
                }
            }
        }

        /// <summary>
        /// Nullable Decimal(18,2): null means NULL, and a value has at most 2 decimal places and 16
        /// digits before the point, so 0.15 fits while 1e16 does not.
        /// </summary>
        [Column(Storage="_rate", DbType="Decimal(18,2)")]
        public System.Nullable<decimal> rate
        {
            get
            {
                return this._rate;
            }
            set
            {
                if (this._rate != value)
                {
                    this._rate = value;
                }
            }
        }
    }
}
