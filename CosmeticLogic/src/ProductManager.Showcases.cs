using System;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;
using Cosmetic.DataEntity;

namespace Cosmetic.Logic
{
	public partial class ProductManager : LogicBase
	{
		/// <summary>
		/// 删除精品家居
		/// </summary>
		/// <param name="Id"></param>
		public void DeletePlateHouseHold(int Id)
		{
			// Single() throws when no entry has this Id, so deleting twice fails rather than doing
			// nothing.
			PlateHouseHold houseHold = m_CosmeticDC.PlateHouseHolds.Where(theHouseHold => theHouseHold.Id == Id).Single();
			m_CosmeticDC.PlateHouseHolds.DeleteOnSubmit(houseHold);
			m_CosmeticDC.SubmitChanges();
		}

		/// <summary>
		/// 删除精品服饰
		/// </summary>
		/// <param name="Id"></param>
		public void DeletePlateExcellentCloth(int Id)
		{
			PlateExcellentCloth cloth = m_CosmeticDC.PlateExcellentCloths.Where(theCloth => theCloth.Id == Id).Single();
			m_CosmeticDC.PlateExcellentCloths.DeleteOnSubmit(cloth);
			m_CosmeticDC.SubmitChanges();
		}

		/// <summary>
		/// 获取精品日化
		/// </summary>
		/// <returns></returns>
		public IEnumerable GetPlateJapaneseCosmetic()
		{
			var query = from theJC in m_CosmeticDC.PlateJapaneseCosmetics
				    join theProductInfo in m_CosmeticDC.ProductInfos 
				    on theJC.ProductId equals theProductInfo.ProductId
				    select new
				    {
					    theJC.Id,
					    theJC.Sequence,
					    theProductInfo.ProductId,
					    ProductName = theProductInfo.Name,
					    theProductInfo.PictureUrl,
					    ProductView = theProductInfo.Views,
					    ProductComment = m_CosmeticDC.Products.Where(theProduct => theProduct.ProductId == theProductInfo.ProductId).Select(theProduct => theProduct.Comments.Count).Single()
				    }
			;
			// Distinct() drops entries whose projected fields are all equal. Rows differing in Id
			// stay separate. The Sequence order follows Distinct, which would drop an order given
			// before it.
			return query.Distinct().OrderBy(theJC => theJC.Sequence);
		}
	}
}
