/*
 * Maintains the member level rules in MemberRegulation and raises a member's level from a single
 * payment amount. The list, insert, update and delete methods each run one statement keyed by
 * Level and return the DataSet or the affected row count. RaisLevelBySingleInvestment picks the
 * highest level whose SingleInvestment threshold the amount reaches, then asks IsRais whether that
 * level ranks above the member's current one, ranking levels by their other column. Every method
 * opens its own connection; IsRais opens a second one while its caller's is still open.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;
namespace Cosmetic.Logic
{
    /// <summary>
    /// 会员等级规则管理
    /// </summary>
    public class MemberRegulationManager
    {
        /// <summary>
        /// Read once, when the class is first used; a missing entry makes that first use fail with
        /// a type initialization error.
        /// </summary>
        static string conStr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;

        /// <summary>
        /// 检索所有会员等级规则信息
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllDataList()
        {

            SqlConnection myConnection = new SqlConnection(conStr);
            try
            {
                myConnection.Open();
                // The column order here is the same order InsertRowData relies on for its
                // positional values.
                string sqlCmd = "SELECT [Level], SingleInvestment, Months, AccumulateInvestment, KeepTime, DiscountRate, ActivityTimeStart, ActivityTimeEnd, Balance, other  FROM  MemberRegulation ";
                SqlCommand comd = new SqlCommand(sqlCmd, myConnection);
                SqlDataAdapter dad = new SqlDataAdapter(comd);
                DataSet ds = new DataSet();
                dad.Fill(ds);
                return ds;
            }
            finally
            {
                myConnection.Close();
            }
        }


        /// <summary>
        /// 插入一行会员等级规则信息
        /// </summary>
        /// <param name="Level"></param>
        /// <param name="SingleInvestment"></param>
        /// <param name="Months"></param>
        /// <param name="AccumulateInvestment"></param>
        /// <param name="KeepTime"></param>
        /// <param name="DiscountRate"></param>
        /// <param name="ActivityTimeStart"></param>
        /// <param name="ActivityTimeEnd"></param>
        /// <param name="Balance"></param>
        /// <param name="other"></param>
        /// <returns></returns>
        public static int InsertRowData(string Level, int SingleInvestment, int Months, int AccumulateInvestment, int KeepTime, double DiscountRate, DateTime ActivityTimeStart, DateTime ActivityTimeEnd, int Balance, int other)
        {
            SqlConnection myConnection = new SqlConnection(conStr);
            try
            {
                myConnection.Open();
                // Without a column list the ten values are matched to MemberRegulation's columns
                // by position, so the table must hold these columns in this order: Level,
                // SingleInvestment, Months, AccumulateInvestment, KeepTime, DiscountRate,
                // ActivityTimeStart, ActivityTimeEnd, Balance, other. Integer arguments are
                // written into the text (Months 12 appears as ", 12,"), while the level, rate and
                // dates go as parameters.
                string sqlCmd = "INSERT INTO MemberRegulation values( @Level, " + SingleInvestment + ", " + Months + ", " + AccumulateInvestment + ", " + KeepTime + ", @DiscountRate, @ActivityTimeStart, @ActivityTimeEnd, " + Balance + ", " + other + " )";
                SqlCommand comd = new SqlCommand(sqlCmd, myConnection);
                comd.Parameters.AddWithValue("@Level", Level ?? string.Empty);
                comd.Parameters.AddWithValue("@DiscountRate", DiscountRate);
                comd.Parameters.AddWithValue("@ActivityTimeStart", ActivityTimeStart);
                comd.Parameters.AddWithValue("@ActivityTimeEnd", ActivityTimeEnd);
                int resule = comd.ExecuteNonQuery();
                return resule;
            }
            finally
            {
                myConnection.Close();
            }
        }



        /// <summary>
        /// 更新一行会员等级规则信息
        /// </summary>
        /// <param name="Level"></param>
        /// <param name="SingleInvestment"></param>
        /// <param name="Months"></param>
        /// <param name="AccumulateInvestment"></param>
        /// <param name="KeepTime"></param>
        /// <param name="DiscountRate"></param>
        /// <param name="ActivityTimeStart"></param>
        /// <param name="ActivityTimeEnd"></param>
        /// <param name="Balance"></param>
        /// <param name="other"></param>
        /// <returns></returns>
        public static int UpdateRowData(string Level, int SingleInvestment, int Months, int AccumulateInvestment, int KeepTime, double DiscountRate, DateTime ActivityTimeStart, DateTime ActivityTimeEnd, int Balance, int other)
        {
            SqlConnection myConnection = new SqlConnection(conStr);
            try
            {
                myConnection.Open();
                // Level is the key and cannot be changed here; every other column is overwritten,
                // so callers must pass the full rule. Returns 0 when no rule has this Level.
                string sqlCmd = "UPDATE   MemberRegulation Set  SingleInvestment= " + SingleInvestment + ", Months=" + Months + ", AccumulateInvestment=" + AccumulateInvestment + ", KeepTime=" + KeepTime + ", DiscountRate=@DiscountRate,ActivityTimeStart= @ActivityTimeStart,ActivityTimeEnd=@ActivityTimeEnd , Balance=" + Balance + ",  other=" + other + "   where [Level]= @Level ";
                SqlCommand comd = new SqlCommand(sqlCmd, myConnection);
                comd.Parameters.AddWithValue("@Level", Level ?? string.Empty);
                comd.Parameters.AddWithValue("@DiscountRate", DiscountRate);
                comd.Parameters.AddWithValue("@ActivityTimeStart", ActivityTimeStart);
                comd.Parameters.AddWithValue("@ActivityTimeEnd", ActivityTimeEnd);
                int resule = comd.ExecuteNonQuery();
                return resule;
            }
            finally
            {
                myConnection.Close();
            }
        }



        /// <summary>
        /// 删除指定编号的会员等级规则
        /// </summary>
        /// <param name="Level"></param>
        /// <returns></returns>
        public static int DeleteRowData(string Level)
        {
            SqlConnection myConnection = new SqlConnection(conStr);
            try
            {
                myConnection.Open();
                string sqlCmd = " delete  from MemberRegulation where [Level]=@Level";
                SqlCommand comd = new SqlCommand(sqlCmd, myConnection);
                comd.Parameters.AddWithValue("@Level", Level ?? string.Empty);
                // The number of rules removed, 0 when none has this Level.
                int result = comd.ExecuteNonQuery();
                return result;
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// 会员等级提升
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="singleInvestment"></param>
        public static void RaisLevelBySingleInvestment(string userId, int singleInvestment)
        {
            SqlConnection myConnection = new SqlConnection(conStr);
            try
            {
                myConnection.Open();
                // Chooses the level with the largest threshold not above the amount: with
                // thresholds 100, 500 and 1000, an amount of 600 gives the 500 level, and an
                // amount of 50 matches nothing.
                string sqlCmd = "SELECT  TOP (1) [Level]  FROM  MemberRegulation  WHERE  SingleInvestment <= " + singleInvestment + "  ORDER BY SingleInvestment DESC ";
                SqlCommand comd = new SqlCommand(sqlCmd, myConnection);
                object availableLevel = comd.ExecuteScalar();
                if (availableLevel == null)
                {
                    // No threshold was reached, so the member's level is left unchanged.
                    return;
                }
                else
                {
                    string sqlCmd1 = "SELECT  [Level] FROM [User] WHERE  (UserId = @UserId)";
                    SqlCommand comd1 = new SqlCommand(sqlCmd1, myConnection);
                    comd1.Parameters.AddWithValue("@UserId", userId ?? string.Empty);
                    // null here also covers a UserId with no user row; the update below then
                    // affects no rows.
                    object hasLevel = comd1.ExecuteScalar();
                    // A user whose Level is NULL (DBNull) gets the level directly, as one with none.
                    if (hasLevel == null || hasLevel == DBNull.Value)
                    {
                        string strUpdateUser = "UPDATE  [User] SET  [Level] = @Level  WHERE  (UserId = @UserId)";
                        SqlCommand comdUpdateUser = new SqlCommand(strUpdateUser, myConnection);
                        comdUpdateUser.Parameters.AddWithValue("@Level", availableLevel.ToString());
                        comdUpdateUser.Parameters.AddWithValue("@UserId", userId ?? string.Empty);
                        comdUpdateUser.ExecuteNonQuery();
                    }
                    else
                    {
                        string level = hasLevel.ToString();
                        //判断现有级别是否与最高投资额度级别等级相同，相同就不做提升操作
                        if (IsRais(level, availableLevel.ToString()))
                        {
                            // Reached only when IsRais finds that the new level ranks strictly
                            // higher, so an equal or lower level never replaces the current one
                            // and a small payment cannot demote a member.
                            string strUpdateUser = "UPDATE  [User] SET  [Level] = @Level  WHERE  (UserId = @UserId)";
                            SqlCommand comdUpdateUser = new SqlCommand(strUpdateUser, myConnection);
                            comdUpdateUser.Parameters.AddWithValue("@Level", availableLevel.ToString());
                            comdUpdateUser.Parameters.AddWithValue("@UserId", userId ?? string.Empty);
                            comdUpdateUser.ExecuteNonQuery();
                        }
                    }
                }
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// 检查会员等级是否应该提升
        /// </summary>
        /// <param name="hasLevel">现有等级</param>
        /// <param name="availableLevel">可提升等级</param>
        /// <returns></returns>
        public static bool IsRais(string hasLevel, string availableLevel)
        {
            // Opens a separate connection, so during RaisLevelBySingleInvestment two connections
            // are open at once.
            SqlConnection myConnection = new SqlConnection(conStr);
            try
            {
                myConnection.Open();
                string sqlCmd = "Select other from MemberRegulation  where [Level]=@Level";
                SqlCommand comd = new SqlCommand(sqlCmd, myConnection);
                comd.Parameters.AddWithValue("@Level", hasLevel ?? string.Empty);
                // Rank comes from the other column; ExecuteScalar gives null for a Level with no
                // rule, and Convert.ToInt32(null) yields 0, so an unknown current level ranks as
                // 0.
                int hasOther = Convert.ToInt32(comd.ExecuteScalar());

                string sqlCmd1 = "Select other from MemberRegulation  where [Level]=@Level";
                SqlCommand comd1 = new SqlCommand(sqlCmd1, myConnection);
                comd1.Parameters.AddWithValue("@Level", availableLevel ?? string.Empty);
                int availableOther = Convert.ToInt32(comd1.ExecuteScalar());

                // Raises only when the available rank is strictly greater: current 2 and available
                // 3 gives true, while 3 and 3 gives false.
                if (hasOther >= availableOther)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            finally
            {
                myConnection.Close();
            }
        }

    }//class end
}
