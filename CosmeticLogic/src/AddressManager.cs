/*
 * Reads and writes delivery-address rows in two ways. Instance methods go through the LINQ to SQL
 * data context m_CosmeticDC inherited from LogicBase. Static methods open their own SqlConnection
 * from the "CosmeticConnectionString" setting and run parameterized SQL. Each static method opens
 * the connection, runs one command and closes it in a finally block, so no connection outlives a
 * call and callers need no setup or call order. Null string arguments are sent as empty strings.
 * The Mark column flags addresses: InsertAddress writes 0, and GetAddress and LoginValidate return
 * only rows whose Mark is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.Data.Linq;

using System.Data;
using System.Data.SqlClient;
using System.Configuration;


using Cosmetic.DataEntity;


namespace Cosmetic.Logic
{
    public class AddressManager : LogicBase
    {
        /// <summary>
        /// Adds one address row for a user. The key comes from the server's newid(), District is
        /// stored as an empty string and Mark as 0. While Mark stays 0, GetAddress and
        /// LoginValidate do not return the row.
        /// </summary>
        public static void InsertAddress(string userId, string address, string consignee, string province, string city, string zip, string phone, string mobile, string area)
        {
            string dsn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(dsn);

            try
            {
                conn.Open();

                string sql =
@"INSERT INTO [dbo].[Address] ([AddressId] ,[UserId] ,[Address]  ,[Consignee] ,[Province] ,[City] ,[District] ,[Zip] ,[Phone] ,[Mobile] ,[Mark] , [Area])
    VALUES 
   ( newid() ,@userId ,@address ,@consignee ,@province ,@city ,'' ,@zip ,@phone ,@mobile ,0,@area)";

                SqlCommand comd = new SqlCommand(sql, conn);
                // Each ?? turns a null argument into an empty string, so every placeholder in the
                // INSERT gets a value.
                comd.Parameters.AddWithValue("@userId", userId ?? string.Empty);
                comd.Parameters.AddWithValue("@address", address ?? string.Empty);
                comd.Parameters.AddWithValue("@consignee", consignee ?? string.Empty);
                comd.Parameters.AddWithValue("@province", province ?? string.Empty);
                comd.Parameters.AddWithValue("@city", city ?? string.Empty);
                comd.Parameters.AddWithValue("@zip", zip ?? string.Empty);
                comd.Parameters.AddWithValue("@phone", phone ?? string.Empty);
                comd.Parameters.AddWithValue("@mobile", mobile ?? string.Empty);
                comd.Parameters.AddWithValue("@area", area ?? string.Empty);

                comd.ExecuteNonQuery();
            }
            finally
            {
                // Close sits in finally, so the connection is released whether the insert succeeds
                // or throws.
                conn.Close();
            }
        }

        /// <summary>
        /// Queues the entity and submits at once, so the row is written before the method returns.
        /// Any other pending changes on the same data context are submitted with it.
        /// </summary>
        public void Insert(Address aUser)
        {
            m_CosmeticDC.Address.InsertOnSubmit(aUser);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// FirstOrDefault gives null when no address has that id.
        /// </summary>
        public Address GetAddressById(Guid anAddressId)
        {
            return (from theAddress in m_CosmeticDC.Address
                    where theAddress.AddressId == anAddressId
                    select theAddress).FirstOrDefault<Address>();
        }

        /// <summary>
        /// Returns all of the user's addresses whatever their Mark. The list is empty when the user
        /// has none.
        /// </summary>
        public List<Address> GetAddressByUser(Guid aUserId)
        {
            return (from theAddress in m_CosmeticDC.Address
                    where theAddress.UserId == aUserId
                    select theAddress).ToList<Address>();
        }


        /// <summary>
        /// Filters on both the user and Mark being true, so unmarked addresses are left out.
        /// </summary>
        public List<Address> GetAddress(Guid? aUserId)
        {
            return (from theAddress in m_CosmeticDC.Address
                    where theAddress.UserId == aUserId && theAddress.Mark == true
                    select theAddress).ToList<Address>();
        }

        /// <summary>
        /// Uses the same filter as GetAddress but returns one row. It gives null when nothing
        /// matches. With several marked addresses it takes the first the query yields, with no
        /// ordering applied.
        /// </summary>
        public Address LoginValidate(Guid? aUserId)
        {
            List<Address> tAddress = (from theAddress in m_CosmeticDC.Address
                                      where theAddress.UserId == aUserId && theAddress.Mark == true
                                      select theAddress).ToList<Address>();
            if (tAddress.Count < 1)
                return null;
            else
                return tAddress[0];
        }

        /// <summary>
        /// The entity has to be attached to this data context, for example loaded by one of its
        /// queries, before DeleteOnSubmit can remove it. Submitting right away deletes the row
        /// before returning.
        /// </summary>
        public void Delete(Address aUser)
        {
            m_CosmeticDC.Address.DeleteOnSubmit(aUser);
            m_CosmeticDC.SubmitChanges();
        }


        /// <summary>
        /// Fills a DataSet with every column of the user's addresses. The DataSet is disconnected,
        /// so it stays readable after finally closes the connection.
        /// </summary>
        public static DataSet SelectByUserId(string userId)
        {
            string dsn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(dsn);

            try
            {
                conn.Open();


                string sql = "select * from [Address] where [UserId] = @userId";
                SqlCommand querycommand = new SqlCommand(sql, conn);
                querycommand.Parameters.AddWithValue("@userId", userId ?? string.Empty);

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
        /// Works like SelectByUserId but keys on AddressId. The table is empty when nothing
        /// matches.
        /// </summary>
        public static DataSet SelectByAddressId(string addressId)
        {
            string dsn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(dsn);

            try
            {
                conn.Open();


                string sql = "select * from [Address] where [AddressId] = @addressId";
                SqlCommand querycommand = new SqlCommand(sql, conn);
                querycommand.Parameters.AddWithValue("@addressId", addressId ?? string.Empty);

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
        /// Looks up CityName by CityPostCode in dbo.ChinaCity and returns it as text.
        /// </summary>
        public static string GetCityName(string zipCode)
        {
            string dsn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(dsn);

            try
            {
                conn.Open();


                string sql = "select CityName from dbo.ChinaCity where CityPostCode = @zipCode";
                SqlCommand querycommand = new SqlCommand(sql, conn);
                querycommand.Parameters.AddWithValue("@zipCode", zipCode ?? string.Empty);
                return querycommand.ExecuteScalar().ToString();
            }
            finally
            {
                conn.Close();
            }
        }


        /// <summary>
        /// Picks the lookup table from pca: "p" reads provinces by provinceid, "c" reads cities by
        /// cityid and "a" reads areas by areaid. Any other value, null included, falls to the
        /// province query. Here zipCode carries the id being looked up. Example: GetCityName(x,
        /// "c") runs select city from dbo.cities where cityid = x.
        /// </summary>
        public static string GetCityName(string zipCode,string pca)
        {
            string dsn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(dsn);

            try
            {
                conn.Open();

                string sql = string.Empty;

                switch(pca)
                {
                    case "p":
                        sql = "select province from dbo.provinces where provinceid = @zipCode";
                        break;
                    case "c":
                        sql = "select city from dbo.cities where cityid = @zipCode";
                        break;
                    case "a":
                        sql = "select area from areas where areaid = @zipCode";
                        break;
                    default:
                        sql = "select province from dbo.provinces where provinceid = @zipCode";
                        break;

                }


                SqlCommand querycommand = new SqlCommand(sql, conn);
                querycommand.Parameters.AddWithValue("@zipCode", zipCode ?? string.Empty);
                // ExecuteScalar returns only the first column of the first row, so a repeated id
                // still yields a single name.
                return querycommand.ExecuteScalar().ToString();
            }
            finally
            {
                conn.Close();
            }
        }


        /// <summary>
        /// Rewrites the editable columns of one address, found by AddressId. UserId, District and
        /// Mark are not in the SET list and keep their values. An id that matches nothing leaves
        /// the table unchanged without error.
        /// </summary>
        public static void UpdateByAddressId(string addressId, string address, string consignee, string province, string city, string zip, string phone, string mobile, string area)
        {
            string dsn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(dsn);

            try
            {
                conn.Open();

                string sql =
@"UPDATE [dbo].[Address] 
 SET [Address] = @address ,[Consignee] = @consignee ,[Province] = @province ,[City] = @city ,[Zip] = @zip " + " ,[Phone] = @phone ,[Mobile] = @mobile "
 + " , [Area] = @area "
 + " WHERE AddressId = @addressId";



                SqlCommand comd = new SqlCommand(sql, conn);
                comd.Parameters.AddWithValue("@address", address ?? string.Empty);
                comd.Parameters.AddWithValue("@consignee", consignee ?? string.Empty);
                comd.Parameters.AddWithValue("@province", province ?? string.Empty);
                comd.Parameters.AddWithValue("@city", city ?? string.Empty);
                comd.Parameters.AddWithValue("@zip", zip ?? string.Empty);
                comd.Parameters.AddWithValue("@phone", phone ?? string.Empty);
                comd.Parameters.AddWithValue("@mobile", mobile ?? string.Empty);
                comd.Parameters.AddWithValue("@area", area ?? string.Empty);
                comd.Parameters.AddWithValue("@addressId", addressId ?? string.Empty);
                comd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Removes the row with that AddressId. Nothing happens when no row matches.
        /// </summary>
        public static void DeleteByAddressId(string addressId)
        {
            string dsn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(dsn);

            try
            {
                conn.Open();

                string sql =
@"DELETE FROM [dbo].[Address] WHERE AddressId = @addressId";



                SqlCommand comd = new SqlCommand(sql, conn);
                comd.Parameters.AddWithValue("@addressId", addressId ?? string.Empty);
                comd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }



    }
}
