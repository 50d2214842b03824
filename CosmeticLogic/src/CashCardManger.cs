/*
 * Handles cash-card rows. Entity insert and delete, and lookups by CardNum, go through the
 * inherited data context. UpdateInformation marks a card used and assigns it to a user with direct
 * SQL on a fresh connection that finally closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.Data.Linq;
using Cosmetic.DataEntity;
using System.Data.SqlClient;
using System.Configuration;


namespace Cosmetic.Logic
{
    public class CashCardManger : LogicBase
    {
        public void Insert(CashCard aProduct)
        {
            m_CosmeticDC.CashCard.InsertOnSubmit(aProduct);
            m_CosmeticDC.SubmitChanges();

        }
        public void Delete(CashCard aProduct)
        {
            m_CosmeticDC.CashCard.DeleteOnSubmit(aProduct);
            m_CosmeticDC.SubmitChanges();
        }
        /// <summary>
        /// Returns the card only when exactly one row has this CardNum. No match or a duplicate
        /// gives null.
        /// </summary>
        public CashCard CheckExistes(string uername)
        {
            List<CashCard> list = (from theCard in m_CosmeticDC.CashCard where theCard.CardNum.Equals(uername) select theCard).ToList<CashCard>();
            if (list.Count == 1)
            {
                return list[0];
            }
            else
                return null;

        }
        public bool CheckExists(string uername)
        {
            List<CashCard> list = (from theCard in m_CosmeticDC.CashCard where theCard.CardNum.Equals(uername) select theCard).ToList<CashCard>();
            return list.Count > 0;

        }
        /// <summary>
        /// Here id is the card number, not a row key. The update sets IsUsed to a and UserId to bb
        /// on every row with that CardNum. It does nothing when no row matches.
        /// </summary>
        public static void UpdateInformation(string id, bool a, Guid bb)
        {
            string dsn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(dsn);
            try
            {
                conn.Open();
                string sql = String.Empty;
                sql = "UPDATE [CashCard]  SET [IsUsed] = @isUsed  ,[UserId] = @userId WHERE CardNum = @cardNum";
                SqlCommand command = new SqlCommand(sql, conn);
                command.Parameters.AddWithValue("@isUsed", a);
                command.Parameters.AddWithValue("@userId", bb);
                command.Parameters.AddWithValue("@cardNum", id ?? string.Empty);
                command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
