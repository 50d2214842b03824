/*
 * Wraps the DiscountCards table of the data context inherited from LogicBase. Insert and Delete
 * each queue one change and commit it at once with SubmitChanges, and GetAll reads every card.
 */
namespace Cosmetic.Logic
{
    using Cosmetic.DataEntity;
    using System.Collections.Generic;
    using System.Linq;

    public class DiscountCardManger : LogicBase
    {
        private DiscountCard m_DiscountCard = new DiscountCard();

        public void Insert(DiscountCard anumber)
        {
            base.m_CosmeticDC.DiscountCards.InsertOnSubmit(anumber);
            base.m_CosmeticDC.SubmitChanges();
        }

        public void Delete(DiscountCard anumber)
        {
            base.m_CosmeticDC.DiscountCards.DeleteOnSubmit(anumber);
            base.m_CosmeticDC.SubmitChanges();
        }

        public List<DiscountCard> GetAll()
        {
            var query = from theCard in base.m_CosmeticDC.DiscountCards
                        select theCard;
            // ToList runs the query right away, so the caller gets a filled list rather than a
            // live query.
            return query.ToList<DiscountCard>();
        }
    }
}
