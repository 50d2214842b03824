/*
 * Reads and writes Content rows through the m_CosmeticDC context inherited from LogicBase. Insert
 * and Delete queue the change and submit it at once, while the lookups query by content id or by
 * category id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;

namespace Cosmetic.Logic
{
    public class ContentManager : LogicBase
    {
        public void Insert(Content aContent)
        {
            m_CosmeticDC.Contents.InsertOnSubmit(aContent);
            m_CosmeticDC.SubmitChanges();
            return;
        }

        public void Delete(Content aContent)
        {
            m_CosmeticDC.Contents.DeleteOnSubmit(aContent);
            m_CosmeticDC.SubmitChanges();
            return;
        }

        public Content GetById(Guid aContentId)
        {
            List<Content> theContentList = m_CosmeticDC.Contents.Where(theContent => theContent.ContentId == aContentId).ToList();
            // Returns the first match, or null when no content has the given id.
            if (theContentList.Count == 0)
                return null;
            else
                return theContentList[0];
        }

        public List<Content> GetByCategory(Category aCategory)
        {
            return GetByCategory(aCategory.CategoryId);
        }

        private List<Content> GetByCategory(Guid aCategoryId)
        {
            // Newest first: content created later sorts ahead of older content in the same
            // category.
            return m_CosmeticDC.Contents.Where(theContent => theContent.ContentCategoryId == aCategoryId).OrderByDescending(theContent => theContent.CreateTime).ToList();
        }
    }
}
