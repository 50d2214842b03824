/*
 * Adds infor records through the shared m_CosmeticDC context and looks one up by tel or by email,
 * returning it only when exactly one row matches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Cosmetic.DataEntity;
using System.Linq.Expressions;
namespace Cosmetic.Logic
{
    public class infoManger : LogicBase
    {
        public void Insert(infor aUser)
        {
            m_CosmeticDC.infor.InsertOnSubmit(aUser);
            // The record is only queued by InsertOnSubmit; SubmitChanges writes it at once.
            m_CosmeticDC.SubmitChanges();
        }
        public infor CheckExistes(string uername)
        {
            List<infor> matches = (from theProduct in m_CosmeticDC.infor.Where(p => p.tel == uername) select theProduct).ToList<infor>();
            // Zero matches and duplicates both return null, so callers cannot tell a missing value
            // from a repeated one.
            if (matches.Count == 1)
            {
                return matches[0];
            }
            return null;
        }
        public infor CheckExistemail(string uername)
        {
            // Applies the same single-match rule, compared against email instead of tel.
            List<infor> matches = (from theProduct in m_CosmeticDC.infor.Where(p => p.email == uername) select theProduct).ToList<infor>();
            if (matches.Count == 1)
            {
                return matches[0];
            }
            return null;
        }
    }
}
