/*
 * Inserts and deletes articles and help entries through the inherited data context m_CosmeticDC,
 * submitting each change at once, and runs several queries over them. The article queries sort by
 * createTime with the newest first. Some queries return built lists, and others return deferred
 * queries as a non-generic IEnumerable. Two queries join rows to their class table to add the
 * class name. One static method reads a single article with plain ADO.NET instead of the data
 * context.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using Cosmetic.DataEntity;
namespace Cosmetic.Logic
{
    public class articleManger : LogicBase
    {
        public void Insert(DataEntity.article aProduct)
        {


            m_CosmeticDC.article.InsertOnSubmit(aProduct);
            m_CosmeticDC.SubmitChanges();
        }
        /// <summary>
        /// Help entries are saved and removed the same way as articles, with each change submitted
        /// at once.
        /// </summary>
        public void inserts(DataEntity.help ahelp)
        {
            m_CosmeticDC.help.InsertOnSubmit(ahelp);
            m_CosmeticDC.SubmitChanges();
        }
        public void deletes(DataEntity.help ahelp)
        {
            m_CosmeticDC.help.DeleteOnSubmit(ahelp);
            m_CosmeticDC.SubmitChanges();
        }
        public help GetProductByIdhelp(int aProductId)
        {
            // Single throws when no help entry has this id, and also when more than one does.
            return m_CosmeticDC.help.Single(theProect => theProect.id == aProductId);
        
        }
     
        public IEnumerable GetAllhelp()
        {
            // The inner join leaves out any help entry whose classid matches no helpclass row.
            // Each anonymous row carries the class name as name.
            return from theHelp in m_CosmeticDC.help
                   join theHelpClass in m_CosmeticDC.helpclass
                   on theHelp.classid equals theHelpClass.id
                  
                  
                   select new { 
                        contents=theHelp.contents,
                       name=theHelpClass.classname,
                       id=theHelp.id,
                       title=theHelp.title
                   
                   };
        }
        public List<help> GetSubCateogoriesBySupCategory(helpclass aSupCategory)
        {
            try
            {
                return GetSubCateogoriesBySupCategory(aSupCategory.id);
            }
            catch
            {
                // Any exception from the lookup ends up here, including one from a null
                // aSupCategory. Callers then get null instead of an exception.
                return null;
            }
        }
        public List<help> GetSubCateogoriesBySupCategory(int aSupCategoryId)
        {
            List<help> aSubCategories;
            aSubCategories = (from theCategory in m_CosmeticDC.help
                              where theCategory.classid == aSupCategoryId
                              select theCategory).ToList();
            return aSubCategories;
        }
        public void Delete(DataEntity.article aProduct)
        {


            m_CosmeticDC.article.DeleteOnSubmit(aProduct);
            m_CosmeticDC.SubmitChanges();
        }

        public article GetProductById(int aProductId)
        {
            return m_CosmeticDC.article.Single(theProect => theProect.id== aProductId);
        }
   

        public IEnumerable GetAll()
        {
            // Each article is joined to its class so that the class name is exposed as name, along
            // with contents, id and count. Articles whose class is not found are left out.
            return from theArticle in m_CosmeticDC.article
                   join theArticleClass in m_CosmeticDC.articleclass
                   on theArticle.classid equals theArticleClass.id
                   orderby theArticle.createTime  descending
                   select new
                   {
                       contents = theArticle.contents,
                       name = theArticleClass.name,
                       id = theArticle.id,
                       count = theArticle.count
                   };
        
        }
        public List<DataEntity.article> getall1() { 
            List<DataEntity.article> articles;
            // Unlike GetAll, this builds a list of whole article entities, covering every article,
            // newest first.
            articles = (from theArticle in m_CosmeticDC.article
                  orderby theArticle.createTime descending
                  select theArticle).ToList();
            return articles;
        }
        public IEnumerable GetAlls(int id)
        {
            // The query is returned without being run, so each enumeration queries the articles of
            // class id again.
            return from theArticle in m_CosmeticDC.article
                   where theArticle.classid == id
                    orderby theArticle.createTime descending
                   select theArticle;
                
        }

        public IEnumerable GetALL1() { 
            var latestArticles=from theArticle in m_CosmeticDC.article
                          orderby theArticle.createTime descending
                          select theArticle;
            // Take(5) keeps the five newest articles. A table with fewer rows gives fewer items.
            return latestArticles.Take(5);
        }
        public IEnumerable GetAlls01(int id)
        {
            var latestArticles = from theArticle in m_CosmeticDC.article
                            where theArticle.classid == id
                            orderby theArticle.createTime descending
                            select theArticle;
            // Works like GetAlls but keeps only the six newest articles of the class.
            return latestArticles.Take(6);
        }
        /// <summary>
        /// 获取某个文章信息
        /// </summary>
        /// <param name="aProductId">文章ID</param>
        /// <returns>包含文章信息的datatble</returns>
        public static DataTable GetProductInfoByIds(int aProductId)
        {
            // Reads the connection string named CosmeticConnectionString from configuration. If
            // that entry is missing, this line throws.
            string aConnectionString = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection aConnection = new SqlConnection(aConnectionString);
            try
            {
                aConnection.Open();
                string sqlStrings = string.Empty;
                sqlStrings = "select classid,contents,createTime,tilte,count from article where id=@aProductId";
                SqlCommand aCommand = new SqlCommand(sqlStrings, aConnection);
                aCommand.Parameters.AddWithValue("@aProductId", aProductId);
                SqlDataAdapter anAdapter = new SqlDataAdapter(aCommand);
                DataSet aDataSet = new DataSet();
                anAdapter.Fill(aDataSet);
                // Fill creates the result table, so Tables[0] exists even when no article matches.
                // In that case the table is empty.
                return aDataSet.Tables[0];
            }
            finally
            {
                // The finally block closes the connection whether the query succeeds or throws.
                aConnection.Close();
            }
        }
        public articleManger()
        {
        }
    }
   
        }
