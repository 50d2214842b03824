/*
 * Runs parameterized SQL against one of two connection strings named in the application
 * configuration and returns the rows as a DataTable. Sql and Warehouse differ only in the
 * connection name they hand to Run, and Scalar is Sql reduced to its first cell.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Cosmetic.Tests
{
    /// <summary>
    /// Rows and columns that no job of a test's part writes, set and read back with parameterized SQL (@p0, @p1, ...).
    /// </summary>
    public static class Db
    {
        public static DataTable Sql(string sql, params object[] values)
        {
            return Run("CosmeticConnectionString", sql, values);
        }

        public static DataTable Warehouse(string sql, params object[] values)
        {
            return Run("ShangHaiHZConnectionString", sql, values);
        }

        public static object Scalar(string sql, params object[] values)
        {
            DataTable table = Sql(sql, values);
            // An empty result gives null rather than throwing, while a NULL first cell comes back
            // as DBNull.Value, not null.
            return table.Rows.Count == 0 ? null : table.Rows[0][0];
        }

        private static DataTable Run(string connectionName, string sql, object[] values)
        {
            using (SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings[connectionName].ConnectionString))
            {
                SqlCommand command = new SqlCommand(sql, connection);
                // Each value binds by position, so values[0] fills @p0 and values[1] fills @p1;
                // null is sent as DBNull.Value so the column gets SQL NULL.
                for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                DataTable table = new DataTable();
                // Fill opens and closes the connection itself; a statement with no result set,
                // such as an INSERT, leaves the table with no rows.
                new SqlDataAdapter(command).Fill(table);
                return table;
            }
        }
    }
}
