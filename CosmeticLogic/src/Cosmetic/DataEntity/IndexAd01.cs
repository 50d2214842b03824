/*
 * Maps dbo.IndexAd01 rows for LINQ to SQL, each an integer key with a picture URL and a link URL.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.IndexAd01")]
    public class IndexAd01
    {
        private int _Id;
        private string _PicUrl;
        private string _Url;

        public IndexAd01()
        {
        }

        /// <summary>
        /// The int key is neither IDENTITY nor IsDbGenerated, so the caller chooses it. An unset
        /// instance defaults to 0.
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
        /// Up to 200 characters and nullable. LINQ to SQL does not shorten longer text, so the
        /// database rejects such a write.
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
    }
}
