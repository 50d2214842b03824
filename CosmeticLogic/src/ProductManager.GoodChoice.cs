/*
 * Maintains an ordered list of featured products, stored as GoodChoice rows keyed by product id.
 * Reads join each row to its product and sort by Sequcnce. Inserts go to the end of that order,
 * updates set a row's position by row id, and deletes remove a row by product id, each saved at
 * once with SubmitChanges.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;
using System.Linq.Expressions;

namespace Cosmetic.Logic
{
    public partial class ProductManager:LogicBase
    {
        CategoryManager m_CategoryManager = new CategoryManager();
        CommentManager m_CommentManager = new CommentManager();
        TagManager m_TagManager = new TagManager();

        
        #region 
        //获得用于权重的产品List
        public IList GetGoodChoiceProducts()
        {
            var theProducts = m_CosmeticDC.ProductInfos;
            var theGoodChoose = m_CosmeticDC.GoodChoices;
            // The inner join drops GoodChoice rows with no matching product, and ToList runs the
            // query before returning.
            return theProducts.Join(theGoodChoose, theProd => theProd.ProductId, theGoodChoece => theGoodChoece.ProductId, (theProduct, theGoodChoece) => new { theProduct, theGoodChoece })
                .OrderBy(pair => pair.theGoodChoece.Sequcnce)
                .Select(pair => new { pair.theProduct.ProductId, pair.theProduct.Name, pair.theProduct.PictureUrl, Price = pair.theProduct.网络零售价, pair.theProduct.Views, Sequence = pair.theGoodChoece.Sequcnce, pair.theGoodChoece.Id }).ToList();

        }

        public void UpdateGoodChoiceProducts(string Id,int Sequence)
        {
            // new Guid throws on a malformed Id, and Single throws unless exactly one row matches.
            GoodChoice theGoodChoice = m_CosmeticDC.GoodChoices.Where(theGoodChoece => theGoodChoece.Id == new Guid(Id)).Single();
            theGoodChoice.Sequcnce = Sequence;
            m_CosmeticDC.SubmitChanges();
        }

        public void InsertGoodChoice(Guid ProductId)
        {
            GoodChoice theGoodChoice = new GoodChoice();
            theGoodChoice.CreateTime = DateTime.Now;
            theGoodChoice.Id = Guid.NewGuid();
            theGoodChoice.ProductId = ProductId;
            // The next position is the highest plus one. On an empty table FirstOrDefault yields
            // null and GetValueOrDefault gives 0, so the first entry gets 1.
            theGoodChoice.Sequcnce = m_CosmeticDC.GoodChoices.OrderByDescending(theGC=>theGC.Sequcnce).Select(theGC=>theGC.Sequcnce).FirstOrDefault().GetValueOrDefault() + 1;
            m_CosmeticDC.GoodChoices.InsertOnSubmit(theGoodChoice);
            m_CosmeticDC.SubmitChanges();
        }

        public void DeleteGoodChoiceProduct(Guid ProductId)
        {
            // Single throws if the product has no entry or more than one.
            GoodChoice theGoodChoice = m_CosmeticDC.GoodChoices.Where(thegc => thegc.ProductId==ProductId).Single();
            m_CosmeticDC.GoodChoices.DeleteOnSubmit(theGoodChoice);
            m_CosmeticDC.SubmitChanges();
        }
        #endregion
    }
}
