/*
 * Reads and maintains a two-level category tree stored in the newclass table, mostly through the
 * inherited m_CosmeticDC data context. A row whose CategoryId equals its own SupCategoryId is a
 * top-level category, named after an ETopCategory member, and a second-level row points its
 * SupCategoryId at that top row. Lookups such as GetTopCategryByName and GetSecondCategoryByName
 * create the row they look for when it is missing, going through Insert, which fills in Index and
 * commits at once. GetProductInfoByIds is static and reads the table with plain ADO.NET instead of
 * the data context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

using Cosmetic.DataAccess;
using Cosmetic.DataEntity;

namespace Cosmetic.Logic
{
    public class NewClassManger : LogicBase
    {
        /// <summary>
        /// 判断是否存在相同的名称
        /// </summary>
        /// <param name="name">名称</param>
        /// <returns>true：存在；false：不存在</returns>
        public bool IsExistTheName(string name)
        {
            // The name is matched at every level, so a top category or a sub-category under any
            // parent with this name both count.
            List<newclass> newClass = m_CosmeticDC.newclass.Where(category => category.Name == name).ToList();
            if (newClass != null && newClass.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 插入数据库
        /// </summary>
        /// <param name="aCategory">对象</param>
        public void Insert(newclass aCategory)
        {
            if (aCategory.Index == 0)
            {
                // The cast to int? makes Max return null on an empty table, giving 1; a highest
                // Index of 7 gives 8.
                aCategory.Index = (m_CosmeticDC.newclass.Max(theCategory => (int?)theCategory.Index) ?? 0) + 1;
            }
            // SubmitChanges runs straight after the row is queued, so each Insert writes to the
            // database on its own; a caller that set Index to a non-zero value keeps that value.
            m_CosmeticDC.newclass.InsertOnSubmit(aCategory);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="aCategory">删除的对象</param>
        public void Delete(newclass aCategory)
        {
            // Only the given row is removed; rows whose SupCategoryId points at it are left as
            // they are.
            m_CosmeticDC.newclass.DeleteOnSubmit(aCategory);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 检查是否具有顶级分类，若没有，则创建
        /// </summary>
        public void CheckTopCategory()
        {
            Type allTopCategries = typeof(ETopCategory);
            // Each enum member name becomes a top category's Name, so this loop ensures one top
            // row per member.
            foreach (var categoryName in Enum.GetNames(allTopCategries))
            {
                ETopCategory topCategory = (ETopCategory)Enum.Parse(typeof(ETopCategory), categoryName);
                // GetTopCategryByName inserts a missing top category itself and returns it, so the
                // row exists once this call returns.
                if (GetTopCategryByName(topCategory) == null)
                {
                    newclass category = new newclass();
                    category.Name = categoryName;
                    category.CategoryId = Guid.NewGuid();
                    // Pointing SupCategoryId at its own CategoryId is what marks a row as
                    // top-level for GetAllTopCategory and GetTopCategryByName.
                    category.SupCategoryId = category.CategoryId;
                    category.CreateTime = DateTime.Now;
                    Insert(category);
                }
            }
        }

        /// <summary>
        /// 检查是否具有相同名称的子分类
        /// </summary>
        /// <param name="aSupCategory"></param>
        /// <param name="aSubCategoryName"></param>
        /// <returns></returns>
        public bool CheckContains(newclass aSupCategory, string aSubCategoryName)
        {
            // A null aSupCategory throws here, because it is dereferenced before any query runs.
            return CheckContains(aSupCategory.CategoryId, aSubCategoryName);
        }
        
        public bool CheckContains(Guid aSupCategoryId, string aSubCategoryName)
        {
            // A top row is its own parent, so passing a top category's id together with that top's
            // own name also returns true.
            List<newclass> thecateg = m_CosmeticDC.newclass.Where(theCategory => theCategory.SupCategoryId == aSupCategoryId && theCategory.Name == aSubCategoryName).ToList();
            return thecateg.Count > 0;
        }

        /// <summary>
        /// 根据CategoryId获取分类对象
        /// </summary>
        /// <param name="aCategoryId"></param>
        /// <returns></returns>
        public newclass GetCategoryById(Guid aCategoryId)
        {
            try
            {
                // Single throws when no row or more than one row has this id; the catch turns
                // either case, and any database error, into null.
                return m_CosmeticDC.newclass.Single(theCategory => theCategory.CategoryId == aCategoryId);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 通过CategoryId获取Name
        /// </summary>
        /// <param name="aCategoryId"></param>
        /// <returns></returns>
        public string GetNameByCategoryId(Guid aCategoryId)
        {
            string c;
            // Unlike GetCategoryById, nothing is caught here: an unknown id makes Single throw
            // InvalidOperationException.
            c = m_CosmeticDC.newclass.Where(cate => cate.CategoryId == aCategoryId).Select(cate => cate.Name).Single();
            return c;
        }

        /// <summary>
        /// 取父分类下所有子分类
        /// </summary>
        /// <returns></returns>
        public List<newclass> GetUpCategoryBySupCategoryID(Guid aCategoryID)
        {
            List<newclass> results;
            // Because a top category is its own parent, passing a top id returns the top row along
            // with its children; GetSubCateogoriesBySupCategory leaves that row out.
            results = m_CosmeticDC.newclass.Where(cate => cate.SupCategoryId == aCategoryID).ToList();
            return results;
        }

        public newclass GetCategoryByCategoryID(Guid aCategoryID)
        {
            newclass results;
            // Throws if the id is absent, where GetCategoryById returns null instead.
            results = m_CosmeticDC.newclass.Where(cate => cate.CategoryId == aCategoryID).Single();
            return results;
        }

        /// <summary>
        /// 取同级分类,以createtime倒序排序,返回list
        /// </summary>
        /// <param name="aCategoryID"></param>
        /// <returns></returns>
        public List<newclass> GetUpCategoryById(Guid aCategoryID)
        {
            List<newclass> results;
            // The inner query finds the given row's parent id and throws if the id is absent; the
            // outer query returns every row sharing that parent, the given row included. For a top
            // category the parent is itself, so the result is that top plus its direct children.
            results = m_CosmeticDC.newclass.Where(cate => cate.SupCategoryId == m_CosmeticDC.newclass.Where(category => category.CategoryId == aCategoryID).Select(category => category.SupCategoryId).Single()).OrderByDescending(cate => cate.CreateTime).ToList();
            return results;
        }

        public newclass GetFrontCategoryById(Guid aCategoryID)
        {
            newclass results;
            // Returns the parent row of the given category; a top category comes back as itself,
            // since it is its own parent.
            results = m_CosmeticDC.newclass.Where(cate => cate.CategoryId == m_CosmeticDC.newclass.Where(category => category.CategoryId == aCategoryID).Select(category => category.SupCategoryId).Single()).Single();
            return results;
        }

        public List<newclass> GetCategoryById_L(Guid aCategoryID)
        {
            List<newclass> results;
            // Same filter as GetUpCategoryBySupCategoryID, so a top id again includes the top row,
            // here ordered newest first by CreateTime.
            results = m_CosmeticDC.newclass.Where(cate => cate.SupCategoryId == aCategoryID).OrderByDescending(cate => cate.CreateTime).ToList();
            return results;
        }

        public string GetCategoryByID(string str)
        {
            try
            {
                // Looks up by Name, not by id, and returns the id as text; no match and several
                // rows with the name both end in the catch and give an empty string.
                string categoryId= m_CosmeticDC.newclass.Where(cate => cate.Name == str).Select(cate => cate.CategoryId).Single().ToString();
                return categoryId;
            }
            catch
            {
                return "";
            }
            
        }
        public string GetCategoryIdByName(string CategoryName)
        {
            var matchingCategories = m_CosmeticDC.newclass.Where(cate => cate.Name == CategoryName);
            // First throws when no row has the name; with duplicate names, the first row the query
            // returns wins.
            return matchingCategories.First().CategoryId.ToString();
        }

        /// <summary>
        /// 返回名为aCategoryName的对象
        /// </summary>
        /// <param name="aCategoryName"></param>
        /// <returns></returns>
        public newclass GetCategoryByName(string aCategoryName)
        {
            try
            {
                // Same lookup as GetCategoryIdByName, but an absent name gives null instead of an
                // exception.
                return m_CosmeticDC.newclass.First(theCategory => theCategory.Name == aCategoryName);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 取指定的分类下的所有子分类，并根据创建时间倒序排序
        /// </summary>
        /// <param name="aSupCategory"></param>
        /// <returns></returns>
        public List<newclass> GetSubCateogoriesBySupCategory(newclass aSupCategory)
        {
            try
            {
                // A null aSupCategory raises NullReferenceException here, which the catch turns
                // into null, as it does query failures.
                return GetSubCateogoriesBySupCategory(aSupCategory.CategoryId);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 取指定的分类下的所有子分类，并根据创建时间倒序排序
        /// </summary>
        /// <param name="aSupCategoryId"></param>
        /// <returns></returns>
        public List<newclass> GetSubCateogoriesBySupCategory(Guid aSupCategoryId)
        {
            List<newclass> results;
            // The second condition drops the self-parented top row, so only its real children are
            // returned.
            results = m_CosmeticDC.newclass.Where(theCategory => theCategory.SupCategoryId == aSupCategoryId && theCategory.CategoryId != theCategory.SupCategoryId).OrderByDescending(theCategory => theCategory.CreateTime).ToList();
            return results;
        }

        /// <summary>
        /// 根据名称返回顶级分类
        /// </summary>
        /// <param name="aTopCategory"></param>
        /// <returns></returns>
        public newclass GetTopCategryByName(ETopCategory aTopCategory)
        {
            // A row counts as top-level only when it is its own parent, so a sub-category with the
            // same name is not matched.
            List<newclass> newClass = m_CosmeticDC.newclass.Where(theCategory => theCategory.Name == aTopCategory.ToString() && theCategory.CategoryId == theCategory.SupCategoryId).ToList();
            if (newClass.Count == 0)
            {
                newclass newCategory = new newclass();
                newCategory.Name = aTopCategory.ToString();
                newCategory.CategoryId = System.Guid.NewGuid();
                newCategory.CreateTime = DateTime.Now;
                newCategory.SupCategoryId = newCategory.CategoryId;
                Insert(newCategory);
                // Insert has already committed the new row, so this second pass finds it and
                // returns it through the same query path.
                return GetTopCategryByName(aTopCategory);
            }
            else
                return newClass[0];
        }

        /// <summary>
        /// 返回表newclass里的一行
        /// </summary>
        /// <param name="aProductId"></param>
        /// <returns></returns>
        public static DataTable GetProductInfoByIds(Guid aProductId)
        {
            // This static method does not use m_CosmeticDC; it reads the CosmeticConnectionString
            // entry from the configuration and throws if that entry is missing.
            string connectionString = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(connectionString);
            try
            {
                conn.Open();
                string sqlCommand = string.Empty;
                sqlCommand = "select Name,CreateTime from newclass where CategoryId=@CategoryId";
                SqlCommand sqlCom = new SqlCommand(sqlCommand, conn);
                // The id is passed as a parameter and, whatever the method name says, is matched
                // against CategoryId.
                sqlCom.Parameters.AddWithValue("@CategoryId", aProductId);
                SqlDataAdapter sqlDap = new SqlDataAdapter(sqlCom);
                DataSet dataSet = new DataSet();
                sqlDap.Fill(dataSet);
                // An unknown id gives a table with Name and CreateTime columns and no rows.
                return dataSet.Tables[0];
            }
            finally
            {
                // The finally closes the connection whether Fill succeeds or throws.
                conn.Close();
            }
        }

        /// <summary>
        /// 通过二级分类的名称和它们所属的顶级分类的名称，查询二级分类对象
        /// </summary>
        /// <param name="aCategoryName"></param>
        /// <param name="aTopCategory"></param>
        /// <returns></returns>
        public newclass GetSecondCategoryByName(string aCategoryName, ETopCategory aTopCategory)
        {
            // This call creates the top category if it is missing, so theTopCategory always refers
            // to a stored row here.
            newclass theTopCategory = GetTopCategryByName(aTopCategory);
            List<newclass> newClass = m_CosmeticDC.newclass.Where(theCategory => theCategory.Name == aCategoryName && theTopCategory.CategoryId == theCategory.SupCategoryId).ToList();
            if (newClass.Count == 0)
            {
                newclass newSecondCategory = new newclass();
                newSecondCategory.Name = aCategoryName;
                newSecondCategory.CategoryId = System.Guid.NewGuid();
                newSecondCategory.CreateTime = DateTime.Now;
                // Parenting the new row to the top category is what makes it a second-level
                // category of that top.
                newSecondCategory.SupCategoryId = theTopCategory.CategoryId;
                Insert(newSecondCategory);
                return GetSecondCategoryByName(aCategoryName, aTopCategory);
            }
            else
                return newClass[0];
        }

        /// <summary>
        /// 获取所有顶级分类集合，按创建时间倒序排序
        /// </summary>
        /// <returns></returns>
        public List<newclass> GetAllTopCategory()
        {
            // Top categories are the self-parented rows, returned newest first by CreateTime.
            return m_CosmeticDC.newclass.Where(theCategory => theCategory.CategoryId == theCategory.SupCategoryId).OrderByDescending(theCategory => theCategory.CreateTime).ToList();
        }

        //顶级分类
        public enum ETopCategory
        {
            /// <summary>
            /// Members are stored by their ToString() name in the Name column, so renaming one
            /// makes GetTopCategryByName create a new top row under the new name.
            /// </summary>
            Product,      //产品
            Category_L,   //论坛分类
            BrandArea,    //品牌专区
            Forum,        //论坛
            TopicState,   //话题状态
            Content,      //内容
            Tag,          //标签
            Role,         //角色，
            UserSkin,     //使用者属性：肤质
            UserHair,     //使用者属性：发质
            Job,          //职业
            Cost,         //消费能力
            Education,    //教育背景
            PurchaseChannels,//购买渠道
            Blog,        //官方博客
            Topic,        //话题
        }
    }
}
