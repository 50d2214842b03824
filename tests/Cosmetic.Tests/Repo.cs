using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;

namespace Cosmetic.Tests
{
    /// <summary>Where the checkout is, found from the test assembly upwards.</summary>
    public static class Repo
    {
        /// <summary>The stand-in's port, from the connection string in App.config.</summary>
        public static readonly int DatabasePort = int.Parse(new SqlConnectionStringBuilder(
            ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString).DataSource.Split(',')[1]);

        public static readonly string Root = Find(AppDomain.CurrentDomain.BaseDirectory);

        /// <summary>A property of a row that a manager returns as an anonymous type.</summary>
        public static object Field(object row, string name)
        {
            return row.GetType().GetProperty(name).GetValue(row, null);
        }

        private static string Find(string folder)
        {
            while (!File.Exists(Path.Combine(folder, "Cosmetic.sln"))) folder = Path.GetDirectoryName(folder);
            return folder;
        }
    }
}
