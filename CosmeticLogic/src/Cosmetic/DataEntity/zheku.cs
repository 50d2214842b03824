/*
 * Maps each row of the SQL Server table dbo.zheku to an object for LINQ to SQL, with an identity
 * key, a name of up to 50 characters and a nullable rate. LINQ to SQL reads and writes the private
 * fields named in each Column's Storage, so loading a row bypasses the setters.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.zheku")]
    public class zheku
    {
        private int _id;
        private string _namejibie;
        private System.Nullable<decimal> _rate;

        public zheku()
        {
        }

        /// <summary>
        /// The database generates id, and AutoSync.OnInsert has LINQ to SQL copy the new value into
        /// _id once the insert is submitted.
        /// </summary>
        [Column(Storage="_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int id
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

        [Column(Storage="_namejibie", DbType="NVarChar(50)")]
        public string namejibie
        {
            get
            {
                return this._namejibie;
            }
            set
            {
                if (this._namejibie != value)
                {
                    this._namejibie = value;
                }
            }
        }

        [Column(Storage="_rate", DbType="Decimal(18,2)")]
        public System.Nullable<decimal> rate
        {
            get
            {
                return this._rate;
            }
            set
            {
                if (this._rate != value)
                {
                    this._rate = value;
                }
            }
        }
    }
}
