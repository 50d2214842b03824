/*
 * Reads and writes rows of the dbo.SaleAndSearchAdvertisement table through plain ADO.NET. Each
 * static method builds its own SqlConnection from the CosmeticConnectionString entry in the
 * application config. It runs one parameterised SQL statement and closes the connection in a
 * finally block. No connection or other state is shared between calls, so the methods can be
 * called in any order. The two queries return data through a SqlDataAdapter filling a new DataSet,
 * while delete, update and insert run ExecuteNonQuery and ignore the affected-row count.
 */
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;


namespace Cosmetic.Logic
{
    public class SaleAndSearchAdManager
    {
        /// <summary>
        /// 取得SaleAndSearchAd所有数据
        /// </summary>
        public static DataSet GetAllInformation(int id)
        {
            // The connection string is looked up again on every call; if the named entry is absent
            // the indexer yields null and reading ConnectionString throws.
            string s = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(s);
            try
            {
                conn.Open();
                string sql = string.Empty;
                // A negative id selects every row, while zero or any positive id filters on ID:
                // GetAllInformation(-1) returns the whole table, GetAllInformation(5) only the row
                // with ID 5.
                if (id < 0)
                {
                    sql = "select * from dbo.SaleAndSearchAdvertisement";
                }
                else 
                {
                    sql = "select * from dbo.SaleAndSearchAdvertisement where ID= @ID";
                }
                SqlCommand cmd = new SqlCommand(sql, conn);
                // @ID is added in both branches; in the unfiltered query it is simply not
                // referenced.
                cmd.Parameters.AddWithValue("@ID", id);
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                // Fill uses the already open connection and leaves it open, so closing is left to
                // the finally block.
                da.Fill(ds);
                return ds;
            }
            finally
            {
                // Runs whether Open, Fill or the return path completes or throws, so the
                // connection is released on every path.
                conn.Close();
            }
        }
        
        /// <summary>
        /// 取得SaleAndSearchAd PicturePath
        /// </summary>
        public static DataTable GetThePicturePath(string PictureSeat)
        {
            string s = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(s);
            try
            {
                conn.Open();

                string sql = string.Empty;

                // Every row with a matching PictureSeat is returned, so several pictures can share
                // one seat; no match gives an empty table.
                sql = "select PicturePath,other1 from SaleAndSearchAdvertisement where PictureSeat=@PictureSeat";

                SqlCommand cmd = new SqlCommand(sql, conn);
                // A null seat is sent as an empty string, so it matches rows whose PictureSeat is
                // '' and never rows where it is NULL.
                cmd.Parameters.AddWithValue("@PictureSeat", PictureSeat ?? string.Empty);
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataSet ds = new DataSet();
                da.Fill(ds);
                // After Fill on a SELECT the first table exists even with zero rows, so indexing
                // [0] does not fail on an empty result.
                return ds.Tables[0];
            }
            finally
            {
                conn.Close();
            }
        }


        /// <summary>
        /// 删除SaleAndSearchAd信息
        /// </summary>
        /// <param name="id">Id</param>
        public static void DeleteInformation(int id)
        {
            string s = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(s);
            try
            {
                conn.Open();
                string sql = string.Empty;

                // An ID with no matching row deletes nothing and raises no error.
                sql = "delete dbo.SaleAndSearchAdvertisement where ID= @ID";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@ID", id);
                cmd.ExecuteNonQuery();

            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// UPDATE SaleAndSearchAd 数据
        /// </summary>
        public static void UpdateInformation(int id, string pictureSeat
            , string picturePath, string other)
        {
            string s = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(s);
            try
            {
                conn.Open();
                string sql = string.Empty;

                // All three text columns are overwritten together, so a caller changing one field
                // must pass the current values of the other two.
                sql = "UPDATE [SaleAndSearchAdvertisement] " +
                    " SET [PictureSeat] = @PictureSeat " +
                    " ,[PicturePath] = @PicturePath " +
                    " ,[other1] = @Other1 " +
                    " WHERE ID=@ID";

                SqlCommand cmd = new SqlCommand(sql, conn);
                // Null arguments are stored as empty strings rather than NULL, the same convention
                // the insert uses.
                cmd.Parameters.AddWithValue("@PictureSeat", pictureSeat ?? string.Empty);
                cmd.Parameters.AddWithValue("@PicturePath", picturePath ?? string.Empty);
                cmd.Parameters.AddWithValue("@Other1", other ?? string.Empty);
                cmd.Parameters.AddWithValue("@ID", id);
                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }



        /// <summary>
        /// inser into SaleAndSearchAd 数据
        /// </summary>
        public static void InsertInformation(string pictureSeat, string picturePath, string other1)
        {
            string s = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(s);
            try
            {
                conn.Open();
                string sql = string.Empty;

                // ID is not listed, leaving it for the database to fill, and other2 is always
                // written as an empty string.
                sql = "INSERT INTO [SaleAndSearchAdvertisement] " +
                    "([PictureSeat] " +
                    " ,[PicturePath] " +
                    " ,[other1] " +
                    " ,[other2]) " +
                    " VALUES " +
                    "(@PictureSeat" +
                    ",@PicturePath " +
                    ",@Other1 " +
                    ",'')";

                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@PictureSeat", pictureSeat ?? string.Empty);
                cmd.Parameters.AddWithValue("@PicturePath", picturePath ?? string.Empty);
                cmd.Parameters.AddWithValue("@Other1", other1 ?? string.Empty);
                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
