/*
 * Maps one row of dbo.PlateHouseHoldBigPic for LINQ to SQL. Each row holds a picture URL, a target
 * URL and separate left and right position flags, under an Id the caller supplies. Column
 * attributes send LINQ to SQL straight to the private fields through Storage, so loading and
 * saving skip the property setters. The setters assign only when the new value differs.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.PlateHouseHoldBigPic")]
    public class PlateHouseHoldBigPic
    {
        private int _Id;
        private string _PicUrl;
        private string _Url;
        private bool _IsLeftPositionPic;
        private bool _IsRightPositionPic;

        public PlateHouseHoldBigPic()
        {
        }

        /// <summary>
        /// This key has no IsDbGenerated, so nothing on insert fills it in. Set a distinct Id
        /// before adding the object; two new rows left at 0 share one key, and the second insert
        /// fails.
        /// </summary>
        [Column(Storage="_Id", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
        /// A nullable NVarChar(200); null is stored as NULL, and strings longer than 200 characters
        /// do not fit.
        /// </summary>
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

        [Column(Storage="_Url", DbType="NVarChar(200)")]
        public string Url
        {
            get
            {
                return this._Url;
            }
            set
            {
                if (this._Url != value)
                {
                    this._Url = value;
                }
            }
        }

        /// <summary>
        /// Non-nullable Bit columns, so an unset flag saves as false; the two flags are independent
        /// columns.
        /// </summary>
        [Column(Storage="_IsLeftPositionPic", DbType="Bit NOT NULL")]
        public bool IsLeftPositionPic
        {
            get
            {
                return this._IsLeftPositionPic;
            }
            set
            {
                if (this._IsLeftPositionPic != value)
                {
                    this._IsLeftPositionPic = value;
                }
            }
        }

        [Column(Storage="_IsRightPositionPic", DbType="Bit NOT NULL")]
        public bool IsRightPositionPic
        {
            get
            {
                return this._IsRightPositionPic;
            }
            set
            {
                if (this._IsRightPositionPic != value)
                {
                    this._IsRightPositionPic = value;
                }
            }
        }
    }
}
