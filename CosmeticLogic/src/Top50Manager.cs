/*
 * Keeps a per-product hit count in the Top50 table and reads product details back for the listed
 * products. InsertToTable is the only writer: it bumps Sequence for a product already listed, or
 * adds the product with Sequence 1. The two read methods filter or join ProductInfo against Top50.
 * Each method opens and closes its own connection, so calls share no state.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Runtime.CompilerServices;

namespace Cosmetic.Logic
{
    public class Top50Manager
    {

        /// <summary>
        /// Synchronized on a static method locks on the type, so all callers in this process share
        /// one lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void InsertToTable(string productId)
        {
            string dsn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(dsn);
            try
            {
                conn.Open();


                string querysql = "select count(1) from [dbo].[Top50] where  [ProductId] = @productId";
                SqlCommand commandquery = new SqlCommand(querysql, conn);
                commandquery.Parameters.AddWithValue("@productId", productId ?? string.Empty);
                // Counts before writing; the method is synchronized, so two concurrent calls of
                // this process for a new product can't both take the insert path.
                Object obj = commandquery.ExecuteScalar();

                // count(1) is read through ToString and int.Parse, and any count above zero takes
                // the update path. Example: a product listed with Sequence 3 moves to 4.
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()) && int.Parse(obj.ToString()) > 0)
                {
                    string sql;
                    sql = "  update [Top50] set [Sequence]= [Sequence]+1 where [ProductId] = @productId";
                    SqlCommand command = new SqlCommand(sql, conn);
                    command.Parameters.AddWithValue("@productId", productId ?? string.Empty);
                    command.ExecuteNonQuery();
                }
                else
                {
                    string sql;
                    // A new product starts at Sequence 1, with a fresh newid() in CatetoryId and
                    // the server's current time.
                    sql = "INSERT INTO [dbo].[Top50] ([ProductId] ,[CatetoryId]  ,[Sequence]  ,[CreateTime])  VALUES  (@productId  ,newid()  ,1  ,getdate())";
                    SqlCommand command = new SqlCommand(sql, conn);
                    command.Parameters.AddWithValue("@productId", productId ?? string.Empty);
                    command.ExecuteNonQuery();
                }

            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns products whose ProductId appears in Top50, in no set order. The retail price
        /// column comes back under the name price.
        /// </summary>
        public static DataSet GetAllProduct()
        {
            string dsn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(dsn);

            try
            {
                conn.Open();


                string sql = "select ProductId ,[Name],PictureUrl,网络零售价 as [price],Views,PublishDate from  ProductInfo where ProductId in ( select ProductId from dbo.[Top50] )";

                SqlCommand querycommand = new SqlCommand(sql, conn);

                DataSet ds = new DataSet();
                SqlDataAdapter adapter = new SqlDataAdapter(querycommand);
                adapter.Fill(ds);
                return ds;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Sorts the joined rows by Sequence descending, so the most counted product comes first.
        /// The inner join drops a Top50 product that has no ProductInfo row.
        /// </summary>
        public static DataSet GetAllProductOrderBySequence()
        {
            string dsn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(dsn);

            try
            {
                conn.Open();


                string sql = "select pro.[Name] , pro.[网络零售价] as [price] , tp.[Sequence] from ProductInfo as pro inner join Top50 as tp on pro.ProductId = tp.ProductId "
                            + " order by Sequence desc";

                SqlCommand querycommand = new SqlCommand(sql, conn);

                DataSet ds = new DataSet();
                SqlDataAdapter adapter = new SqlDataAdapter(querycommand);
                adapter.Fill(ds);
                return ds;
            }
            finally
            {
                conn.Close();
            }
        }

    }


}
