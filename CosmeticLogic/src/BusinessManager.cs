/*
 * Wraps the data context inherited from LogicBase with reads and writes for business records and
 * their OffSale entries. Each insert or delete marks the entity on its table and submits at once,
 * so every call is its own save. Reads filter by UserId, business number, an inclusive time window
 * or product level. They materialize with ToList, so callers get detached lists rather than live
 * queries. Monthly totals are grouped per business, and new business numbers are drawn at random
 * and checked against existing records before being returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;

namespace Cosmetic.Logic
{
    public class BusinessManager : LogicBase
    {
        /// <summary>
        /// 往DataContext里插入企业信息
        /// </summary>
        /// <param name="anBusinessInfo"></param>
        public void InsertBusinessInfo(BusinessInfo anBusinessInfo)
        {
            // InsertOnSubmit only queues the row. SubmitChanges on the next line writes it and
            // also flushes any other pending changes held by the same context.
            m_CosmeticDC.BusinessInfos.InsertOnSubmit(anBusinessInfo);
            m_CosmeticDC.SubmitChanges(); 
        }
        /// <summary>
        /// 往DataContext里删除指定企业信息
        /// </summary>
        /// <param name="anBusinessInfo"></param>
        public void DeleteBusinessInfo(BusinessInfo anBusinessInfo)
        {
            // The entity must belong to this context, for example by having been fetched through
            // it. DeleteOnSubmit queues the removal and SubmitChanges performs it.
            m_CosmeticDC.BusinessInfos.DeleteOnSubmit(anBusinessInfo);
            m_CosmeticDC.SubmitChanges();
        }
        /// <summary>
        /// 根据UserId删除对应企业信息
        /// </summary>
        /// <param name="anUserId"></param>
        public void DeleteBusinessInfo(Guid anUserId)
        {
           // If no business has this UserId, the lookup returns null and nothing is deleted.
           BusinessInfo theBusinessInfo = GetBusinessInfoById(anUserId);
           if (theBusinessInfo != null) DeleteBusinessInfo(theBusinessInfo);
        }
        /// <summary>
        /// 根据UserId查询企业信息
        /// </summary>
        /// <param name="anUserId"></param>
        /// <returns></returns>
        public BusinessInfo GetBusinessInfoById(Guid anUserId)
        {
            // Returns the first match, or null when no business has that UserId.
            // DeleteBusinessInfo(Guid) relies on that null.
            return m_CosmeticDC.BusinessInfos.FirstOrDefault(theBusinessInfo => theBusinessInfo.UserId == anUserId);
        }
        /// <summary>
        /// 根据企业编号查询企业信息
        /// </summary>
        /// <param name="BusinessNo"></param>
        /// <returns></returns>
        public BusinessInfo GetBusinessInfoByBusinessNo(string BusinessNo)
        {
            // Returns null when the number is unused, which is how RandomBusinessNo tests whether
            // a number is free.
            return m_CosmeticDC.BusinessInfos.FirstOrDefault(theBusinessInfo => theBusinessInfo.BusinessNo == BusinessNo);
        }
        /// <summary>
        /// 查询所有企业信息
        /// </summary>
        /// <returns></returns>
        public List<BusinessInfo> GetAll()
        {
            return m_CosmeticDC.BusinessInfos.ToList();
        }
        /// <summary>
        /// 插入生鲜
        /// </summary>
        /// <param name="offsale"></param>
        public void InsertOffSale(OffSale offsale)
        {
            m_CosmeticDC.OffSales.InsertOnSubmit(offsale);
            m_CosmeticDC.SubmitChanges();
        }
        /// <summary>
        /// 查询所有的生鲜根据时间段
        /// </summary>
        /// <param name="aStartDate"></param>
        /// <param name="aEndDate"></param>
        /// <returns></returns>
        public List<OffSale> GetAllbyDate(DateTime aStartDate,DateTime aEndDate)
        {
            // Both bounds are inclusive, so a record stamped exactly at aEndDate is included. An
            // end value at midnight excludes the rest of that day.
            return m_CosmeticDC.OffSales.Where(theOffSale => theOffSale.CreateTime >= aStartDate && theOffSale.CreateTime <= aEndDate).ToList();
        }
        /// <summary>
        /// 根据企业编号查询相应的生鲜信息
        /// </summary>
        /// <returns></returns>
        public List<OffSale> GetAllByDateByBusinessNo(string aBusinessNo,DateTime aStartDate,DateTime aEndDate)
        {
            return m_CosmeticDC.OffSales.Where(theOffSale => theOffSale.BusinessNo == aBusinessNo 
                                                          && theOffSale.CreateTime >= aStartDate 
                                                          && theOffSale.CreateTime <= aEndDate).ToList();
        }
        /// <summary>
        /// 根据企业编号查询时间段下的生鲜信息
        /// </summary>
        /// <param name="aBusinessNo"></param>
        /// <param name="aStartDate"></param>
        /// <param name="aEndDate"></param>
        /// <param name="aLevel"></param>
        /// <returns></returns>
        public List<OffSale> GetOffSaleByDateByLevel(string aBusinessNo,DateTime aStartDate,DateTime aEndDate,string aLevel)
        {
            // Uses the same window and business filter as GetAllByDateByBusinessNo and adds an
            // exact ProductLevel string match.
            return m_CosmeticDC.OffSales.Where(theOffSale => theOffSale.BusinessNo == aBusinessNo
                                                          && theOffSale.CreateTime >= aStartDate
                                                          && theOffSale.CreateTime <= aEndDate
                                                          && theOffSale.ProductLevel == aLevel).ToList();
        }
        /// <summary>
        /// 根据年月数查询企业上传的生鲜数量
        /// </summary>
        /// <param name="aMonth"></param>
        /// <returns></returns>
        public IList GetCountByMonth(DateTime aMonth)
        {
            // Only the year and month of aMonth are compared, so any day within a month gives the
            // same result. Matching records are grouped per BusinessNo, with a count and the sums
            // of both price fields.
            var newOffSale = from theOffSale in m_CosmeticDC.OffSales
                             where theOffSale.CreateTime.Year == aMonth.Year
                                && theOffSale.CreateTime.Month == aMonth.Month
                             group theOffSale by theOffSale.BusinessNo into OffSales
                             select new
                             {
                                 BusinessNo = OffSales.Key,
                                 Count = OffSales.Count(),
                                 OffSalePrice = OffSales.Sum(o => o.OffSalePrice),
                                 DiscountPrice = OffSales.Sum(o => o.DiscountPrice),
                             };
            // The rows are anonymous objects returned as an untyped IList. Callers can reach
            // BusinessNo, Count, OffSalePrice and DiscountPrice only through reflection or data
            // binding.
            return newOffSale.ToList();
        }
        /// <summary>
        /// 生成企业编号的方法
        /// </summary>
        /// <returns></returns>
        public string RandomBusinessNo()
        {
            string Vchar = "1,2,3,4,5,6,7,8,9,A,B,C,D,E,F,G,H,I,J,K,L,M,N,P,Q,R,S,T,U,V,W,X,Y,Z";   //在这里设置字符数组,有没有都无所谓，我是为了方便改字符只要改这个数组就可以了
            char[] Vcarr = { ',' };                         //数组中字符分割方式
            // The count argument exceeds the number of pieces, so every entry is split out. That
            // gives 34 symbols: the digits 1 to 9 and the letters A to Z without O.
            string[] chararr = Vchar.Split(Vcarr, Vchar.Length);
            string VNum = "";
            Random rand = new Random();

            // Seven draws from 34 symbols give 34^7, about 52.5 billion possible numbers.
            for (int i = 0; i < 7; i++)
            {

                VNum += chararr[rand.Next(chararr.Length)];
            }
            // A number already held by a business is rejected, and the whole seven-character draw
            // repeats through recursion until a free one is found.
            if (GetBusinessInfoByBusinessNo(VNum) == null)
            {
                return VNum;
            }
            else
            {
                return RandomBusinessNo();
            }
        }
    }
}
