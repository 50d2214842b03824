/*
 * Maps dbo.Advertising for LINQ to SQL as a Guid key plus a Page text, stored through the private
 * fields named in Storage.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.Advertising")]
    public class Advertising
    {
        private System.Guid _AdId;
        private string _Page;

        public Advertising()
        {
        }

        [Column(Storage="_AdId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid AdId
        {
            get
            {
                return this._AdId;
            }
            set
            {
                if (this._AdId != value)
                {
                    this._AdId = value;
                }
            }
        }

        /// <summary>
        /// An optional column of at most 50 characters; a longer Page makes the database reject the
        /// insert or update.
        /// </summary>
        [Column(Storage="_Page", DbType="NVarChar(50)")]
        public string Page
        {
            get
            {
                return this._Page;
            }
            set
            {
                if (this._Page != value)
                {
                    this._Page = value;
                }
            }
        }
    }
}
