/*
 * Adds, removes and looks up advertisements through the inherited data context m_CosmeticDC.
 * Insert and Delete each queue one change and submit it at once. The lookups find an ad by its id
 * or list the ads for a page.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Cosmetic.DataEntity;

namespace Cosmetic.Logic
{
    public class AdManager : LogicBase
    {
        /// <summary>
        /// 增加广告
        /// </summary>
        /// <param name="anAdvertising">需要新增的广告</param>
        public void Insert(Advertising anAdvertising)
        {
            m_CosmeticDC.Advertisings.InsertOnSubmit(anAdvertising);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 删除广告
        /// </summary>
        /// <param name="anAdvertising">需要删除的广告</param>
        public void Delete(Advertising anAdvertising)
        {
            m_CosmeticDC.Advertisings.DeleteOnSubmit(anAdvertising);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 根据广告编号搜索广告
        /// </summary>
        /// <param name="anAdId">广告编号</param>
        /// <returns>包含指定广告编号的广告对象</returns>
        public Advertising GetById(Guid anAdId)
        {
            // SingleOrDefault gives null when no ad has this id, and it throws if more than one ad
            // does.
            return m_CosmeticDC.Advertisings.SingleOrDefault(theAd => theAd.AdId == anAdId);
        }

        /// <summary>
        /// 根据页面获取相应广告
        /// </summary>
        /// <param name="aPage">页面</param>
        /// <returns>该页面的广告列表</returns>
        public List<Advertising> GetByPage(string aPage)
        {
            // The filter matches the Page value exactly, and a page with no ads gives an empty
            // list rather than null.
            return (from theAd in m_CosmeticDC.Advertisings
                    where theAd.Page.Equals(aPage)
                    select theAd).ToList();
        }
    }
}
