/*
 * Reads and writes rows of the FirstCategory table, which pairs a category id and name with two
 * image paths and two extra text fields. Each method reads the connection string itself, opens its
 * own connection, runs one statement and closes the connection in finally, so calls share no
 * state. Reads return the whole DataSet, whose first table holds the rows; writes return nothing,
 * so callers cannot tell how many rows changed. Rows are addressed two ways: by the row key ID for
 * single-row lookup, update and delete, and by FirstCategoryID to fetch the pictures of one
 * category.
 */
using System.Data.SqlClient;
using System.Data;
using System.Configuration;
namespace Cosmetic.Logic
{
    public class FirstCategoryPictureManager
    {
        #region 查询
        /// <summary>
        /// 查询
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllProduct(string ID)
        {
            string conStr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection myConnection = new SqlConnection(conStr);
            try
            {
                myConnection.Open();
                string sqlCmd = string.Empty;
                // A null or empty ID means no filter and every FirstCategory row is returned; any
                // other value selects rows whose ID equals it.
                if (string.IsNullOrEmpty(ID))
                {
                    sqlCmd = "select * from [dbo].[FirstCategory] ";
                }
                else
                {
                    sqlCmd = "select * from [dbo].[FirstCategory] where [ID] =@ID";
                }
                SqlCommand comd = new SqlCommand(sqlCmd, myConnection);
                // This check must stay the same as the one above, or the filtered text would run
                // without a value for @ID.
                if (!string.IsNullOrEmpty(ID))
                {
                    comd.Parameters.AddWithValue("@ID", ID);
                }
                DataSet ds = new DataSet();
                SqlDataAdapter dad = new SqlDataAdapter(comd);
                dad.Fill(ds);
                // The DataSet holds one table, Tables[0], with all columns; it is empty, not null,
                // when nothing matches.
                return ds;
            }
            finally
            {
                myConnection.Close();
            }
        }

        public static DataSet GetTheCategoryPicture(string categoryID)
        {
            string conStr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection myConnection = new SqlConnection(conStr);
            try
            {
                myConnection.Open();
                string sqlCmd = string.Empty;

                sqlCmd = "select * from [dbo].[FirstCategory] where [FirstCategoryID] =@FirstCategoryID";

                SqlCommand comd = new SqlCommand(sqlCmd, myConnection);
                // Unlike GetAllProduct there is no unfiltered branch: a null categoryID is sent as
                // an empty string rather than returning all rows.
                comd.Parameters.AddWithValue("@FirstCategoryID", categoryID ?? string.Empty);
                DataSet ds = new DataSet();
                SqlDataAdapter dad = new SqlDataAdapter(comd);
                dad.Fill(ds);
                return ds;
            }
            finally
            {
                myConnection.Close();
            }
        }

        public static DataSet GetTheCategoryPictures(int categoryID)
        {
            string conStr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection myConnection = new SqlConnection(conStr);
            try
            {
                myConnection.Open();
                string sqlCmd = string.Empty;

                // The integer is written into the text inside quotes, so for categoryID 7 the
                // statement ends with [FirstCategoryID] ='7'; otherwise this matches the string
                // overload.
                sqlCmd = "select * from [dbo].[FirstCategory] where [FirstCategoryID] ='" + categoryID + "'";

                SqlCommand comd = new SqlCommand(sqlCmd, myConnection);
                DataSet ds = new DataSet();
                SqlDataAdapter dad = new SqlDataAdapter(comd);
                dad.Fill(ds);
                return ds;
            }
            finally
            {
                myConnection.Close();
            }
        }

        #endregion



        public static void InsertCagetoryProduct(string categoryID, string name, string ImgPathF, string ImgPathS, string other,string other2)
        {
            string conStr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection myConnection = new SqlConnection(conStr);
            try
            {
                myConnection.Open();
                string sqlCmd = string.Empty;


                // The row key is generated by newid() on the server and is not returned, so a
                // caller needs another query, such as GetTheCategoryPicture, to find the new row.
                sqlCmd = "INSERT INTO [dbo].[FirstCategory]" + "  ([ID] ,[FirstCategoryID] ,[ImgPathF]" + "  ,[ImgPathS] ,[CategoryName]" + "  ,[Other], [Other2])" + "  VALUES" + " (newid() , @FirstCategoryID ,@ImgPathF  ,@ImgPathS ,@CategoryName ,@Other,@Other2)";

                SqlCommand comd = new SqlCommand(sqlCmd, myConnection);
                // Each null argument is stored as an empty string, so none of these columns
                // receives NULL from this method.
                comd.Parameters.AddWithValue("@FirstCategoryID", categoryID ?? string.Empty);
                comd.Parameters.AddWithValue("@ImgPathF", ImgPathF ?? string.Empty);
                comd.Parameters.AddWithValue("@ImgPathS", ImgPathS ?? string.Empty);
                comd.Parameters.AddWithValue("@CategoryName", name ?? string.Empty);
                comd.Parameters.AddWithValue("@Other", other ?? string.Empty);
                comd.Parameters.AddWithValue("@Other2", other2 ?? string.Empty);
                comd.ExecuteNonQuery();
            }
            finally
            {
                myConnection.Close();
            }

        }

        public static void DeleteCagetoryProduct(string ID)
        {
            string conStr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection myConnection = new SqlConnection(conStr);
            try
            {
                myConnection.Open();
                string sqlCmd = string.Empty;


                // Removes the row with this key; an unknown ID deletes nothing and raises no
                // error.
                sqlCmd = "delete [dbo].[FirstCategory] where [ID] =@ID";


                SqlCommand comd = new SqlCommand(sqlCmd, myConnection);
                comd.Parameters.AddWithValue("@ID", ID ?? string.Empty);
                comd.ExecuteNonQuery();
            }
            finally
            {
                myConnection.Close();
            }

        }

        public static void UpdateCategoryProduct(string ID, string categoryID, string name, string ImgPathF, string ImgPathS, string other, string other2)
        {
            string conStr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection myConnection = new SqlConnection(conStr);
            try
            {
                myConnection.Open();
                string sqlCmd = string.Empty;



                // Every column is overwritten, so a caller changing one field must pass the
                // current values of all the others; a null argument replaces the stored value with
                // an empty string.
                sqlCmd = "UPDATE [dbo].[FirstCategory]" + "   SET [FirstCategoryID] =@FirstCategoryID" + "  ,[ImgPathF] = @ImgPathF" + "  ,[ImgPathS] = @ImgPathS" + "  ,[CategoryName] = @CategoryName" + ",[Other]=@Other" + ",[Other2]=@Other2" + " WHERE ID=@ID";

                SqlCommand comd = new SqlCommand(sqlCmd, myConnection);
                comd.Parameters.AddWithValue("@FirstCategoryID", categoryID ?? string.Empty);
                comd.Parameters.AddWithValue("@ImgPathF", ImgPathF ?? string.Empty);
                comd.Parameters.AddWithValue("@ImgPathS", ImgPathS ?? string.Empty);
                comd.Parameters.AddWithValue("@CategoryName", name ?? string.Empty);
                comd.Parameters.AddWithValue("@Other", other ?? string.Empty);
                comd.Parameters.AddWithValue("@Other2", other2 ?? string.Empty);
                // The row is found by ID alone, so FirstCategoryID itself can be changed here; an
                // unknown ID updates nothing and raises no error.
                comd.Parameters.AddWithValue("@ID", ID ?? string.Empty);
                comd.ExecuteNonQuery();
            }
            finally
            {
                myConnection.Close();
            }

        }

    }
}
