/*
 * Maps rows of the dbo.ChinaCity table to objects through LINQ to SQL attribute mapping, one
 * property per column. Each property reads and writes its own private field, and the Column
 * attribute's Storage names that field so LINQ to SQL can fill it directly when loading rows.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.ChinaCity")]
    public class ChinaCity
    {
        private int _CityID;
        private string _CityName;
        private string _CityPinYin;
        private string _CityPostCode;
        private string _CitySimple;

        public ChinaCity()
        {
        }

        /// <summary>
        /// Storage must match the field name exactly, so renaming a field without updating this
        /// string breaks the mapping. NOT NULL fits the non-nullable int.
        /// </summary>
        [Column(Storage="_CityID", DbType="Int NOT NULL")]
        public int CityID
        {
            get
            {
                return this._CityID;
            }
            set
            {
                // The comparison only skips a redundant write, because the setter has no other
                // side effect.
                if (this._CityID != value)
                {
                    this._CityID = value;
                }
            }
        }

        /// <summary>
        /// These NVarChar(255) columns allow NULL, which loads as a null string.
        /// </summary>
        [Column(Storage="_CityName", DbType="NVarChar(255)")]
        public string CityName
        {
            get
            {
                return this._CityName;
            }
            set
            {
                // For strings, != compares the text rather than the reference.
                if (this._CityName != value)
                {
                    this._CityName = value;
                }
            }
        }

        [Column(Storage="_CityPinYin", DbType="NVarChar(255)")]
        public string CityPinYin
        {
            get
            {
                return this._CityPinYin;
            }
            set
            {
                if (this._CityPinYin != value)
                {
                    this._CityPinYin = value;
                }
            }
        }

        [Column(Storage="_CityPostCode", DbType="NVarChar(255)")]
        public string CityPostCode
        {
            get
            {
                return this._CityPostCode;
            }
            set
            {
                if (this._CityPostCode != value)
                {
                    this._CityPostCode = value;
                }
            }
        }

        [Column(Storage="_CitySimple", DbType="NVarChar(255)")]
        public string CitySimple
        {
            get
            {
                return this._CitySimple;
            }
            set
            {
                if (this._CitySimple != value)
                {
                    this._CitySimple = value;
                }
            }
        }
    }
}
