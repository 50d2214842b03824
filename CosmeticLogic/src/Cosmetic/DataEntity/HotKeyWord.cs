/*
 * Maps dbo.HotKeyWord rows for LINQ to SQL. Each row is keyed by the keyword text itself and holds
 * a creation time, a ViewTimes count and an addressline string.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.HotKeyWord")]
    public class HotKeyWord
    {
        private string _HotKeyWord1;
        private System.DateTime _CreateTime;
        private int _ViewTimes;
        private string _addressline;

        public HotKeyWord()
        {
        }

        /// <summary>
        /// C# forbids a member named like its enclosing class, so the property is HotKeyWord1, and
        /// Name maps it to the HotKeyWord column. Because it is the primary key, each keyword text
        /// can appear in only one row, and it is at most 50 characters.
        /// </summary>
        [Column(Name="HotKeyWord", Storage="_HotKeyWord1", DbType="NVarChar(50) NOT NULL", IsPrimaryKey=true, CanBeNull=false)]
        public string HotKeyWord1
        {
            get
            {
                return this._HotKeyWord1;
            }
            set
            {
                if (this._HotKeyWord1 != value)
                {
                    this._HotKeyWord1 = value;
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
        /// Plain int with no counting logic here. Callers read it, change it and submit the row.
        /// </summary>
        [Column(Storage="_ViewTimes", DbType="Int NOT NULL")]
        public int ViewTimes
        {
            get
            {
                return this._ViewTimes;
            }
            set
            {
                if (this._ViewTimes != value)
                {
                    this._ViewTimes = value;
                }
            }
        }

        /// <summary>
        /// The lower-case name is used as is and maps to a column of the same name. It holds up to
        /// 200 characters and allows NULL.
        /// </summary>
        [Column(Storage="_addressline", DbType="NVarChar(200)")]
        public string addressline
        {
            get
            {
                return this._addressline;
            }
            set
            {
                if (this._addressline != value)
                {
                    this._addressline = value;
                }
            }
        }
    }
}
