/*
 * Maps dbo.xuser rows for LINQ to SQL under a Guid key that the caller assigns, together with
 * several NVarChar columns, a NOT NULL time and a second Guid, tuserid. The DataContext
 * materializes rows straight into the private fields named by Storage and, since the class raises
 * no change events, detects edits by comparing each property with a snapshot taken at load. Every
 * column takes part in the update concurrency check, so saving a row changed elsewhere since it
 * was read raises a ChangeConflictException.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.xuser")]
    public class xuser
    {
        private System.Guid _id;
        private string _name;
        private string _email;
        private string _mima;
        private string _jibie;
        private string _tel;
        private string _type;
        private System.DateTime _time;
        private string _vlause;
        private System.Guid _tuserid;

        public xuser()
        {
        }

        /// <summary>
        /// Not generated by the database: assign a new Guid before InsertOnSubmit, since a reused
        /// value breaks the primary key on submit.
        /// </summary>
        [Column(Storage="_id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid id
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

        /// <summary>
        /// All seven string columns are nullable and at most 50 characters, except email at 100;
        /// longer values make SubmitChanges fail at the server.
        /// </summary>
        [Column(Storage="_name", DbType="NVarChar(50)")]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                if (this._name != value)
                {
                    this._name = value;
                }
            }
        }

        [Column(Storage="_email", DbType="NVarChar(100)")]
        public string email
        {
            get
            {
                return this._email;
            }
            set
            {
                if (this._email != value)
                {
                    this._email = value;
                }
            }
        }

        [Column(Storage="_mima", DbType="NVarChar(50)")]
        public string mima
        {
            get
            {
                return this._mima;
            }
            set
            {
                if (this._mima != value)
                {
                    this._mima = value;
                }
            }
        }

        [Column(Storage="_jibie", DbType="NVarChar(50)")]
        public string jibie
        {
            get
            {
                return this._jibie;
            }
            set
            {
                if (this._jibie != value)
                {
                    this._jibie = value;
                }
            }
        }

        [Column(Storage="_tel", DbType="NVarChar(50)")]
        public string tel
        {
            get
            {
                return this._tel;
            }
            set
            {
                if (this._tel != value)
                {
                    this._tel = value;
                }
            }
        }

        /// <summary>
        /// A plain string column, not an enum, so any text up to 50 characters is accepted.
        /// </summary>
        [Column(Storage="_type", DbType="NVarChar(50)")]
        public string type
        {
            get
            {
                return this._type;
            }
            set
            {
                if (this._type != value)
                {
                    this._type = value;
                }
            }
        }

        /// <summary>
        /// NOT NULL DateTime, so leaving it unset gives year 1, below SQL Server's 1753 datetime
        /// minimum, and the insert fails.
        /// </summary>
        [Column(Storage="_time", DbType="DateTime NOT NULL")]
        public System.DateTime time
        {
            get
            {
                return this._time;
            }
            set
            {
                if (this._time != value)
                {
                    this._time = value;
                }
            }
        }

        [Column(Storage="_vlause", DbType="NVarChar(50)")]
        public string vlause
        {
            get
            {
                return this._vlause;
            }
            set
            {
                if (this._vlause != value)
                {
                    this._vlause = value;
                }
            }
        }

        /// <summary>
        /// NOT NULL with no association mapped, so it is stored as given with no check against
        /// other xuser rows.
        /// </summary>
        [Column(Storage="_tuserid", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid tuserid
        {
            get
            {
                return this._tuserid;
            }
            set
            {
                if (this._tuserid != value)
                {
                    this._tuserid = value;
                }
            }
        }
    }
}
