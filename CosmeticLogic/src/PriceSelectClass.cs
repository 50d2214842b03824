/*
 * Reads and edits the PriceSelect table with plain ADO.NET rather than through a data context.
 * Each static method reads the CosmeticConnectionString entry, opens its own connection, runs one
 * command and closes the connection in finally. Nothing is shared between calls, and a command
 * that throws still releases its connection. A row is keyed by ID, holds two price strings and has
 * an integer Other that sets the listing order.
 */
namespace Cosmetic.Logic
{
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;

    public class PriceSelectClass
    {
        /// <summary>
        /// Returns every row in one DataSet table, sorted by Other ascending. Fill copies the rows
        /// into the DataSet, so it stays usable after the connection is closed.
        /// </summary>
        public static DataSet GetAllProduct()
        {
            // If the configuration has no entry by this name, the indexer returns null and reading
            // ConnectionString throws NullReferenceException.
            string connectionString = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection connection = new SqlConnection(connectionString);
            try
            {
                connection.Open();
                string cmdText = "select * from dbo.PriceSelect order by Other asc";
                SqlCommand command = new SqlCommand(cmdText, connection);
                DataSet dataSet = new DataSet();
                new SqlDataAdapter(command).Fill(dataSet);
                return dataSet;
            }
            finally
            {
                connection.Close();
            }
        }

        public static void InsertPriceGroup(string id, string priceF, string priceS, int indexs)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection connection = new SqlConnection(connectionString);
            try
            {
                connection.Open();
                string cmdText = "INSERT INTO [dbo].[PriceSelect]  ([ID] ,[priceF]  ,[priceS] ,[Other])  VALUES (@ID ,@priceF ,@priceS ,@Other)";
                SqlCommand command = new SqlCommand(cmdText, connection);
                // Null arguments are sent as empty strings, because a parameter whose value is
                // null counts as not supplied and makes the command fail.
                command.Parameters.AddWithValue("@ID", id ?? string.Empty);
                command.Parameters.AddWithValue("@priceF", priceF ?? string.Empty);
                command.Parameters.AddWithValue("@priceS", priceS ?? string.Empty);
                // indexs is written to the Other column, which GetAllProduct uses as its sort key.
                command.Parameters.AddWithValue("@Other", indexs);
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        public static void UpdatePriceGroup(string ID, string priceF, string priceS, int indexs)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection connection = new SqlConnection(connectionString);
            try
            {
                connection.Open();
                // Rows are matched by ID. If no row matches, ExecuteNonQuery affects zero rows and
                // no error is raised.
                string cmdText = "UPDATE [dbo].[PriceSelect] SET [priceF] = @priceF  ,[priceS] = @priceS  ,[Other] = @Other  WHERE [ID] = @ID";
                SqlCommand command = new SqlCommand(cmdText, connection);
                command.Parameters.AddWithValue("@priceF", priceF ?? string.Empty);
                command.Parameters.AddWithValue("@priceS", priceS ?? string.Empty);
                command.Parameters.AddWithValue("@Other", indexs);
                command.Parameters.AddWithValue("@ID", ID ?? string.Empty);
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        public static void DeletePriceGroup(string id)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection connection = new SqlConnection(connectionString);
            try
            {
                connection.Open();
                // Removes every row whose ID equals id. A null id is matched as the empty string,
                // and no match is not an error.
                string cmdText = "delete dbo.PriceSelect where ID = @ID ";
                SqlCommand command = new SqlCommand(cmdText, connection);
                command.Parameters.AddWithValue("@ID", id ?? string.Empty);
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
