/*
 * Reads and writes user rows, discount cards and order totals through the LINQ to SQL data context
 * m_CosmeticDC inherited from LogicBase. Insert and Delete queue a change and submit it at once.
 * The single-user lookups share one pattern: they load every matching row and return it only when
 * exactly one matches, otherwise null. The order totals load the rows and sum Price in memory.
 * UpdateInformations is static, skips the context and runs a parameterized UPDATE over its own
 * SqlConnection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;
using System.Configuration;
using System.Data.SqlClient;
using System.Data.Linq;
using System.Data;
namespace Cosmetic.Logic
{
    public class xUserManager:LogicBase
    {
        public void Insert(Cosmetic.DataEntity.xuser aUser)
        {
            // Calling SubmitChanges right after queuing writes the row at once, and also submits
            // any other change already pending on the same context.
            this.m_CosmeticDC.xuser.InsertOnSubmit(aUser);
            this.m_CosmeticDC.SubmitChanges();
        }

        public void Delete(Cosmetic.DataEntity.xuser aUser)
        {
            this.m_CosmeticDC.xuser.DeleteOnSubmit(aUser);
            this.m_CosmeticDC.SubmitChanges();
        }
        public List<Cosmetic.DataEntity.xuser> GetAlles(string aTel)
        {

            // Returns the users with this tel, newest first by time; an unmatched tel gives an
            // empty list.
            var query = this.m_CosmeticDC.xuser.Where(theUser => theUser.tel == aTel).OrderByDescending(theUser => theUser.time).ToList();
            return query;
        }
        public Cosmetic.DataEntity.xuser GetUserById(Guid aUserId)
        {
            // Loading to a list instead of calling Single makes a missing or duplicated id give
            // null rather than throw.
            List<Cosmetic.DataEntity.xuser> aUser = this.m_CosmeticDC.xuser.Where(theUser => (theUser.id == aUserId)).ToList();
            if (aUser.Count == 1)
            {
                return aUser[0];
            }
            return null;
        }
        public Cosmetic.DataEntity.xuser GetUserByIds(Guid aUserId)
        {
            List<Cosmetic.DataEntity.xuser> aUser = this.m_CosmeticDC.xuser.Where(theUser => (theUser.id == aUserId)).ToList();
            if (aUser.Count == 1)
            {
                return aUser[0];
            }
            return null;
        }
        public Cosmetic.DataEntity.xuser LoginValidate(string aName, string aPassword)
        {
            // Name and mima must match in the same row; two matching rows give null just as none
            // do.
            List<Cosmetic.DataEntity.xuser> aUser = this.m_CosmeticDC.xuser.Where(theUser => theUser.name == aName && theUser.mima == aPassword).ToList();
            if (aUser.Count == 1)
            {
                return aUser[0];
            }
            return null;
        }
        public Cosmetic.DataEntity.xuser GetUserByEmail(string anEmail)
        {
            List<Cosmetic.DataEntity.xuser> aUser = this.m_CosmeticDC.xuser.Where(theUser => theUser.email == anEmail).ToList();
            if (aUser.Count == 1)
            {
                return aUser[0];
            }
            return null;
        }
        public Cosmetic.DataEntity.xuser GetUserByname(string anEmail)
        {
            List<Cosmetic.DataEntity.xuser> aUser = this.m_CosmeticDC.xuser.Where(theUser => theUser.name == anEmail).ToList();
            if (aUser.Count == 1)
            {
                return aUser[0];
            }
            return null;
        }
        public List<DiscountCard> GetDiscountCardByUserId(Guid UserId)
        {
            List<Cosmetic.DataEntity.DiscountCard> discountCards = this.m_CosmeticDC.DiscountCards.Where(dis=>dis.UserId==UserId).ToList();
            return discountCards;
        }
        public Cosmetic.DataEntity.DiscountCard GetDiscountCardById(string Id)
        {
            // Single throws InvalidOperationException when zero or several cards have this Id,
            // unlike the user lookups that return null.
            Cosmetic.DataEntity.DiscountCard discountCard = this.m_CosmeticDC.DiscountCards.Where(dis => dis.Id ==Id).Single();
            return discountCard;
        }

        public decimal GetAccConsume(Guid UserId)
        {
            // Every order of the user counts, whatever its State; prices 10 and 25.5 give 35.5,
            // and a user without orders gets 0.
            List<Cosmetic.DataEntity.Order> orders = this.m_CosmeticDC.Orders.Where(ord=>ord.UserId==UserId).ToList();
            decimal sum=0;

            for (int i = 0; i < orders.Count; i++)
            {
                sum += orders[i].Price;
            }
          
            return sum;
        }
        public decimal GetAccBack(Guid UserId)
        {
            // Only orders whose State equals 取消 are summed, so this total is part of what
            // GetAccConsume adds up.
            List<Cosmetic.DataEntity.Order> orders = this.m_CosmeticDC.Orders.Where(ord => ord.UserId == UserId&&ord.State=="取消").ToList();
            decimal sum = 0;

            for (int i = 0; i < orders.Count; i++)
            {
                sum += orders[i].Price;
            }

            return sum;
        }


        public List<xuser> GetAlles1()
        {

            var query = this.m_CosmeticDC.xuser.OrderByDescending(theUser => theUser.time).ToList();
            return query;
        }
        public System.Collections.IEnumerable GetAllnumbers()
        {
            // Inner self-join pairs each row with the row whose id equals its tuserid and takes
            // that row's name as tname; rows whose tuserid matches no id drop out. The query is
            // returned unexecuted and runs when enumerated.
            var users = from theUser in this.m_CosmeticDC.xuser
                          join thexuser in this.m_CosmeticDC.xuser
                          on theUser.tuserid equals thexuser.id                         
                          select new { id = theUser.id, name = theUser.name, email = theUser.email, mima = theUser.mima, jibie = theUser.jibie, tel = theUser.tel, type = theUser.type, time = theUser.time, vlause = theUser.vlause, tname = thexuser.name };
            return users;
        }

        #region 修改接口
        public static void UpdateInformations(Guid id, string aLevel)
        {
            // The update uses its own connection, so it runs apart from m_CosmeticDC and any
            // changes pending there.
            string connString = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(connString);
            try
            {
                conn.Open();
                string SelectSql = string.Empty;
                SelectSql = "UPDATE [xuser]  SET [jibie]=@jibie  WHERE id=@id";
                SqlCommand cmd = new SqlCommand(SelectSql, conn);
                // A null aLevel is stored as an empty string rather than passed as null.
                cmd.Parameters.AddWithValue("@jibie", aLevel ?? string.Empty);
                cmd.Parameters.AddWithValue("@id", id);
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // Closing in finally frees the connection even when Open or ExecuteNonQuery
                // throws; the exception still propagates.
                conn.Close();
            }
        }



        public List<Cosmetic.DataEntity.xuser> GetAlles10(Guid userid)
        {
            // Lists the users whose tuserid equals the given id, newest first: the same link
            // GetAllnumbers joins on.
            var query = this.m_CosmeticDC.xuser.Where(theUser => theUser.tuserid == userid).OrderByDescending(theUser => theUser.time).ToList();
             return query;
        }


     
        #endregion 修改接口
    }
}
