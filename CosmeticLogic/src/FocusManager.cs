/*
 * Keeps an ordered list of featured products. Each FocusProduct row points at a ProductInfo
 * through ProductId and carries a Sequence number that sets its display position. GetFocusProduct
 * joins the two tables and sorts by Sequence. The other methods each change one row and commit it
 * immediately through the shared data context from LogicBase.
 */
namespace Cosmetic.Logic
{
    using Cosmetic.DataEntity;
    using System;
    using System.Linq;

    public class FocusManager : LogicBase
    {
        /// <summary>
        /// The query is deferred and runs each time it is enumerated. Because the join is an inner
        /// join, a focus row whose product no longer exists is left out.
        /// </summary>
        public System.Collections.IEnumerable GetFocusProduct()
        {
            return (from focus in base.m_CosmeticDC.FocusProducts
                    join product in base.m_CosmeticDC.ProductInfos on focus.ProductId equals product.ProductId
                    orderby focus.Sequence
                    select new { focus.Id, product.ProductId, product.Name, product.Views, PicUrl = product.PictureUrl, focus.Sequence, Price = product.网络零售价 });
        }

        public void UpdateFocusProductSequence(int Id, int Sequence)
        {
            // Single throws if no row has this Id, or if more than one does.
            FocusProduct product = (from theFocus in base.m_CosmeticDC.FocusProducts
                                    where theFocus.Id == Id
                                    select theFocus).Single<FocusProduct>();
            // Only this row is changed and the others are not renumbered, so two rows can end up
            // with the same Sequence.
            product.Sequence = Sequence;
            base.m_CosmeticDC.SubmitChanges();
        }

        public void DeleteFocusProduct(int Id)
        {
            FocusProduct entity = (from theFocus in base.m_CosmeticDC.FocusProducts
                                   where theFocus.Id == Id
                                   select theFocus).Single<FocusProduct>();
            base.m_CosmeticDC.FocusProducts.DeleteOnSubmit(entity);
            base.m_CosmeticDC.SubmitChanges();
        }

        public void InsertFocusProduct(string ProductId)
        {
            // new Guid throws when ProductId is null or is not a valid GUID string.
            FocusProduct entity = new FocusProduct {
                CreateTime = DateTime.Now,
                ProductId = new Guid(ProductId)
            };
            // An empty table starts numbering at 0. Otherwise the new row takes the highest
            // Sequence plus one, so existing values 0, 1 and 4 give 5.
            if ((from theMax in base.m_CosmeticDC.FocusProducts
                 orderby theMax.Sequence descending
                 select theMax).Count<FocusProduct>() == 0)
            {
                entity.Sequence = 0;
            }
            else
            {
                entity.Sequence = (from theMax in base.m_CosmeticDC.FocusProducts
                                   orderby theMax.Sequence descending
                                   select theMax).First<FocusProduct>().Sequence + 1;
            }
            base.m_CosmeticDC.FocusProducts.InsertOnSubmit(entity);
            base.m_CosmeticDC.SubmitChanges();
        }
    }
}
