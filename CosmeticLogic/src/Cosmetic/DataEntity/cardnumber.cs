/*
 * Maps dbo.cardnumber for LINQ to SQL: each row pairs a server-generated integer key with one
 * string column, and the DataContext reads and writes the private fields directly through the
 * Storage names.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.cardnumber")]
    public class cardnumber
    {
        private int _id;
        private string _cardnumbers;

        public cardnumber()
        {
        }

        /// <summary>
        /// After an insert, AutoSync.OnInsert reloads the identity value into _id, so the key is
        /// valid only once SubmitChanges has run.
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

        [Column(Storage="_cardnumbers", DbType="NVarChar(50)")]
        public string cardnumbers
        {
            get
            {
                return this._cardnumbers;
            }
            set
            {
                if (this._cardnumbers != value)
                {
                    this._cardnumbers = value;
                }
            }
        }
    }
}
