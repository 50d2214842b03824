/*
 * Manages recharge card records in the numbers table. It inserts and deletes through the inherited
 * data context, looks cards up by card number, row id or user id, and joins cards with their
 * users' phone numbers. The lookups treat no match or several matches differently: GetProductById
 * throws, CheckExistes and GetnumbersByuserid return null unless exactly one row matches, and
 * GetnumbersByuserid1 returns the first of any matches. The two static update methods write
 * straight to the database over their own connection, so entities already loaded through the data
 * context are not updated by them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using Cosmetic.DataEntity;

namespace Cosmetic.Logic
{
    public class numbersManger : LogicBase
    {
        /// <summary>
        /// 添加充值卡信息
        /// </summary>
        /// <param name="anumber">充值卡对象</param>
        public void Insert(numbers anumber)
        {
            // The card is written before the method returns, and errors from SubmitChanges
            // propagate to the caller.
            m_CosmeticDC.numbers.InsertOnSubmit(anumber);
            m_CosmeticDC.SubmitChanges();
        }
        /// <summary>
        /// 删除充值卡信息
        /// </summary>
        /// <param name="anumber">充值卡对象</param>
        public void Delete(numbers anumber)
        {
            // The card must be tracked by this context, such as one from GetProductById or GetAll.
            m_CosmeticDC.numbers.DeleteOnSubmit(anumber);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 获取充值卡信息
        /// </summary>
        /// <returns>充值卡列表</returns>
        public List<numbers> GetAll()
        {

            var results = from theCard in m_CosmeticDC.numbers
                      select theCard;
            return results.ToList();
        }

        /// <summary>
        /// 获取充值卡及其用户电话信息
        /// </summary>
        /// <returns></returns>
        public IEnumerable GetAllnumbers()
        {


            // This is an inner join on userid, so cards whose userid has no matching User row are
            // left out.
            var cards = from theCard in m_CosmeticDC.numbers
                                    join theUser in m_CosmeticDC.Users on theCard.userid equals theUser.UserId 
                                    select new
                                    {
                                        id = theCard.id,
                                        number = theCard.number,
                                        blances = theCard.blances,
                                        isuserd = theCard.IsUsed,
                                        ynumber = theCard.ynumber,
                                        blance = theCard.blance,
                                       tel=theUser.tel 
                                    };

            // The query is returned unexecuted as a non-generic IEnumerable of an anonymous type.
            // It hits the database each time it is enumerated, and consumers must bind by the
            // property names id, number, blances, isuserd, ynumber, blance and tel.
            return cards;

        }

        /// <summary>
        /// 是否存电、充值卡
        /// </summary>
        /// <returns></returns>
        public bool CheckExists(string uername)
        {
            // Only the number column is projected because just the count matters; one or more
            // matching cards give true.
            var results = from theCard in m_CosmeticDC.numbers
                          where theCard.number == uername
                          select theCard.number;
            List<string> cards = results.ToList<string>();

            return cards.Count > 0;
        }


        /// <summary>
        /// 是否查询电、充值
        /// </summary>
        /// <returns></returns>
        public numbers CheckExistes(string uername)
        {
            var results = from theCard in m_CosmeticDC.numbers
                          where theCard.number == uername
                          select theCard;

            List<numbers> cards = results.ToList<numbers>();

            // A card number that matches two or more rows is treated like no match and yields
            // null.
            if (cards.Count == 1)
            {
                return cards[0];
            }
            else
                return null;
        }

        /// <summary>
        /// 贺电、充值卡ID查询获取
        /// </summary>
        /// <param name="aProductId">贺电、充值卡查询ID</param>
        /// <returns>贺电、充值卡DateEnetity</returns>
        public numbers GetProductById(int aProductId)
        {
            // Single throws when the id matches no row or more than one.
            return (from theProect in m_CosmeticDC.numbers
                    where theProect.id == aProductId
                    select theProect).Single<numbers>();
        }
        /// <summary>
        /// 充值卡卡号查询获取
        /// </summary>
        /// <param name="userid">充值卡卡号</param>
        /// <returns>充值卡DateEnetity</returns>
        public numbers GetnumbersByuserid(string userid)
        {
            // Filters on the card number column, not on userid, with the same exactly-one-or-null
            // rule as CheckExistes.
            var results = from theCard in m_CosmeticDC.numbers
                          where theCard.number == userid
                          select theCard;
            List<numbers> aallnumbers = results.ToList<numbers>();
            if (aallnumbers.Count == 1)
                return aallnumbers[0];
            else
                return null;
        }
        /// <summary>
        /// 获取充值卡 UserId查询获取
        /// </summary>
        /// <param name="userid">充值卡 UserId</param>
        /// <returns>电、充值卡信息DateEnetity</returns>
        public numbers GetnumbersByuserid1(Guid userid)
        {
            // Filters on the owning user's id. When a user has several cards the first row
            // returned is used, and since the query sets no order, which card that is is not
            // fixed.
            var results = from theCard in m_CosmeticDC.numbers
                          where theCard.userid == userid
                          select theCard;
            List<numbers> aallnumbers = results.ToList<numbers>();
            if (aallnumbers.Count >= 1)
                return aallnumbers[0];
            else
                return null;
        }

        /// <summary>
        /// 更新电、充值卡信息
        /// </summary>
        /// <param name="id">ID</param>
        public static   void UpdateInformation(int id,Boolean isUse,Guid userid ,decimal? blance)
        {
            string connectingString = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection aSqlConnection = new SqlConnection(connectingString);
            try
            {
                aSqlConnection.Open();
                string sql = string.Empty;
                // Overwrites IsUsed, userid and blance together for one card and leaves the other
                // columns unchanged.
                sql = "UPDATE [numbers]  SET [IsUsed] = @IsUsed  ,[userid] = @userid,[blance] = @blance WHERE id=@id";
                SqlCommand cmd = new SqlCommand(sql, aSqlConnection);
                cmd.Parameters.AddWithValue("@IsUsed", isUse);
                cmd.Parameters.AddWithValue("@userid", userid);
                // A null blance is sent as DBNull.Value so the column becomes SQL NULL; a
                // parameter whose value is plain null would not be sent at all.
                cmd.Parameters.AddWithValue("@blance", (object)blance ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@id", id);
                // The affected-row count is ignored, so an id that matches no card changes nothing
                // and raises no error.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // Closes the connection whether the update succeeded or threw.
                aSqlConnection.Close();
            }
        }

        /// <summary>
        /// 更新电、充值卡信息
        /// </summary>
        /// <param name="id">ID</param>
        public static   void UpdateInformations(int id, Guid userid)
        {
            string connectingString = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection aSqlConnection = new SqlConnection(connectingString);
            try
            {
                aSqlConnection.Open();
                string sql = string.Empty;
                // The Guid passed in as userid is stored in the ProductId column, and the row's
                // userid column is not touched.
                sql = "UPDATE [numbers]  SET [ProductId] = @ProductId WHERE id=@id";
                SqlCommand cmd = new SqlCommand(sql, aSqlConnection);
                cmd.Parameters.AddWithValue("@ProductId", userid);
                cmd.Parameters.AddWithValue("@id", id);
                cmd.ExecuteNonQuery();
            }
            finally
            {
                aSqlConnection.Close();
            }
        }

        private numbers m_numbers = new numbers();
    }
}
