/*
 * Maps one row of dbo.PlateHouseHoldPlaceHolder for LINQ to SQL. A row holds a picture URL, Link
 * and LinkAddress strings, an integer Sequence, a Position text and an IsPic flag. The Id is an
 * IDENTITY column that the database fills on insert and AutoSync copies back into the object. Each
 * Column names its private field as Storage, so materialized rows are written into the fields
 * without calling the setters. The setters themselves just skip equal values.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.PlateHouseHoldPlaceHolder")]
    public class PlateHouseHoldPlaceHolder
    {
        private int _Id;
        private string _PicUrl;
        private string _Link;
        private string _LinkAddress;
        private int _Sequence;
        private string _Position;
        private bool _IsPic;

        public PlateHouseHoldPlaceHolder()
        {
        }

        /// <summary>
        /// Because IsDbGenerated is set, LINQ to SQL omits Id from the INSERT and reads the
        /// generated value back on insert. Any Id set on a new object beforehand is not sent.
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

        [Column(Storage="_PicUrl", DbType="NVarChar(200)")]
        public string PicUrl
        {
            get
            {
                return this._PicUrl;
            }
            set
            {
                if (this._PicUrl != value)
                {
                    this._PicUrl = value;
                }
            }
        }

        [Column(Storage="_Link", DbType="NVarChar(200)")]
        public string Link
        {
            get
            {
                return this._Link;
            }
            set
            {
                if (this._Link != value)
                {
                    this._Link = value;
                }
            }
        }

        [Column(Storage="_LinkAddress", DbType="NVarChar(200)")]
        public string LinkAddress
        {
            get
            {
                return this._LinkAddress;
            }
            set
            {
                if (this._LinkAddress != value)
                {
                    this._LinkAddress = value;
                }
            }
        }

        /// <summary>
        /// NOT NULL int: a placeholder never given a Sequence is stored with 0.
        /// </summary>
        [Column(Storage="_Sequence", DbType="Int NOT NULL")]
        public int Sequence
        {
            get
            {
                return this._Sequence;
            }
            set
            {
                if (this._Sequence != value)
                {
                    this._Sequence = value;
                }
            }
        }

        /// <summary>
        /// At most ten characters fit in Position; null is allowed and saved as NULL.
        /// </summary>
        [Column(Storage="_Position", DbType="NVarChar(10)")]
        public string Position
        {
            get
            {
                return this._Position;
            }
            set
            {
                if (this._Position != value)
                {
                    this._Position = value;
                }
            }
        }

        /// <summary>
        /// IsPic is a non-nullable Bit, so it defaults to false when not set.
        /// </summary>
        [Column(Storage="_IsPic", DbType="Bit NOT NULL")]
        public bool IsPic
        {
            get
            {
                return this._IsPic;
            }
            set
            {
                if (this._IsPic != value)
                {
                    this._IsPic = value;
                }
            }
        }
    }
}
