/*
 * Maps a dbo.WeeklySaleImage row pairing a nullable picture URL with a required ProductId, keyed
 * by an integer Id that the caller chooses. WeeklySales, by contrast, gets its int Id from an
 * IDENTITY column.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.WeeklySaleImage")]
    public class WeeklySaleImage
    {
        private int _Id;
        private string _PicUrl;
        private System.Guid _ProductId;

        public WeeklySaleImage()
        {
        }

        /// <summary>
        /// Id is not IDENTITY: callers pick Id before inserting, and a value already in the table
        /// fails the primary key on submit.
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

        [Column(Storage="_ProductId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ProductId
        {
            get
            {
                return this._ProductId;
            }
            set
            {
                if (this._ProductId != value)
                {
                    this._ProductId = value;
                }
            }
        }
    }
}
