/*
 * Maps dbo.FocusProduct rows: an identity number, an optional ProductId, an optional creation time
 * and an optional Sequence value. Every column except Id accepts NULL, so each maps to a Nullable
 * type whose null becomes SQL NULL.
 */
namespace Cosmetic.DataEntity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name="dbo.FocusProduct")]
    public class FocusProduct
    {
        private int _Id;
        private System.Nullable<System.Guid> _ProductId;
        private System.Nullable<System.DateTime> _CreateTime;
        private System.Nullable<int> _Sequence;

        public FocusProduct()
        {
        }

        /// <summary>
        /// IDENTITY column marked IsDbGenerated, so LINQ to SQL leaves it out of the INSERT.
        /// AutoSync.OnInsert reads the new value back into _Id after SubmitChanges, so any value
        /// set before the insert is replaced.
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

        [Column(Storage="_ProductId", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ProductId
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

        [Column(Storage="_CreateTime", DbType="DateTime")]
        public System.Nullable<System.DateTime> CreateTime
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
        /// Nullable int with no ordering rule enforced here, so several rows may share a value or
        /// have none.
        /// </summary>
        [Column(Storage="_Sequence", DbType="Int")]
        public System.Nullable<int> Sequence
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
