/*
 * Maps a dbo.SpecialRegular row: a picture URL and a link URL under a caller-chosen integer Id,
 * plus a required Sequence number. No column is generated by the database, so every value comes
 * from the object as it was set.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.SpecialRegular")]
    public class SpecialRegular
    {
        private int _Id;
        private string _PicUrl;
        private string _Url;
        private int _Sequence;

        public SpecialRegular()
        {
        }

        /// <summary>
        /// Id is not IDENTITY, so the caller must pick a value that no other row uses before
        /// inserting, or the primary key rejects the insert.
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
        /// Sequence is a NOT NULL int, so an object that is never assigned a Sequence is inserted
        /// with 0.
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
    }
}
