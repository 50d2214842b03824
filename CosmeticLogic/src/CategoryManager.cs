/*
 * Manages a tree of Category rows through the m_CosmeticDC data context. A top-level category is a
 * row whose SupCategoryId equals its own CategoryId, and every other row points at its parent
 * through SupCategoryId. Top categories are keyed by ETopCategory member names, and
 * GetTopCategryByName and GetSecondCategoryByName create missing rows on demand through Insert,
 * which also assigns the next Index. Lookups differ on a missing match: some catch and return null
 * or an empty string, while others let the query exception propagate. GetBlogCategory builds a map
 * from label to id over the sub-categories of one top category, with blog counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;

namespace Cosmetic.Logic
{
    public class CategoryManager : LogicBase
    {
        /// <summary>
        /// Each member name is stored as the Name of a top-level row and matched by ToString in
        /// GetTopCategryByName, so renaming a member makes the next lookup create a fresh top row
        /// instead of finding the old one.
        /// </summary>
        public enum ETopCategory
        {
            Product,//产品
            Category_L,//分类
            BrandArea,//品牌分类
            Forum,//论坛
            TopicState,//论坛帖子状态
            Content,//首页管理
            Tag,
            Role,//角色
            UserSkin,//会员的皮肤类型
            UserHair,//发型
            Job,//职业
            Cost,//消费
            Education,//教育
            PurchaseChannels,//购买渠道
            Blog,//blog分类
            Topic//发帖分类
            
        }

        #region create


        /// <summary>
        /// True when any category anywhere in the tree has exactly this name, regardless of its
        /// parent.
        /// </summary>
        public bool IsExistTheName(string name)
        {
            var categoryList = m_CosmeticDC.Categories.Where(category => category.Name == name).ToList();
            if(categoryList.Count>0)
            {
                return true;
            }
            return false;
        }
        public void Insert(Category aCategory)
        {
            // An Index of 0 is treated as unset. The nullable cast makes Max return null on an
            // empty table, so the first row gets 1; with an existing maximum of 7 the new row gets
            // 8.
            if(aCategory.Index==0)
            {
                aCategory.Index=(m_CosmeticDC.Categories.Max(theCategory=>(int?)theCategory.Index) ?? 0)+1;
            }
            // Submitting immediately lets callers such as GetTopCategryByName re-query and find
            // the row as soon as this returns.
            m_CosmeticDC.Categories.InsertOnSubmit(aCategory);
            m_CosmeticDC.SubmitChanges();
        }
        #endregion create

        #region edit
        #endregion edit

        #region delete
        public void Delete(Category aCategory)
        {
            // Rows whose SupCategoryId points at this category are not removed by this method.
            m_CosmeticDC.Categories.DeleteOnSubmit(aCategory);
            m_CosmeticDC.SubmitChanges();
        }
        #endregion delete

        #region action
        /// <summary>
        /// 检查是否所有的TopCategory是否已经存在,如果存在跳过,如果不存在,创建,用于项目初期时的初始化工作
        /// </summary>
        public void CheckTopCategory()
        {
            Type theType = typeof(ETopCategory);
            string[] names= Enum.GetNames(theType);
            // GetTopCategryByName inserts a top category when it finds none, so after the loop
            // every ETopCategory member has a self-parented row.
            foreach (var name in names)
            {
                ETopCategory theTopCategory = (ETopCategory)Enum.Parse(typeof(ETopCategory), name);
                if(GetTopCategryByName(theTopCategory)==null)
                {
                    var newCategory = new Category();
                    newCategory.Name = name;
                    newCategory.CategoryId = Guid.NewGuid();
                    // Pointing the row at itself is what marks it as top-level for the queries
                    // below.
                    newCategory.SupCategoryId = newCategory.CategoryId;
                    newCategory.CreateTime = DateTime.Now;
                    Insert(newCategory);
                }
            }
        }

        public bool CheckContains(Category aSupCategory,string aSubCategoryName)
        {
            return CheckContains(aSupCategory.CategoryId, aSubCategoryName);
        }

        public bool CheckContains(Guid aSupCategoryId,string aSubCategoryName)
        {
            // Matches only direct children of the given parent, by exact name.
            var categoryList = m_CosmeticDC.Categories.Where(theCategory=>theCategory.SupCategoryId==aSupCategoryId&&theCategory.Name==aSubCategoryName).ToList();
            return categoryList.Count>0;
        }

        
        #endregion action

        #region get

        public Category GetCategoryById(Guid aCategoryId)
        {
            try
            {
                // Single throws when no row or more than one row matches, and both cases end in
                // the catch and return null.
                return m_CosmeticDC.Categories.Single(theCategory => theCategory.CategoryId == aCategoryId);
            }
            catch 
            {
                return null;
            }
        }


        public Category GetCategoryById1ss(int aCategoryId)
        {
            try
            {
                // Looks up by the numeric Index rather than the Guid, returning null on zero or
                // duplicate matches in the same way.
                return m_CosmeticDC.Categories.Single(theCategory => theCategory.Index == aCategoryId);
            }
            catch
            {
                return null;
            }
        }

        public string GetNameByCategoryId(Guid aCategoryId)
        {
            // There is no catch here, so an unknown id throws from Single instead of returning
            // null.
            var result = m_CosmeticDC.Categories.Where(cate => cate.CategoryId == aCategoryId).Select(cate => cate.Name).Single();
            return result;
        }
        public List<Category> GetUpCategoryBySupCategoryID(Guid aCategoryID)
        {
            // For a top category this list also contains the top row itself, since its
            // SupCategoryId equals its own id.
            var categoryList = m_CosmeticDC.Categories.Where(cate => cate.SupCategoryId == aCategoryID).ToList();
            return categoryList;
        }
        public Category GetCategoryByCategoryID(Guid aCategoryID)
        {
            // Same lookup as GetCategoryById, but an unknown id throws.
            var category = m_CosmeticDC.Categories.Where(cate => cate.CategoryId == aCategoryID).Single();
            return category;
        }

        public List<Category> GetUpCategoryById(Guid aCategoryID)
        {
            // Reads the parent id of the given category, then returns every row sharing that
            // parent, newest first, including the category itself. For a top category that is the
            // top row plus its direct children.
            List<Category> categoryList = m_CosmeticDC.Categories.Where(category => category.SupCategoryId == m_CosmeticDC.Categories.Where(cate => cate.CategoryId == aCategoryID).Select(category1 => category1.SupCategoryId).Single()).OrderByDescending(cate => cate.CreateTime).ToList();
            return categoryList;
        }

        public Category GetFrontCategoryById(Guid aCategoryID)
        {
            // Returns the parent row; a top category is its own parent, so it comes back
            // unchanged.
            Category category = m_CosmeticDC.Categories.Where(cate => cate.CategoryId == m_CosmeticDC.Categories.Where(category1 => category1.CategoryId == aCategoryID).Select(category2 => category2.SupCategoryId).Single()).Single();
            return category;
        }

        public List<Category> GetCategoryById_L(Guid aCategoryID)
        {
            // Unlike GetSubCateogoriesBySupCategory, this does not exclude the self-parented top
            // row.
            List<Category> categoryList = m_CosmeticDC.Categories.Where(cate => cate.SupCategoryId == aCategoryID).OrderByDescending(cate => cate.CreateTime).ToList();
            return categoryList;
        }

       

        public string GetCategoryByID(string str)
        {
            try
            {
                // Returns an empty string when the name matches no row or more than one.
                var categoryId = m_CosmeticDC.Categories.Where(cate1 => cate1.Name == str).Select(cate => cate.CategoryId).Single(); 
                return categoryId.ToString();
            }
            catch
            {
                return "";
            }
        }

        public string GetCategoryIdByName(string CategoryName)
        {
            IQueryable<Category> cates = m_CosmeticDC.Categories.Where(cate => cate.Name == CategoryName);
            // First throws when nothing matches; with duplicate names, the first row the query
            // returns wins.
            string categoryid = cates.First().CategoryId.ToString();
            return categoryid;
        }

        public Category GetCategoryByName(string aCategoryName)
        {
            try
            {
                // Returns null only when nothing matches; duplicate names return the first row.
                return m_CosmeticDC.Categories.First(theCategory => theCategory.Name == aCategoryName);
            }
            catch
            {
                return null;
            }
        }

        public List<Category> GetSubCateogoriesBySupCategory(Category aSupCategory)
        {
            // A null argument raises inside the try and becomes a null result, as does any query
            // failure.
            try
            {
                return GetSubCateogoriesBySupCategory(aSupCategory.CategoryId);
            }
            catch
            {
                return null;
            }
        }
        public List<Category> GetSubCateogoriesBySupCategorys(Category aSupCategory)
        {
            try
            {
                return GetSubCateogoriesBySupCategorys(aSupCategory.CategoryId);
            }
            catch
            {
                return null;
            }
        }

        public List<Category> GetSubCateogoriesBySupCategory(Guid aSupCategoryId)
        {
            // The CategoryId != SupCategoryId test drops the top row itself, which would otherwise
            // match its own id. Results are ordered newest first.
            var categories = m_CosmeticDC.Categories.Where(theCategory => theCategory.SupCategoryId == aSupCategoryId && theCategory.CategoryId!=theCategory.SupCategoryId).OrderByDescending(theCategory=>theCategory.CreateTime).ToList();
            return categories;
        }
        public List<Category> GetSubCateogoriesBySupCategorys(Guid aSupCategoryId)
        {
            // Same as the singular overload, but keeps only rows whose count field is 0.
            var categories = m_CosmeticDC.Categories.Where(theCategory => theCategory.SupCategoryId == aSupCategoryId && theCategory.CategoryId != theCategory.SupCategoryId && theCategory.count==0).OrderByDescending(theCategory => theCategory.CreateTime).ToList();
            return categories;
        }

        /// <summary>
        /// 根据 顶级Category 名称 取得 顶级category
        /// </summary>
        /// <param name="aTopCategory"></param>
        /// <returns></returns>
        public Category GetTopCategryByName(ETopCategory aTopCategory)
        {
            // A top row must both carry the enum name and be self-parented, so a child category
            // with the same name is never returned here.
            var theCategories = m_CosmeticDC.Categories.Where(theCategory => theCategory.Name == aTopCategory.ToString() && theCategory.CategoryId == theCategory.SupCategoryId).ToList();
            if (theCategories.Count == 0)
            {
                Category newCategory = new Category();
                newCategory.Name = aTopCategory.ToString();
                newCategory.CategoryId = Guid.NewGuid();
                newCategory.CreateTime = DateTime.Now;
                newCategory.SupCategoryId = newCategory.CategoryId;
                Insert(newCategory);
                // Re-querying after Insert returns the row as loaded by the query; the recursion
                // ends once the insert has been submitted.
                return GetTopCategryByName(aTopCategory);
            }
            return theCategories[0];
        }

        /// <summary>
        /// 根据 子Category 名称 和 父类 Category 名称 取得 子category
        /// </summary>
        /// <param name="aCategoryName"></param>
        /// <param name="aTopCategory"></param>
        /// <returns></returns>
        public Category GetSecondCategoryByName(string aCategoryName,ETopCategory aTopCategory)
        {
            var theTopCategory = GetTopCategryByName(aTopCategory);
            // Finds the top category first, creating it if needed, then looks for a direct child
            // with this name.
            var theCategories = m_CosmeticDC.Categories.Where(theCategory => theCategory.Name == aCategoryName && theTopCategory.CategoryId == theCategory.SupCategoryId).ToList();
            if (theCategories.Count == 0)
            {
                Category newCategory = new Category();
                newCategory.Name = aCategoryName;
                newCategory.CategoryId = Guid.NewGuid();
                newCategory.CreateTime = DateTime.Now;
                newCategory.SupCategoryId = theTopCategory.CategoryId;
                Insert(newCategory);
                // A missing child is created under the top category and then fetched again, the
                // same way as top rows.
                return GetSecondCategoryByName(aCategoryName, aTopCategory);
            }
            return theCategories[0];
        }

        /// <summary>
        /// 取得所有顶级分类
        /// </summary>
        /// <returns></returns>
        public List<Category> GetAllTopCategory()
        {
            // Returns self-parented rows only, newest first.
            return m_CosmeticDC.Categories.Where(theCategory => theCategory.CategoryId == theCategory.SupCategoryId).OrderByDescending(theCategory=>theCategory.CreateTime).ToList();
        }
        #endregion get


        public Dictionary<string, Guid> GetBlogCategory(Category aCategory)
        {
            // Sub-categories come from the Topic top category, not from aCategory.
            Category topCategory = GetTopCategryByName(ETopCategory.Topic);
            List<Category> categories = GetSubCateogoriesBySupCategory(topCategory.CategoryId);
            Dictionary<string, Guid> result = new Dictionary<string, Guid>();
            // With no sub-categories, the empty dictionary is returned.
            if (categories.Count() > 0)
            {
                // Blogs are filtered once by aCategory; the Count below runs against this filtered
                // query separately for each sub-category.
                var blogs = m_CosmeticDC.Blogs.Where(theBlog => theBlog.BlogCategory == aCategory).OrderBy(theBlog => theBlog.BlogCategoryId);
                foreach (var theCategory in categories)
                {
                    // A sub-category named 护肤 with 3 matching blogs gets the key "护肤 (3篇)". Two
                    // sub-categories with the same name and count produce the same key, and Add
                    // throws.
                    var theName = String.Format("{0} ({1}篇)", theCategory.Name, blogs.Count(theBlog => theBlog.CategoryId == theCategory.CategoryId));
                    result.Add(theName, theCategory.CategoryId);
                }
            }
            return result;
        }
    }
}
