/*
 * Reads the province, city and area (district/county) tables as DataTables for cascading
 * selection. Each method opens its own connection, fills a DataSet through a SqlDataAdapter,
 * returns its first table and closes the connection in finally, so the returned table stays usable
 * afterwards and nothing is held between calls. The by-id queries take one level's id and return
 * the rows of the level below: province, then its cities, then that city's areas. Being static,
 * the methods never touch the data context inherited from LogicBase.
 */
using System.Data.SqlClient;
using System.Data;
using System.Configuration;
namespace Cosmetic.Logic
{
    /// <summary>
    /// 省选择
    /// </summary>
    public class CityManager : LogicBase
    {
        /// <summary>
        /// Read once, when the class is first used; if the named connection string is missing, that
        /// first use fails with a type initialization error.
        /// </summary>
        static string conStr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
        /// <summary>
        /// 查询所有省
        /// </summary>
        /// <returns></returns>
        public static DataTable SelectAllProvinces()
        {
            //建立连接
            SqlConnection conn = new SqlConnection(conStr);
            // The finally closes the connection whether the query succeeds or throws; an exception
            // from Open or Fill still reaches the caller.
            try
            {
                conn.Open();
                //创建操作语句
                string sql = "select province,provinceid from dbo.provinces ";
                //创建操作类型
                SqlCommand cmd = new SqlCommand(sql, conn);
                //创建数据集存放结果
                DataSet ds = new DataSet();
                //执行操作类型(封装为实体类型)
                SqlDataAdapter sda = new SqlDataAdapter(cmd);
                sda.Fill(ds);
                // Fill creates this table even when there are no rows, so Tables[0] exists and
                // holds just the province and provinceid columns.
                return ds.Tables[0];
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// 查询所有市
        /// </summary>
        /// <param name="provinceid">省ID</param>
        /// <returns>所有市</returns>
        public static DataTable SelectAllCityByProvinceid(string provinceid)
        {
            //建立连接
            SqlConnection conn = new SqlConnection(conStr);
            try
            {
                conn.Open();
                //创建操作语句
                string sql = "select * from dbo.cities where provinceid = (select provinceid from dbo.provinces where provinceid = @provinceid) ";
                //创建操作类型
                SqlCommand cmd = new SqlCommand(sql, conn);
                // The subquery also requires the id to exist in provinces and must return at most
                // one row, so duplicate provinceid values there make SQL Server raise an error. A
                // null argument is sent as an empty string so the parameter always has a value.
                cmd.Parameters.AddWithValue("@provinceid", provinceid ?? string.Empty);
                //创建数据集存放结果
                DataSet ds = new DataSet();
                //执行操作类型(封装为实体类型)
                SqlDataAdapter sda = new SqlDataAdapter(cmd);
                sda.Fill(ds);
                // select * returns every column of cities, so callers depend on the table's own
                // column names.
                return ds.Tables[0];
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// 查询所有市
        /// </summary>
        /// <returns>所有市</returns>
        public static DataTable SelectAllCity()
        {
            //建立连接
            SqlConnection conn = new SqlConnection(conStr);
            try
            {
                conn.Open();
                //创建操作语句
                string sql = "select * from dbo.cities  ";
                //创建操作类型
                SqlCommand cmd = new SqlCommand(sql, conn);
                //创建数据集存放结果
                DataSet ds = new DataSet();
                //执行操作类型(封装为实体类型)
                SqlDataAdapter sda = new SqlDataAdapter(cmd);
                sda.Fill(ds);
                return ds.Tables[0];
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// 查询市下所有区/县
        /// </summary>
        /// <param name="cityid">市ID</param>
        /// <returns>市下所有区/县</returns>
        public static DataTable SelectAllAreaByCityid(string cityid)
        {
            //建立连接
            SqlConnection conn = new SqlConnection(conStr);
            try
            {
                conn.Open();
                //创建操作语句
                string sql = "select * from dbo.areas where cityid = (select cityid from dbo.cities where cityid= @cityid)";
                //创建操作类型
                SqlCommand cmd = new SqlCommand(sql, conn);
                // As with cities, the subquery ties the lookup to an existing cities row and needs
                // cityid to be unique there; null becomes an empty string.
                cmd.Parameters.AddWithValue("@cityid", cityid ?? string.Empty);
                //创建数据集存放结果
                DataSet ds = new DataSet();
                //执行操作类型(封装为实体类型)
                SqlDataAdapter sda = new SqlDataAdapter(cmd);
                sda.Fill(ds);
                return ds.Tables[0];
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// 查询所有区/县
        /// </summary>
        /// <returns>所有区/县</returns>
        public static DataTable SelectAllArea()
        {
            //建立连接
            SqlConnection conn = new SqlConnection(conStr);
            try
            {
                conn.Open();
                //创建操作语句
                string sql = "select * from dbo.areas ";
                //创建操作类型
                SqlCommand cmd = new SqlCommand(sql, conn);
                //创建数据集存放结果
                DataSet ds = new DataSet();
                //执行操作类型(封装为实体类型)
                SqlDataAdapter sda = new SqlDataAdapter(cmd);
                sda.Fill(ds);
                // Every area row across all cities, with all columns.
                return ds.Tables[0];
            }
            finally
            {
                conn.Close();
            }
        }

    }
}
