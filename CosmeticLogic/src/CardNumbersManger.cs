/*
 * Manages card-number records. Insert, delete and lookups use the LINQ to SQL data context
 * inherited from LogicBase, while UpdateInformation changes the used flag over its own
 * SqlConnection. Lookups by card string treat missing or repeated matches differently: CheckExists
 * returns a bool, CheckExistes returns null unless exactly one row matches, and GetCashCard throws
 * unless exactly one row matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.Data.Linq;
using Cosmetic.DataEntity;
using System.Configuration;
using System.Data.SqlClient;

namespace Cosmetic.Logic
{
    public class CardNumbersManger : LogicBase
    {
        public void Insert(cardnumber anumber)
        {
            m_CosmeticDC.cardnumber.InsertOnSubmit(anumber);
            m_CosmeticDC.SubmitChanges();

        }
        public void Delete(cardnumber anumber)
        {
            m_CosmeticDC.cardnumber.DeleteOnSubmit(anumber);
            m_CosmeticDC.SubmitChanges();
        }
        public List<cardnumber> GetAll()
        {
            IQueryable<cardnumber> query =
                    from theCard in m_CosmeticDC.cardnumber
                    select theCard;
            return query.ToList();
        }
        /// <summary>
        /// Inner-joins numbers with Users, so numbers whose userid has no user are left out. It
        /// returns the query itself, which runs only when enumerated, so the data context must
        /// still be usable then. Items are anonymous objects, readable by reflection or data
        /// binding.
        /// </summary>
        public IEnumerable GetAllnumbers()
        {
            var items = from theCard in m_CosmeticDC.numbers join theUser in m_CosmeticDC.Users on theCard.userid equals theUser.UserId select new { theCard.id, isuserd = theCard.IsUsed, theCard.number, theCard.ynumber };
            return items;
        }
        public bool CheckExists(string uername)
        {
            List<cardnumber> list = (from theCard in m_CosmeticDC.cardnumber where theCard.cardnumbers.Equals(uername) select theCard).ToList<cardnumber>();
            return list.Count > 0;

        }
        /// <summary>
        /// Returns null for zero matches and also for duplicates.
        /// </summary>
        public cardnumber CheckExistes(string uername)
        {
            List<cardnumber> list = (from theCard in m_CosmeticDC.cardnumber where theCard.cardnumbers.Equals(uername) select theCard).ToList<cardnumber>();
            if (list.Count == 1)
            {
                return list[0];
            }
            else
                return null;

        }
        cardnumber m_cardnumber = new cardnumber();
        /// <summary>
        /// Single throws when no row, or more than one row, has this id.
        /// </summary>
        public cardnumber GetProductById(int aProductId)
        {
            return m_CosmeticDC
                .cardnumber
                .Single(theProect => theProect.id == aProductId);
        }

        public cardnumber GetCashCard(string CardNum)
        {
            var cardq = from card in m_CosmeticDC.cardnumber where card.cardnumbers == CardNum select card;
            return cardq.Single();

        }
        /// <summary>
        /// Sets the Isuserd column of the row whose id matches and leaves its other columns as they
        /// were.
        /// </summary>
        public static void UpdateInformation(int id, bool a)
        {
            string dsn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(dsn);
            try
            {
                conn.Open();
                string sql = String.Empty;
                sql = "UPDATE [cardnumber]  SET [Isuserd] = @isUsed  WHERE id = @id";
                SqlCommand command = new SqlCommand(sql, conn);
                command.Parameters.AddWithValue("@isUsed", a);
                command.Parameters.AddWithValue("@id", id);
                command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
