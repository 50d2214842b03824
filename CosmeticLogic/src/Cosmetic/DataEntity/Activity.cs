/*
 * Maps one row of dbo.Activity onto a plain object for LINQ to SQL: a Guid key, two optional texts
 * of up to 50 characters, and a required start and end time. When rows are loaded, the context
 * fills the private fields named in each Column's Storage, bypassing the setters. Code that builds
 * a new Activity goes through the setters instead.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.Activity")]
    public class Activity
    {
        private System.Guid _ActivityId;
        private string _CategoryName;
        private string _Other;
        private System.DateTime _StartDate;
        private System.DateTime _EndDate;

        public Activity()
        {
        }

        /// <summary>
        /// The database does not generate this key, so a new Activity needs a Guid assigned before
        /// it is inserted.
        /// </summary>
        [Column(Storage="_ActivityId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ActivityId
        {
            get
            {
                return this._ActivityId;
            }
            set
            {
                // Writes the field only when the value differs, and raises no change notification.
                if (this._ActivityId != value)
                {
                    this._ActivityId = value;
                }
            }
        }

        [Column(Storage="_CategoryName", DbType="NVarChar(50)")]
        public string CategoryName
        {
            get
            {
                return this._CategoryName;
            }
            set
            {
                if (this._CategoryName != value)
                {
                    this._CategoryName = value;
                }
            }
        }

        [Column(Storage="_Other", DbType="NVarChar(50)")]
        public string Other
        {
            get
            {
                return this._Other;
            }
            set
            {
                if (this._Other != value)
                {
                    this._Other = value;
                }
            }
        }

        /// <summary>
        /// NOT NULL with no default in code. A new Activity whose StartDate is never set keeps
        /// DateTime's default value, which lies below SQL Server's datetime range, so the insert
        /// fails; EndDate behaves the same way.
        /// </summary>
        [Column(Storage="_StartDate", DbType="DateTime NOT NULL")]
        public System.DateTime StartDate
        {
            get
            {
                return this._StartDate;
            }
            set
            {
                if (this._StartDate != value)
                {
                    this._StartDate = value;
                }
            }
        }

        [Column(Storage="_EndDate", DbType="DateTime NOT NULL")]
        public System.DateTime EndDate
        {
            get
            {
                return this._EndDate;
            }
            set
            {
                if (this._EndDate != value)
                {
                    this._EndDate = value;
                }
            }
        }
    }
}
