/*
 * Maps a dbo.Tag row: a named tag in a tag category, with a Counts value and creation and last-use
 * times. ProductTag carries a TagId column of the same type, but no association joins the two
 * classes, so any link between them must be written into queries.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.Tag")]
    public class Tag
    {
        private System.Guid _TagId;
        private string _Name;
        private System.Guid _TagCategoryId;
        private int _Counts;
        private System.DateTime _CreateTime;
        private System.DateTime _LastUseTime;

        public Tag()
        {
        }

        /// <summary>
        /// The key is caller-assigned: the database does not generate TagId, so set a new Guid
        /// before inserting.
        /// </summary>
        [Column(Storage="_TagId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid TagId
        {
            get
            {
                return this._TagId;
            }
            set
            {
                if (this._TagId != value)
                {
                    this._TagId = value;
                }
            }
        }

        /// <summary>
        /// NVarChar(50) NOT NULL: a null Name, or one longer than 50 characters, fails when
        /// SubmitChanges sends the row.
        /// </summary>
        [Column(Storage="_Name", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                if (this._Name != value)
                {
                    this._Name = value;
                }
            }
        }

        [Column(Storage="_TagCategoryId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid TagCategoryId
        {
            get
            {
                return this._TagCategoryId;
            }
            set
            {
                if (this._TagCategoryId != value)
                {
                    this._TagCategoryId = value;
                }
            }
        }

        [Column(Storage="_Counts", DbType="Int NOT NULL")]
        public int Counts
        {
            get
            {
                return this._Counts;
            }
            set
            {
                if (this._Counts != value)
                {
                    this._Counts = value;
                }
            }
        }

        /// <summary>
        /// CreateTime and LastUseTime map to NOT NULL SQL datetime columns. A field left at
        /// default(DateTime) falls below the range of that type and makes the insert fail.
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

        [Column(Storage="_LastUseTime", DbType="DateTime NOT NULL")]
        public System.DateTime LastUseTime
        {
            get
            {
                return this._LastUseTime;
            }
            set
            {
                if (this._LastUseTime != value)
                {
                    this._LastUseTime = value;
                }
            }
        }
    }
}
