/*
 * Applies integral and coefficient values to the products of one category and records each such
 * setting. It also handles cash cards: binding one to a user, listing its use log, issuing
 * numbered batches and debiting an order's amount, and it marks discount cards used. Most methods
 * work through the inherited data context m_CosmeticDC, staging changes and saving them with one
 * SubmitChanges call. That way product updates and their log row, or a debit and its use-log row,
 * are written together. The two static methods skip that context and open their own SqlConnection
 * from the connection string held in conStr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;
using System.Data.SqlClient;


namespace Cosmetic.Logic
{
    public class IntegralManager : LogicBase
    {
        /// <summary>
        /// Read once, when the type is first used; if the named connection string is missing from
        /// configuration, the lookup yields null and the type fails to initialize.
        /// </summary>
        private static string conStr = System.Configuration.ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;

        /// <summary>
        /// Returns the query itself rather than a list, so it runs against the database only when
        /// the caller enumerates it, and again on each enumeration.
        /// </summary>
        public System.Collections.IEnumerable GetIntegralLog()
        {

            var settings = from integral in m_CosmeticDC.IntegralSettings
                        select integral;
            return settings;

        }

        /// <summary>
        /// Matches products on SubCategoryId and logs a setting that records all three category
        /// ids; the product changes and the new IntegralSetting row are saved by the same
        /// SubmitChanges.
        /// </summary>
        public void WriteIntegralLog(DateTime starttime, DateTime endtime, decimal integral, decimal coefficient, Guid SupCategoryId, Guid CategoryId, Guid SubCategoryId)
        {


            List<Product> products = m_CosmeticDC.Products.Where(pt => pt.ProductCategoryId == SubCategoryId).ToList();
            // With no matching products the loop does nothing, but the setting is still logged.
            foreach (Product product in products)
            {
                product.Integral = integral;
                product.coefficient = coefficient;
            }
            IntegralSetting log = new IntegralSetting();
            log.Id = Guid.NewGuid();
            log.Integral = integral;
            log.Coefficient = coefficient;
            log.StartDate = starttime;
            log.EndDate = endtime;
            log.SupCategoryId = SupCategoryId;
            log.CategoryId = CategoryId;
            log.SubCategoryId = SubCategoryId;
            m_CosmeticDC.IntegralSettings.InsertOnSubmit(log);
            m_CosmeticDC.SubmitChanges();

        }

        /// <summary>
        /// Works like the three-id overload but matches products on CategoryId and leaves
        /// SubCategoryId at its default in the log row.
        /// </summary>
        public void WriteIntegralLog(DateTime starttime, DateTime endtime, decimal integral, decimal coefficient, Guid SupCategoryId, Guid CategoryId)
        {

            List<Product> products = m_CosmeticDC.Products.Where(pt => pt.ProductCategoryId == CategoryId).ToList();
            foreach (Product product in products)
            {
                product.Integral = integral;
                product.coefficient = coefficient;
            }
            IntegralSetting log = new IntegralSetting();
            log.Id = Guid.NewGuid();
            log.Integral = integral;
            log.Coefficient = coefficient;
            log.StartDate = starttime;
            log.EndDate = endtime;
            log.SupCategoryId = SupCategoryId;
            log.CategoryId = CategoryId;
            m_CosmeticDC.IntegralSettings.InsertOnSubmit(log);
            m_CosmeticDC.SubmitChanges();

        }

        /// <summary>
        /// Matches products on SupCategoryId and records only that id in the log row.
        /// </summary>
        public void WriteIntegralLog(DateTime starttime, DateTime endtime, decimal integral, decimal coefficient, Guid SupCategoryId)
        {

            List<Product> products = m_CosmeticDC.Products.Where(pt => pt.ProductCategoryId == SupCategoryId).ToList();
            foreach (Product product in products)
            {
                product.Integral = integral;
                product.coefficient = coefficient;
            }
            IntegralSetting log = new IntegralSetting();
            log.Id = Guid.NewGuid();
            log.Integral = integral;
            log.Coefficient = coefficient;
            log.StartDate = starttime;
            log.EndDate = endtime;
            log.SupCategoryId = SupCategoryId;
            m_CosmeticDC.IntegralSettings.InsertOnSubmit(log);
            m_CosmeticDC.SubmitChanges();

        }

        public void BindUser (string CardNum, Guid userId, string ValidateCode)
        {
            var cashcard = from cc in m_CosmeticDC.CashCard
                       where cc.CardNum == CardNum
                    select cc;
            // An unknown number throws here; the Single calls below also throw if more than one
            // card shares the number, so binding needs exactly one match, and the validate code
            // must equal the stored one exactly.
            if (cashcard.Count() == 0)
            {
                throw new Exception("该卡号不存在");
            }
            else if (cashcard.Single().ValidateCode != ValidateCode)
            {
                throw new Exception("验证码不正确");
            }

            var cash = cashcard.Single();
            cash.UserId = userId;
            m_CosmeticDC.SubmitChanges();
        
        }
        /// <summary>
        /// Returns an empty list when the card has no log entries.
        /// </summary>
        public List<CashCardUseLog> GetCardLog (string CardNum)
        {
            List<CashCardUseLog> log = (from cardlog in m_CosmeticDC.CashCardUseLogs
                         where cardlog.CardNum == CardNum
                select cardlog).ToList();

            return log;
        
        }

        public CashCard GetCashCard(string CardNum)
        {
           var cash = from card in m_CosmeticDC.CashCard
                     where card.CardNum == CardNum
                     select card;
            // Throws if the number matches no card or more than one.
            return cash.Single();
        }

        public void InsertCashCard(string Capital,int count)
        {
            string CardNum = "";
            for (int i = 0; i < count;i++ )
            {
                // The highest CardNum is the longest, and of those the greatest as a string, so
                // "AB1000" comes after "AB999". An empty table counts as "000", so the first
                // card gets number 1.
                CardNum = (from cmcn in m_CosmeticDC.CashCard
                              orderby cmcn.CardNum.Length descending, cmcn.CardNum descending
                              select cmcn.CardNum).FirstOrDefault() ?? "000";

                var cashCard = new CashCard();
                // Drops the first two characters of the highest number and parses the rest. It
                // adds i because cards staged in this loop are not saved until SubmitChanges, so
                // every pass reads the same highest number. For example, with highest "AB999",
                // Capital "AB" and count 2, the cards are "AB1000" and "AB1001".
                cashCard.CardNum = Capital + (int.Parse(CardNum.Substring(2)) + 1 + i).ToString();
                m_CosmeticDC.CashCard.InsertOnSubmit(cashCard);
            }
               // Saves the whole batch at once; with count zero nothing is staged.
               m_CosmeticDC.SubmitChanges();
        }

        public void UseDiscountCard(Order aOrder)
        {
            // An empty id means the order used no discount card; otherwise the card must be unique
            // or Single throws.
            if (aOrder.UsedDiscountCardId != "")
            {
                var disCard = (from discard in m_CosmeticDC.DiscountCards
                               where discard.Id == aOrder.UsedDiscountCardId
                               select discard).Single();
                disCard.IsUsed = true;
                m_CosmeticDC.SubmitChanges();
            }
        }
        public void UseCashCard(Order aOrder)
        {
            // UsedCashCardId is matched against the card's CardNum; an empty value means no cash
            // card was used.
            if (aOrder.UsedCashCardId!= "")
            {
                var cashCard = (from cashcard in m_CosmeticDC.CashCard
                                where cashcard.CardNum == aOrder.UsedCashCardId
                                select cashcard).Single();
                // Balance 100 and UseCashCard 30 leave 70, which is also stored on the log row as
                // the balance after use; both are saved by the one SubmitChanges.
                cashCard.balance = cashCard.balance - aOrder.UseCashCard;
                CashCardUseLog usedlog = new CashCardUseLog();
                usedlog.CreateTime = System.DateTime.Now;
                usedlog.CardNum = cashCard.CardNum;
                usedlog.Balance = cashCard.balance;
                usedlog.OrderNum = aOrder.OrderNum;
                usedlog.OrderId = aOrder.OrderId;
                usedlog.UserId = aOrder.UserId;
                usedlog.UsedAmount = aOrder.UseCashCard;
                m_CosmeticDC.CashCardUseLogs.InsertOnSubmit(usedlog);
                m_CosmeticDC.SubmitChanges();
            }

        }




        /// <summary>
        /// Returns the Integral column of the first row the query yields, as text; the finally
        /// block closes the connection whether or not the query throws.
        /// </summary>
        public static string SelectIntegral()
        {
            SqlConnection cn = new SqlConnection(conStr);
            try
            {
                cn.Open();
                string sqlCmd = "select Integral from dbo.UserIntegral ";
                SqlCommand cmd = new SqlCommand(sqlCmd, cn);
                return cmd.ExecuteScalar().ToString();
            }
            catch
            {
                throw;
            }
            finally
            { cn.Close(); }
        }

        public static void UpdateIntegral(int integral)
        {

            SqlConnection cn = new SqlConnection(conStr);
            try
            {
                cn.Open();
                // With no WHERE clause, the given value is written to every row of
                // dbo.UserIntegral; the integer goes into the SQL text as its decimal digits.
                string sqlCmd = "update dbo.UserIntegral set Integral =" + integral + " ";
                SqlCommand cmd = new SqlCommand(sqlCmd, cn);
                cmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
            finally
            { cn.Close(); }

        }
    }
}
