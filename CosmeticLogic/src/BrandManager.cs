/*
 * Runs brand operations through the data context m_CosmeticDC: adding, deleting with all of a
 * brand's series, duplicate checks, and lookups by id, area, category name and English initial.
 * Insert and Delete submit their changes at once. One initial-letter overload queries the
 * database; another filters a list already in memory, and the area overloads feed GetBrandByArea's
 * results into that list filter.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using Cosmetic.DataAccess;
using Cosmetic.DataEntity;


namespace Cosmetic.Logic
{
	/// <summary>
	/// 品牌管理
	/// </summary>
	public class BrandManager : LogicBase
	{
		/// <summary>
		/// Used by Delete to remove every series of a brand before the brand itself.
		/// </summary>
		private ProductSeriesManager m_SeriesManager = new ProductSeriesManager();

		/// <summary>
		/// 新增品牌
		/// </summary>
		public void Insert(Brand aBrand)
		{
			m_CosmeticDC.Brands.InsertOnSubmit(aBrand);
			m_CosmeticDC.SubmitChanges();
		}

		/// <summary>
		/// 一并删除该品牌下所有系列
		/// </summary>
		/// <param name="aBrand"></param>
		public void Delete(Brand aBrand)
		{
			// Copies the series into a list so the loop does not walk the association while the
			// deletions run.
			List<ProductSeries> allSeries = aBrand.ProductSeries.ToList();
			foreach (ProductSeries series in allSeries)
			{
				// Fetches each series again by id through the series manager and deletes that
				// entity.
				m_SeriesManager.Delete(m_SeriesManager.GetProductSeriesById(series.ProductSeriesId));
			}

			// The brand is removed only after all of its series.
			m_CosmeticDC.Brands.DeleteOnSubmit(aBrand);
			m_CosmeticDC.SubmitChanges();
		}

		/// <summary>
		/// 检查品牌是否存在
		/// </summary>
		/// <param name="aEnglishName">品牌英文名</param>
		/// <param name="aChineseName">品牌中文名</param>
		/// <returns>返回True为存在，返回False为不存在</returns>
		public bool CheckExists(string aEnglishName, string aChineseName)
		{
			// Both names must match exactly, so a brand with the same English name but a different
			// Chinese name counts as absent.
			List<Brand> allBrands = (from theBrand in m_CosmeticDC.Brands
									 where theBrand.EnglishName == aEnglishName && theBrand.ChineseName == aChineseName
									 select theBrand).ToList<Brand>();

			return allBrands.Count > 0;
		}

		/// <summary>
		/// 重载，检查品牌是否存在，
		/// </summary>
		/// <param name="aBrand">品牌实体</param>
		/// <returns>True为存在，False为不存在</returns>
		public bool CheckExists(Brand aBrand)
		{
			// Leaves out the brand's own id, so saving an existing brand unchanged is not reported
			// as a duplicate of itself.
			List<Brand> allBrands = (from theBrand in m_CosmeticDC.Brands
									 where theBrand.EnglishName == aBrand.EnglishName
										 && theBrand.ChineseName == aBrand.ChineseName
										 && theBrand.BrandId != aBrand.BrandId
									 select theBrand).ToList<Brand>();

			return allBrands.Count > 0;
		}

		/// <summary>
		/// 检查品牌下，品牌系列是否已经存在
		/// </summary>
		/// <param name="aBrand">品牌信息</param>
		/// <param name="aSeriesName">系列名</param>
		public bool CheckContains(Brand aBrand, string aSeriesName)
		{
			return CheckContains(aBrand.BrandId, aSeriesName);		
		}

		/// <summary>
		/// 检查某品牌是否有包含指定名称的系列
		/// </summary>
		/// <param name="aBrandId"></param>
		/// <param name="aSeriesName"></param>
		/// <returns></returns>
		public bool CheckContains(Guid aBrandId, string aSeriesName)
		{
			// The series name is matched only within the given brand, so the same name under
			// another brand gives false.
			List<ProductSeries> allSeries = (from theSeries in m_CosmeticDC.ProductSeries
											 where theSeries.Name == aSeriesName && theSeries.BrandId == aBrandId
											 select theSeries).ToList<ProductSeries>();

			return allSeries.Count > 0;				
		}

		/// <summary>
		/// 根据ID取得品牌信息
		/// </summary>
		/// <param name="aBrandId">品牌ID</param>
		/// <returns></returns>
		public Brand GetBrandById(Guid aBrandId)
		{
			// Single throws if no brand, or more than one, has this id.
			return m_CosmeticDC.Brands.Single(theBrand => theBrand.BrandId == aBrandId);
		}

		/// <summary>
		/// 返回所有品牌
		/// </summary>
		/// <returns>品牌列表</returns>
		public List<Brand> GetAll()
		{
			// Ascending by English name, whereas the area query sorts descending.
			return (from theBrand in m_CosmeticDC.Brands
					orderby theBrand.EnglishName
					select theBrand).ToList<Brand>();
		}

		/// <summary>
		/// 按所属区域，返回品牌
		/// </summary>
		/// <param name="aBrandArea">品牌区域（categoryType=0）</param>
		/// <returns>品牌列表</returns>
		public List<Brand> GetBrandByArea(Category aBrandArea)
		{
			return GetBrandByArea(aBrandArea.CategoryId);
		}

		/// <summary>
		/// 按所属区域，返回品牌
		/// </summary>
		/// <param name="aBrandAreaId">品牌区域（categoryType=0）的ID</param>
		/// <returns>品牌列表</returns>
		public List<Brand> GetBrandByArea(Guid aBrandAreaId)
		{
			return (from theBrand in m_CosmeticDC.Brands
					where theBrand.BrandAreaCategoryId == aBrandAreaId
					orderby theBrand.EnglishName descending
					select theBrand).ToList<Brand>();
		}

        /// <summary>
        /// 根据类别取得品牌
        /// </summary>
        /// <returns>根据类别取得的品牌</returns>
        public List<Brand> GetBrandByCategoryName(string name)
        { 
            // The inner Single throws when no category, or several, have this name. The brands
            // come back in no set order.
            return m_CosmeticDC.Brands
                .Where(theBrand => theBrand.BrandAreaCategoryId ==
                    (m_CosmeticDC.Categories.Where(category => category.Name == name).
                     Select(category => category.CategoryId).Single()))
                .ToList();
        }

		/// <summary>
		/// 首字母来按品牌查找
		/// </summary>
		/// <param name="aLetter">首字母</param>
		/// <returns>品牌列表</returns>
		public List<Brand> GetBrandByInitial(string aLetter)
		{
			// Only the first character of aLetter is used, and an empty string throws here.
			// Example: "B" becomes 'b', which falls within a–z, so this returns brands whose
			// English name starts with b or B, ordered by Name.
			if (aLetter.ToLower()[0] >= 'a' && aLetter.ToLower()[0] <= 'z')
			{
				return (from theBrand in m_CosmeticDC.Brands
						where theBrand.EnglishName.ToLower()[0] == aLetter.ToLower()[0]
						orderby theBrand.Name
						select theBrand).ToList<Brand>();
			}
			else
			{
				// Any other first character, such as a digit, selects the brands whose English
				// name starts outside a–z (codes 97–122).
				return (from theBrand in m_CosmeticDC.Brands
						where theBrand.EnglishName.ToLower()[0] < 97 || theBrand.EnglishName.ToLower()[0] > 122
						orderby theBrand.Name
						select theBrand).ToList<Brand>();
			}
		}

		/// <summary>
		/// 首字母来按品牌查找
		/// </summary>
		/// <param name="aLetter">首字母</param>
		/// <param name="aBrandList">品牌列表</param>
		/// <returns>品牌列表</returns>
		public List<Brand> GetBrandByInitial(string aLetter, List<Brand> aBrandList)
		{
			// This test is char.IsLetter rather than the a–z range. A non-Latin letter therefore
			// takes this branch and matches only names starting with that letter. The result keeps
			// the input list's order.
			if (char.IsLetter(aLetter, 0))
			{
				return (aBrandList.Where(theBrand => 
					theBrand.EnglishName.ToLower()[0] == aLetter.ToLower()[0]))
					.ToList<Brand>();
			}
			else
			{
				return (aBrandList.Where(theBrand =>
					theBrand.EnglishName.ToLower()[0] < 'a' || theBrand.EnglishName.ToLower()[0] > 'z'))
					.ToList<Brand>();
			}
		}

		/// <summary>
		/// 根据字母和区域获取品牌
		/// </summary>
		/// <param name="aLetter">字母</param>
		/// <param name="aBrandArea">品牌区域（CategoryType=0）</param>
		/// <returns>品牌列表</returns>
		public List<Brand> GetBrandByInitial(string aLetter, Category aBrandArea)
		{
			// The area list comes back descending by English name, and the filter keeps that
			// order.
			return GetBrandByInitial(aLetter, GetBrandByArea(aBrandArea));
		}

		/// <summary>
		/// 根据字母和区域获取品牌
		/// </summary>
		/// <param name="aLetter">字母</param>
		/// <param name="aBrandAreaId">品牌区域（CategoryType=0）的ID</param>
		/// <returns>品牌列表</returns>
		public List<Brand> GetBrandByInitial(string aLetter, Guid aBrandAreaId)
		{
			// Same as the Category overload, but it takes the area id directly.
			return GetBrandByInitial(aLetter, GetBrandByArea(aBrandAreaId));
		}
	}
}
