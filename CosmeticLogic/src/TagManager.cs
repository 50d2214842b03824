/*
 * Manages tags through the LINQ to SQL context m_CosmeticDC from LogicBase, filing them under
 * child categories of the top-level Tag category, one per ETagCategory value. Public methods take
 * an ETagCategory and resolve it to a Category row with GetTagCategoryByName, which creates
 * missing child categories on demand. After that they work with the category's Guid. Each tag
 * keeps a usage count and a last-use time. Inserting an existing name raises its count, and
 * GetTagByName inserts a tag it cannot find, so lookup and insert call each other. Every change is
 * followed at once by SubmitChanges or the inherited Update call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;
using System.Data.Linq;
using System.Data.SqlClient;

namespace Cosmetic.Logic
{
    public class TagManager : LogicBase
    {
        /// <summary>
        /// Used to find the top-level Tag category and to insert missing child categories.
        /// </summary>
        CategoryManager m_CategoryManager = new CategoryManager();
        /// <summary>
        /// 标签Category
        /// </summary>
        public enum ETagCategory
        {
            /// <summary>
            /// Member names are stored as Category.Name, so renaming one leaves its old category
            /// unmatched and CheckTagCategory creates a new one.
            /// </summary>
            Product, Comment, Content
        }

        /// <summary>
        /// 插入Tag
        /// </summary>
        public void Insert(Tag aTag)
        {
            // This overload lowers the name and saves the Tag as given, without the duplicate
            // check or the TagId and Counts setup done by the private overload; a null Name
            // throws.
            aTag.Name = aTag.Name.ToLower();
            m_CosmeticDC.Tags.InsertOnSubmit(aTag);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 插入Tag
        /// </summary>
        public Tag Insert(string aTagName, ETagCategory aTagCategory)
        {
            return Insert(aTagName, GetTagCategoryByName(aTagCategory).CategoryId);
        }

        /// <summary>
        /// 插入Tag
        /// </summary>
        private Tag Insert(string aTagName, Guid aTagCategoryId)
        {
            Tag myTag;
            // Inserting "red" twice in one category yields one tag: the first call creates it with
            // Counts 1, the second finds it and raises Counts to 2.
            if (CheckExists(aTagName, aTagCategoryId) == true)
            {
                myTag = GetTagByName(aTagName, aTagCategoryId);
                AddCount(myTag);
            }
            else
            {
                myTag = new Tag();
                // Names are stored lowercase, which GetTagByName relies on when it lowers stored
                // names for comparison.
                myTag.Name = aTagName.ToLower();
                myTag.TagId = Guid.NewGuid();
                myTag.TagCategoryId = aTagCategoryId;
                myTag.Counts = 1;
                myTag.CreateTime = DateTime.Now;
                myTag.LastUseTime = DateTime.Now;


                m_CosmeticDC.Tags.InsertOnSubmit(myTag);
                m_CosmeticDC.SubmitChanges();
            }
            return myTag;
        }

        /// <summary>
        /// 获取Tag的Category
        /// </summary>
        private Category GetTagCategoryByName(ETagCategory aTagCategory)
        {
            Category myTagTopCategory = m_CategoryManager.GetTopCategryByName(CategoryManager.ETopCategory.Tag);

            List<Category> mylistCategory = (from theCategory in m_CosmeticDC.Categories
                                             where theCategory.SupCategoryId == myTagTopCategory.CategoryId && theCategory.Name == aTagCategory.ToString()
                                             select theCategory).ToList();
            // With no child category named after the enum value, all missing ones are created and
            // the lookup retries, returning once the row exists.
            if (mylistCategory.Count == 0)
            {
                CheckTagCategory();
                return GetTagCategoryByName(aTagCategory);
            }
            else
                return mylistCategory[0];
        }

        /// <summary>
        /// On a store with only the top Tag category, this inserts Product, Comment and Content
        /// beneath it; categories that already exist are left untouched.
        /// </summary>
        private void CheckTagCategory()
        {
            Category myTagTopCategory = m_CategoryManager.GetTopCategryByName(CategoryManager.ETopCategory.Tag);
            Type myTagCategoyEnum = typeof(ETagCategory);
            string[] myTagCategoyNamesArray = Enum.GetNames(myTagCategoyEnum);
            foreach (string myTagCategoy in myTagCategoyNamesArray)
            {
                ETagCategory theTagCategoyEnum = (ETagCategory)Enum.Parse(typeof(ETagCategory), myTagCategoy);

                List<Category> mylistCategory = (from theCategory in m_CosmeticDC.Categories
                                                 where theCategory.SupCategoryId == myTagTopCategory.CategoryId && theCategory.Name == theTagCategoyEnum.ToString()
                                                 select theCategory).ToList();
                if (mylistCategory.Count == 0)
                {
                    Category myCategory = new Category();
                    myCategory.Name = myTagCategoy;
                    myCategory.CategoryId = Guid.NewGuid();
                    myCategory.SupCategoryId = myTagTopCategory.CategoryId;
                    myCategory.CreateTime = DateTime.Now;
                    m_CategoryManager.Insert(myCategory);
                }
            }
        }
        /// <summary>
        /// 检查Tags是否已经存在
        /// </summary>
        public bool CheckExists(string aTagName, ETagCategory aTagCategory)
        {
            // Resolving the category may insert missing tag categories before the check runs.
            Category myTagCategory = GetTagCategoryByName(aTagCategory);

            return CheckExists(aTagName, myTagCategory.CategoryId);
        }

        /// <summary>
        /// 检查Tags是否已经存在
        /// </summary>
        private bool CheckExists(string aTagName, Guid aTagCategoryId)
        {
            List<Tag> mylistTag = (from theTag in m_CosmeticDC.Tags
                                           where theTag.Name == aTagName && theTag.TagCategoryId == aTagCategoryId
                                           select theTag).ToList();

            // Any matching row counts as existing, including one whose Counts has fallen to 0.
            return mylistTag.Count > 0;
        }

        public void AddCount(Tag aTag)
        {
            // Raises the count by one and stamps the last-use time before the inherited Update
            // call.
            aTag.Counts += 1;
            aTag.LastUseTime = DateTime.Now;

            Update();
        }

        /// <summary>
        /// 增加Tag使用次数
        /// </summary>
        private void AddCount(string aTagName, Guid aTagCategoryId)
        {
            AddCount(GetTagByName(aTagName, aTagCategoryId));
        }

        public void MinusCount(Tag aTag)
        {
            // Counts never goes below zero: at 0 the call changes nothing and skips Update.
            if (aTag.Counts > 0)
            {
                aTag.Counts -= 1;
                Update();
            }
        }

        private void MinusCount(string aTagsName, Guid aTagCategoryId)
        {
            // aTagsName is a space-separated list: "red  matte" gives two names, with the empty
            // entry dropped. A name with no tag is first created by GetTagByName with Counts 1 and
            // then lowered to 0.
            string[] myTagsNameArray = aTagsName.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string myTagName in myTagsNameArray)
            {
                MinusCount(GetTagByName(myTagName, aTagCategoryId));
            }
        }

        private void MinusCount(string aTagsName, ETagCategory aTagCategory)
        {
            MinusCount(aTagsName, GetTagCategoryByName(aTagCategory).CategoryId);
        }

        /// <summary>
        /// 删除Tag
        /// </summary>
        public void Delete(Tag aTag)
        {
            m_CosmeticDC.Tags.DeleteOnSubmit(aTag);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 根据TagID获取Tag
        /// </summary>
        public Tag GetTagById(Guid aTagId)
        {
            // Single throws if no tag, or more than one tag, has this id.
            return (from theTag in m_CosmeticDC.Tags
                    where theTag.TagId == aTagId
                    select theTag).Single();
        }

        /// <summary>
        /// 根据TagName获取Tag
        /// </summary>
        public Tag GetTagByName(string aTagName, ETagCategory aTagCategory)
        {
            return GetTagByName(aTagName, GetTagCategoryByName(aTagCategory).CategoryId);
        }
        /// <summary>
        /// 根据TagName获取Tag
        /// </summary>
        private Tag GetTagByName(string aTagName, Guid aTagCategoryId)
        {
            // Stored names are lowered in the query but aTagName is used as given, so only a
            // lowercase argument can match.
            List<Tag> mylistTag = (from theTag in m_CosmeticDC.Tags
                                   where theTag.Name.ToLower() == aTagName && theTag.TagCategoryId == aTagCategoryId
                                   select theTag).ToList();

            if (mylistTag.Count == 0)
            {
                // A missing tag is created with Counts 1 and returned, so this lookup never
                // returns null.
                return Insert(aTagName, aTagCategoryId);
            }
            else
                return mylistTag[0];
        }


        /// <summary>
        /// 获取所有的Tag 按使用次数进行排序
        /// </summary>
        public List<Tag> GetAllByCategory(ETagCategory aTagCategory)
        {
            // Tags whose count has dropped to 0 are left out, and the rest are ordered from most
            // to least used.
            return (from theTag in m_CosmeticDC.Tags
                    where theTag.TagCategoryId == GetTagCategoryByName(aTagCategory).CategoryId && theTag.Counts > 0
                    orderby theTag.Counts descending
                    select theTag).ToList();
        }
    }
}
