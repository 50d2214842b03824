/*
 * Maintains two lookup tables, articleclass and helpclass, with insert, delete, list and by-id
 * reads through the inherited data context. It also has two static methods that fetch a single
 * name column with plain ADO.NET. The entity methods call SubmitChanges straight away, so each
 * call is its own database write and nothing is batched across calls. The static methods open
 * their own connection from the CosmeticConnectionString entry and never touch the data context,
 * so they need no instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Configuration;
using System.Data.SqlClient;

using Cosmetic.DataEntity;  

namespace Cosmetic.Logic
{
    public class articleclassManger : LogicBase
    {
        /// <summary>
        /// 添加类别信息
        /// </summary>
        /// <param name="aProduct">类别对象</param>
        public void Insert(articleclass aProduct)
        {
            // Queuing and submitting together means the row is written before the method returns,
            // and any database error surfaces here as an exception.
            m_CosmeticDC.articleclass.InsertOnSubmit(aProduct);
            m_CosmeticDC.SubmitChanges();
        }
        /// <summary>
        /// 添加部门信息
        /// </summary>
        /// <param name="helpclass">部门对象</param>
        public void Inserts(helpclass helpclass)
        {
            m_CosmeticDC.helpclass.InsertOnSubmit(helpclass);
            m_CosmeticDC.SubmitChanges();
        }
        /// <summary>
        /// 删除部门信息
        /// </summary>
        /// <param name="helpclass">部门对象</param>
        public void Deltes(helpclass helpclass)
        {
            // DeleteOnSubmit needs an entity tracked by this same context, such as one returned by
            // GetProductByIdclass or getallhelpclass.
            m_CosmeticDC.helpclass.DeleteOnSubmit(helpclass);
            m_CosmeticDC.SubmitChanges();
        }
        /// <summary>
        /// 获取的部门信息
        /// </summary>
        /// <returns>的部门</returns>
        public List<helpclass> getallhelpclass()
        {
            var results = from theClass in m_CosmeticDC.helpclass
                          select theClass;
            return results.ToList();
        }

        /// <summary>
        /// 部门id查询
        /// </summary>
        /// <param name="aProductId">部门id</param>
        /// <returns>对象</returns>
        public helpclass GetProductByIdclass(int? aProductId) 
        { 
            // Single throws if no helpclass row, or more than one, has this id.
            return (from theProect in m_CosmeticDC.helpclass 
                    where theProect.id == aProductId 
                    select theProect).Single<helpclass>(); 
        }
        /// <summary>
        /// 部门id查询
        /// </summary>
        /// <param name="aProductId">部门id</param>
        /// <returns>对象</returns>
        public static DataTable GetProductInfoByIds0(int aProductId)
        {
            // If the CosmeticConnectionString entry is missing, the indexer returns null and
            // reading ConnectionString throws.
            string connectingString = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
         
            SqlConnection aSqlConnection = new SqlConnection(connectingString);
            try
            {
                aSqlConnection.Open();
                string sql = string.Empty;
                sql = "select classname from helpclass where id=@id";
                SqlCommand cmd = new SqlCommand(sql, aSqlConnection);
                // The id is sent as a parameter rather than pasted into the SQL text.
                cmd.Parameters.AddWithValue("@id", aProductId);
                SqlDataAdapter adp = new SqlDataAdapter(cmd);
                DataSet ds = new DataSet();
                adp.Fill(ds);

                // The DataSet holds one table with the single classname column, and that table has
                // no rows when the id does not exist.
                return ds.Tables[0];
            }
            finally
            {
                // Runs after success or after an exception from Open or Fill, so the connection is
                // always closed.
                aSqlConnection.Close();
            }
        }
        /// <summary>
        /// 类别
        /// </summary>
        /// <param name="aProduct">类别对象</param>
        public void Delete(articleclass aProduct)
        {
            // As with Deltes, the entity must be tracked by this context, for example one from
            // GetProductById or GetAll.
            m_CosmeticDC.articleclass.DeleteOnSubmit(aProduct);
            m_CosmeticDC.SubmitChanges();
        }
        /// <summary>
        /// 获取的类别
        /// </summary>
        /// <returns>的类别</returns>
        public List<articleclass> GetAll()
        {
            var results = from theClass in m_CosmeticDC.articleclass
                          select theClass;
            return results.ToList();
        }
        /// <summary>
        /// 服务类别id查询
        /// </summary>
        /// <param name="aProductId">类别id</param>
        /// <returns>对象</returns>
        public articleclass GetProductById(int aProductId)
        {
            // Single throws when the id matches no row or several rows.
            return (from theProect in m_CosmeticDC.articleclass
                    where theProect.id == aProductId
                    select theProect).Single<articleclass>();
        }

        /// <summary>
        /// 服务类别id查询
        /// </summary>
        /// <param name="aProductId">类别id</param>
        /// <returns>对象</returns>
        public static DataTable GetProductInfoByIds(int aProductId)
        {
            string connectingString = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;

            SqlConnection aSqlConnection = new SqlConnection(connectingString);
            try
            {
                aSqlConnection.Open();
                string sql = string.Empty;
                // Same pattern as GetProductInfoByIds0 but reads the name column of articleclass;
                // a missing id gives an empty table.
                sql = "select name from articleclass where id=@id";
                SqlCommand cmd = new SqlCommand(sql, aSqlConnection);
                cmd.Parameters.AddWithValue("@id", aProductId);
                SqlDataAdapter adp = new SqlDataAdapter(cmd);
                DataSet ds = new DataSet();
                adp.Fill(ds);

                return ds.Tables[0];
            }
            finally
            {
                aSqlConnection.Close();
            }
        }
    }
}
