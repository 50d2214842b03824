/*
 * Maps one row of dbo.ProductInfo to a plain object for LINQ to SQL. It covers core catalog data,
 * a block of store fields with non-Latin names, two extra picture slots and three later nullable
 * columns. Each mapped property pairs a private backing field with a Column attribute whose
 * Storage names that field, so a DataContext loading or saving rows reads and writes the fields
 * directly rather than through the setters. The setters assign only when the incoming value
 * differs and raise no events, so a context tracking changes must compare against its own copy of
 * the original values. Only counts is stored in a Link, which lets its column be loaded separately
 * on first access.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;
using System.ComponentModel;

namespace Cosmetic.DataEntity
{
	/// <summary>
	/// No Column attribute below sets Name, so each column name comes from the property name, not
	/// the Storage field; renaming a property changes the column it maps to.
	/// </summary>
	[Table(Name = "dbo.ProductInfo")]
	public class ProductInfo
	{
		#region product info

		/// <summary>
		/// A new instance holds Guid.Empty here until assigned, and the mapping does not mark the
		/// column as database-generated, so that value is sent as-is on insert.
		/// </summary>
		private System.Guid _ProductId;

		[Column(Storage = "_ProductId", DbType = "UniqueIdentifier NOT NULL")]
		public System.Guid ProductId
		{
			get
			{
				return this._ProductId;
			}
			set
			{
				// The inequality guard only skips a redundant store, because the setter raises no
				// notification; every setter below follows the same pattern.
				if ((this._ProductId != value))
				{
					this._ProductId = value;
				}
			}
		}

		private string _Name;

		/// <summary>
		/// CanBeNull = false tells LINQ to SQL this string must not be null, and under default SQL
		/// Server settings a name longer than 50 characters makes the insert or update fail.
		/// </summary>
		[Column(Storage = "_Name", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this._Name = value;
				}
			}
		}

		private string _PictureUrl;

		[Column(Storage = "_PictureUrl", DbType = "NVarChar(200) NOT NULL", CanBeNull = false)]
		public string PictureUrl
		{
			get
			{
				return this._PictureUrl;
			}
			set
			{
				if ((this._PictureUrl != value))
				{
					this._PictureUrl = value;
				}
			}
		}

		private System.Guid _BrandId;

		[Column(Storage = "_BrandId", DbType = "UniqueIdentifier NOT NULL")]
		public System.Guid BrandId
		{
			get
			{
				return this._BrandId;
			}
			set
			{
				if ((this._BrandId != value))
				{
					this._BrandId = value;
				}
			}
		}

		private System.Guid _CreateUserId;

		[Column(Storage = "_CreateUserId", DbType = "UniqueIdentifier NOT NULL")]
		public System.Guid CreateUserId
		{
			get
			{
				return this._CreateUserId;
			}
			set
			{
				if ((this._CreateUserId != value))
				{
					this._CreateUserId = value;
				}
			}
		}

		private string _Description;

		/// <summary>
		/// UpdateCheck.Never keeps Description out of the WHERE clause LINQ to SQL builds for
		/// optimistic concurrency, which matters because SQL Server cannot compare NText values
		/// with =.
		/// </summary>
		[Column(Storage = "_Description", DbType = "NText NOT NULL", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if ((this._Description != value))
				{
					this._Description = value;
				}
			}
		}

		private System.DateTime _CreateTime;

		/// <summary>
		/// An unassigned DateTime stays at DateTime.MinValue, which lies below the earliest value
		/// the SQL DateTime type accepts, so a row saved without setting this fails; the same holds
		/// for every non-nullable DateTime column here.
		/// </summary>
		[Column(Storage = "_CreateTime", DbType = "DateTime NOT NULL")]
		public System.DateTime CreateTime
		{
			get
			{
				return this._CreateTime;
			}
			set
			{
				if ((this._CreateTime != value))
				{
					this._CreateTime = value;
				}
			}
		}

		private System.DateTime _LastViewTime;

		[Column(Storage = "_LastViewTime", DbType = "DateTime NOT NULL")]
		public System.DateTime LastViewTime
		{
			get
			{
				return this._LastViewTime;
			}
			set
			{
				if ((this._LastViewTime != value))
				{
					this._LastViewTime = value;
				}
			}
		}

		private int _Views;

		/// <summary>
		/// Views starts at 0 on a new instance, and nothing in this class increments it.
		/// </summary>
		[Column(Storage = "_Views", DbType = "Int NOT NULL")]
		public int Views
		{
			get
			{
				return this._Views;
			}
			set
			{
				if ((this._Views != value))
				{
					this._Views = value;
				}
			}
		}

		private decimal _Price;

		/// <summary>
		/// SQL Server rounds to two places on save: 12.345 is stored as 12.35, while the in-memory
		/// value keeps 12.345 until reloaded.
		/// </summary>
		[Column(Storage = "_Price", DbType = "Decimal(18,2) NOT NULL")]
		public decimal Price
		{
			get
			{
				return this._Price;
			}
			set
			{
				if ((this._Price != value))
				{
					this._Price = value;
				}
			}
		}

		private System.Guid _ProductCategoryId;

		[Column(Storage = "_ProductCategoryId", DbType = "UniqueIdentifier NOT NULL")]
		public System.Guid ProductCategoryId
		{
			get
			{
				return this._ProductCategoryId;
			}
			set
			{
				if ((this._ProductCategoryId != value))
				{
					this._ProductCategoryId = value;
				}
			}
		}

		private System.Guid _ProductSeriesId;

		[Column(Storage = "_ProductSeriesId", DbType = "UniqueIdentifier NOT NULL")]
		public System.Guid ProductSeriesId
		{
			get
			{
				return this._ProductSeriesId;
			}
			set
			{
				if ((this._ProductSeriesId != value))
				{
					this._ProductSeriesId = value;
				}
			}
		}

		private string _Size;

		[Column(Storage = "_Size", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
		public string Size
		{
			get
			{
				return this._Size;
			}
			set
			{
				if ((this._Size != value))
				{
					this._Size = value;
				}
			}
		}

		private System.DateTime _PublishDate;

		[Column(Storage = "_PublishDate", DbType = "DateTime NOT NULL")]
		public System.DateTime PublishDate
		{
			get
			{
				return this._PublishDate;
			}
			set
			{
				if ((this._PublishDate != value))
				{
					this._PublishDate = value;
				}
			}
		}

		private string _ProductCode;

		/// <summary>
		/// Unlike 商品编号, which has the same length of 6, this column allows null.
		/// </summary>
		[Column(Storage = "_ProductCode", DbType = "NVarChar(6)")]
		public string ProductCode
		{
			get
			{
				return this._ProductCode;
			}
			set
			{
				if ((this._ProductCode != value))
				{
					this._ProductCode = value;
				}
			}
		}

		private System.Nullable<decimal> _Integral;

		/// <summary>
		/// Decimal(18,0) keeps whole numbers only, so 10.6 assigned here is saved as 11.
		/// </summary>
		[Column(Storage = "_Integral", DbType = "Decimal(18,0)")]
		public System.Nullable<decimal> Integral
		{
			get
			{
				return this._Integral;
			}
			set
			{
				System.Nullable<decimal> first = this._Integral;
				System.Nullable<decimal> second = value;
				// The check treats null and a value as different even when the value is the
				// default: for a stored null and a new 0, both defaults are 0, but HasValue
				// differs (false vs true), so 0 is assigned; for 5 and 5, both parts match and
				// nothing changes.
				if ((first.GetValueOrDefault() != second.GetValueOrDefault() || first.HasValue != second.HasValue))
				{
					this._Integral = value;
				}
			}
		}
      private System.Nullable<decimal> _coefficient;

      /// <summary>
      /// Decimal(18,1) keeps one decimal place, so 1.25 is saved as 1.3.
      /// </summary>
      [Column(Storage = "_coefficient", DbType = "Decimal(18,1)")]
      public System.Nullable<decimal> coefficient
      {
          get
          {
              return this._coefficient;
          }
          set
          {
              System.Nullable<decimal> first = this._coefficient;
              System.Nullable<decimal> second = value;
              if ((first.GetValueOrDefault() != second.GetValueOrDefault() || first.HasValue != second.HasValue))
              {
                  this._coefficient = value;
              }
          }
      }

		private string _RecommendPicture1;

		/// <summary>
		/// RecommendPicture1 and RecommendPicture2 allow null, unlike PictureUrl, which is NOT
		/// NULL.
		/// </summary>
		[Column(Storage = "_RecommendPicture1", DbType = "NVarChar(200)")]
		public string RecommendPicture1
		{
			get
			{
				return this._RecommendPicture1;
			}
			set
			{
				if ((this._RecommendPicture1 != value))
				{
					this._RecommendPicture1 = value;
				}
			}
		}

		private string _RecommendPicture2;

		[Column(Storage = "_RecommendPicture2", DbType = "NVarChar(200)")]
		public string RecommendPicture2
		{
			get
			{
				return this._RecommendPicture2;
			}
			set
			{
				if ((this._RecommendPicture2 != value))
				{
					this._RecommendPicture2 = value;
				}
			}
		}
		#endregion

		#region l net store field
		
		private string _商品编号;

		/// <summary>
		/// Fields in this region use their non-Latin identifiers as both property and column names,
		/// since no Name is given.
		/// </summary>
		[Column(Storage = "_商品编号", DbType = "NVarChar(6) NOT NULL", CanBeNull = false)]
		public string 商品编号
		{
			get
			{
				return this._商品编号;
			}
			set
			{
				if ((this._商品编号 != value))
				{
					this._商品编号 = value;
				}
			}
		}

		private string _商品条形码;

		/// <summary>
		/// NOT NULL with a 13-character limit; a longer string fails on save.
		/// </summary>
		[Column(Storage = "_商品条形码", DbType = "NVarChar(13) NOT NULL", CanBeNull = false)]
		public string 商品条形码
		{
			get
			{
				return this._商品条形码;
			}
			set
			{
				if ((this._商品条形码 != value))
				{
					this._商品条形码 = value;
				}
			}
		}

		private string _商品名;

		[Column(Storage = "_商品名", DbType = "NVarChar(128)")]
		public string 商品名
		{
			get
			{
				return this._商品名;
			}
			set
			{
				if ((this._商品名 != value))
				{
					this._商品名 = value;
				}
			}
		}

		private string _商品日文名;

		[Column(Storage = "_商品日文名", DbType = "NVarChar(128)")]
		public string 商品日文名
		{
			get
			{
				return this._商品日文名;
			}
			set
			{
				if ((this._商品日文名 != value))
				{
					this._商品日文名 = value;
				}
			}
		}

		private string _商品规格;

		[Column(Storage = "_商品规格", DbType = "NVarChar(50)")]
		public string 商品规格
		{
			get
			{
				return this._商品规格;
			}
			set
			{
				if ((this._商品规格 != value))
				{
					this._商品规格 = value;
				}
			}
		}

		private decimal _标准价格;

		/// <summary>
		/// A Money column keeps four decimal places, more than the two of Price.
		/// </summary>
		[Column(Storage = "_标准价格", DbType = "Money NOT NULL")]
		public decimal 标准价格
		{
			get
			{
				return this._标准价格;
			}
			set
			{
				if ((this._标准价格 != value))
				{
					this._标准价格 = value;
				}
			}
		}

		private string _商品单位;

		[Column(Storage = "_商品单位", DbType = "NVarChar(10)")]
		public string 商品单位
		{
			get
			{
				return this._商品单位;
			}
			set
			{
				if ((this._商品单位 != value))
				{
					this._商品单位 = value;
				}
			}
		}

		private string _商品类别;

		[Column(Storage = "_商品类别", DbType = "NVarChar(5)")]
		public string 商品类别
		{
			get
			{
				return this._商品类别;
			}
			set
			{
				if ((this._商品类别 != value))
				{
					this._商品类别 = value;
				}
			}
		}

		private float _在库数量;

		/// <summary>
		/// Real maps to the single-precision float. The != guard compares exact values, so a NaN
		/// always counts as a change, because NaN never equals itself.
		/// </summary>
		[Column(Storage = "_在库数量", DbType = "Real NOT NULL")]
		public float 在库数量
		{
			get
			{
				return this._在库数量;
			}
			set
			{
				if ((this._在库数量 != value))
				{
					this._在库数量 = value;
				}
			}
		}

	    private float _仓库一在库量;

        /// <summary>
        /// Set independently of 在库数量 and of 仓库二在库量; no member here computes one quantity from
        /// another.
        /// </summary>
        [Column(Storage = "_仓库一在库量", DbType = "Real NOT NULL")]
        public float 仓库一在库量
	    {
            get
            {
                return this._仓库一在库量;
            }
            set
            {
                if ((this._仓库一在库量 != value))
                {
                    this._仓库一在库量 = value;
                }
            }
	    }

	    private float _仓库二在库量;

        [Column(Storage = "_仓库二在库量", DbType = "Real NOT NULL")]
        public float 仓库二在库量
	    {
            get
            {
                return this._仓库二在库量;
            }
            set
            {
                if ((this._仓库二在库量 != value))
                {
                    this._仓库二在库量 = value;
                }
            }
	    }

		private string _备注;

		[Column(Storage = "_备注", DbType = "NVarChar(50)")]
		public string 备注
		{
			get
			{
				return this._备注;
			}
			set
			{
				if ((this._备注 != value))
				{
					this._备注 = value;
				}
			}
		}

		private System.DateTime _操作时间;

		/// <summary>
		/// Like the other non-nullable DateTime columns, it must be set before saving.
		/// </summary>
		[Column(Storage = "_操作时间", DbType = "DateTime NOT NULL")]
		public System.DateTime 操作时间
		{
			get
			{
				return this._操作时间;
			}
			set
			{
				if ((this._操作时间 != value))
				{
					this._操作时间 = value;
				}
			}
		}

		private string _状态;

		[Column(Storage = "_状态", DbType = "NVarChar(10) NOT NULL", CanBeNull = false)]
		public string 状态
		{
			get
			{
				return this._状态;
			}
			set
			{
				if ((this._状态 != value))
				{
					this._状态 = value;
				}
			}
		}

		private int _最小订货单位;

		/// <summary>
		/// An int column with NOT NULL, so an unset instance saves 0.
		/// </summary>
		[Column(Storage = "_最小订货单位", DbType = "Int NOT NULL")]
		public int 最小订货单位
		{
			get
			{
				return this._最小订货单位;
			}
			set
			{
				if ((this._最小订货单位 != value))
				{
					this._最小订货单位 = value;
				}
			}
		}

		private System.Nullable<decimal> _国际运费;

		/// <summary>
		/// Nullable Money: null means no value stored, which the setter keeps distinct from 0.
		/// </summary>
		[Column(Storage = "_国际运费", DbType = "Money")]
		public System.Nullable<decimal> 国际运费
		{
			get
			{
				return this._国际运费;
			}
			set
			{
				System.Nullable<decimal> first = this._国际运费;
				System.Nullable<decimal> second = value;
				if ((first.GetValueOrDefault() != second.GetValueOrDefault() || first.HasValue != second.HasValue))
				{
					this._国际运费 = value;
				}
			}
		}

		private System.Nullable<int> _最低库存量;

		/// <summary>
		/// Nullable int, using the same HasValue-aware comparison as Integral.
		/// </summary>
		[Column(Storage = "_最低库存量", DbType = "Int")]
		public System.Nullable<int> 最低库存量
		{
			get
			{
				return this._最低库存量;
			}
			set
			{
				System.Nullable<int> first = this._最低库存量;
				System.Nullable<int> second = value;
				if ((first.GetValueOrDefault() != second.GetValueOrDefault() || first.HasValue != second.HasValue))
				{
					this._最低库存量 = value;
				}
			}
		}

		private string _商品类型;

		[Column(Storage = "_商品类型", DbType = "NVarChar(12) NOT NULL", CanBeNull = false)]
		public string 商品类型
		{
			get
			{
				return this._商品类型;
			}
			set
			{
				if ((this._商品类型 != value))
				{
					this._商品类型 = value;
				}
			}
		}

		private System.Nullable<bool> _Recommend;

		[Column(Storage = "_Recommend", DbType = "Bit")]
		public System.Nullable<bool> Recommend
		{
			get
			{
				return this._Recommend;
			}
			set
			{
				System.Nullable<bool> first = this._Recommend;
				System.Nullable<bool> second = value;
				if ((first.GetValueOrDefault() != second.GetValueOrDefault() || first.HasValue != second.HasValue))
				{
					this._Recommend = value;
				}
			}
		}

		private System.Nullable<System.DateTime> _RecommendTime;

		[Column(Storage = "_RecommendTime", DbType = "DateTime")]
		public System.Nullable<System.DateTime> RecommendTime
		{
			get
			{
				return this._RecommendTime;
			}
			set
			{
				System.Nullable<System.DateTime> first = this._RecommendTime;
				System.Nullable<System.DateTime> second = value;
				// This check is written differently but gives the same outcome as the other
				// nullable setters. null to null skips, null to a time assigns, and two times
				// assign only when they differ.
				if ((first.HasValue != second.HasValue) || (first.HasValue && (first.GetValueOrDefault() != second.GetValueOrDefault())))
				{
					this._RecommendTime = value;
				}
			}
		}

		private decimal _网络零售价;

		/// <summary>
		/// Money NOT NULL, so a new instance saves 0 unless assigned.
		/// </summary>
		[Column(Storage = "_网络零售价", DbType = "Money NOT NULL")]
		public decimal 网络零售价
		{
			get
			{
				return this._网络零售价;
			}
			set
			{
				if ((this._网络零售价 != value))
				{
					this._网络零售价 = value;
				}
			}
		}

		private System.Nullable<bool> _Focused;

		/// <summary>
		/// The property is named Focus while its field is _Focused; the column name comes from the
		/// property, so this maps to a column named Focus.
		/// </summary>
		[Column(Storage = "_Focused", DbType = "Bit")]
		public System.Nullable<bool> Focus
		{
			get
			{
				return this._Focused;
			}
			set
			{
				System.Nullable<bool> first = this._Focused;
				System.Nullable<bool> second = value;
				if ((first.GetValueOrDefault() != second.GetValueOrDefault() || first.HasValue != second.HasValue))
				{
					this._Focused = value;
				}
			}
		}

		private System.Nullable<bool> _Point;

		/// <summary>
		/// A nullable Bit column, using the same three-state comparison as Recommend.
		/// </summary>
		[Column(Storage = "_Point", DbType = "Bit")]
		public System.Nullable<bool> Point
		{
			get
			{
				return this._Point;
			}
			set
			{
				System.Nullable<bool> first = this._Point;
				System.Nullable<bool> second = value;
				if ((first.GetValueOrDefault() != second.GetValueOrDefault() || first.HasValue != second.HasValue))
				{
					this._Point = value;
				}
			}
		}
				
		private string _商品档次;

		/// <summary>
		/// A nullable string column, limited to 50 characters.
		/// </summary>
		[Column(Storage = "_商品档次", DbType = "nvarchar(50)")]
		public string 商品档次
		{
			get
			{
				return this._商品档次;
			}
			set
			{
				if ((this._商品档次 != value))
				{
					this._商品档次 = value;
				}
			}
		}

        private int _weight;

        /// <summary>
        /// A non-nullable int, so an unset instance saves 0.
        /// </summary>
        [Column(Storage = "_weight", DbType = "Int NOT NULL")]
        public int weight
        {
            get
            {
                return this._weight;
            }
            set
            {
                if ((this._weight != value))
                {
                    this._weight = value;
                }
            }
        }

		#endregion 

		#region l add field 
		
		private string _RecommendPicture3;

		/// <summary>
		/// UpdateCheck.Never leaves this column out of conflict detection, so when two contexts
		/// change it concurrently, the later save overwrites the earlier one without raising a
		/// conflict.
		/// </summary>
		[Column(Storage = "_RecommendPicture3", DbType = "NVarChar(200)", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
		public string RecommendPicture3
		{
			get
			{
				return this._RecommendPicture3;
			}
			set
			{
				if ((this._RecommendPicture3 != value))
				{
					this._RecommendPicture3 = value;
				}
			}
		}

		private string _RecommendPicture4;

		/// <summary>
		/// This column has the same concurrency treatment as RecommendPicture3.
		/// </summary>
		[Column(Storage = "_RecommendPicture4", DbType = "NVarChar(200)", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
		public string RecommendPicture4
		{
			get
			{
				return this._RecommendPicture4;
			}
			set
			{
				if ((this._RecommendPicture4 != value))
				{
					this._RecommendPicture4 = value;
				}
			}
		}

        #endregion

        #region 2011年11月15日 13:27:06

        private Nullable<decimal> _eprice;

        /// <summary>
        /// Nullable Decimal(18,2): values round to two places on save, and null is kept distinct
        /// from 0.
        /// </summary>
        [Column(Storage = "_eprice", DbType = "Decimal(18,2) null")]
        public Nullable<decimal> eprice
        {
            get
            {
                return this._eprice;
            }
            set
            {
                Nullable<decimal> first = this._eprice;
                Nullable<decimal> second = value;
                if ((first.GetValueOrDefault() != second.GetValueOrDefault() || first.HasValue != second.HasValue))
                {
                    this._eprice = value;
                }
            }
        }

        private string _procontents;

        /// <summary>
        /// A nullable string limited to 200 characters, which the setter compares by value.
        /// </summary>
        [Column(Storage = "_procontents", DbType = "nvarchar(200) null")]
        public string procontents
        {
            get
            {
                return this._procontents;
            }
            set
            {
                if ((this._procontents != value))
                {
                    this._procontents = value;
                }
            }
        }

        /// <summary>
        /// Link&lt;T&gt; is the LINQ to SQL wrapper for a single deferred-loaded column. With
        /// Storage pointing at it, the context can leave this column out of the main query and
        /// fetch it when the value is first read.
        /// </summary>
        private Link<Nullable<int>> _counts;

        [Column(Storage = "_counts", DbType = "int null")]
        public Nullable<int> counts
        {
            get
            {
                // On an entity loaded by a DataContext with deferred loading enabled, the first
                // read may run a separate query; a default Link on a new instance returns null.
                return this._counts.Value;
            }
            set
            {
                // The setter reads Value before comparing, so on a tracked entity setting counts
                // can first load the current value. The int? comparison treats null and 0 as
                // different, so either change is assigned.
                if ((this._counts.Value != value))
                {
                    this._counts.Value = value;
                }
            }
        }

        #endregion
    }
}
#pragma warning restore 1591
