/*
 * Reads and writes liuyan rows through the m_CosmeticDC context inherited from LogicBase, and
 * Insert and Delete each call SubmitChanges straight away.
 */
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;
using System;
namespace Cosmetic.Logic
{

    public class liuyanmagers : LogicBase
    {
        #region Peierties
        Cosmetic.DataEntity.liuyan m_liuyan = new liuyan();
        #endregion
        #region Mtheds
        public void Insert(liuyan aliuyan)
        {
            this.m_CosmeticDC.liuyan.InsertOnSubmit(aliuyan);
            this.m_CosmeticDC.SubmitChanges();
        }
        public void Delete(liuyan aliuyan)
        {
            this.m_CosmeticDC.liuyan.DeleteOnSubmit(aliuyan);
            this.m_CosmeticDC.SubmitChanges();
        }
        public List<liuyan> GetAll()
        {
            // Sorts newest first by creattime, and ToList runs the query before returning.
            return m_CosmeticDC.liuyan.OrderByDescending(theMessage => theMessage.creattime).ToList<liuyan>();
        }
        public liuyan GetliuyanByid(int id)
        {
            // Single throws when no row has this id, and also when more than one does.
            return this.m_CosmeticDC.liuyan.Single(theComment => theComment.id == id);
        }
        public System.Collections.IEnumerable GetAllliuyan()
        {
            // The inner join drops any message whose useid matches no user, selects no user
            // columns, and stays deferred until the caller enumerates it.
            var results = from theMessage in m_CosmeticDC.liuyan
                          join theUser in m_CosmeticDC.Users
                              on theMessage.useid equals theUser.UserId
                          select new { theMessage.id, theMessage.creattime, theMessage.contents,theMessage.fucontents };
            return results;
 
        }
        #endregion
    }
}
