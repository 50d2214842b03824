/*
 * Queries and updates member accounts in the [User] table and related tables. SearchByEmail builds
 * one SELECT from a fixed column list and, for each filter that is set, appends an "and" clause
 * with its parameter; GetAllData runs a similar select with no filter. The other methods read or
 * change a single column of one member, keyed by email or user id. Each method opens and closes
 * its own connection, so no state is shared between calls.
 */
using Cosmetic.DataAccess;
using System.Data.SqlClient;
using System;
using System.Linq;
using System.Configuration;
using System.Data;

namespace Cosmetic.Logic
{
    /// <summary>
    /// 会员管理
    /// </summary>
    public class MemberManager
    {
        /// <summary>
        /// 会员查询
        /// </summary>
        /// <param name="email"></param>
        /// <param name="birthday"></param>
        /// <param name="sex"></param>
        /// <param name="Custome"></param>
        /// <param name="FriendNum"></param>
        /// <param name="Address"></param>
        /// <returns></returns>
        public static DataSet SearchByEmail(string email, string birthday, string sex, decimal Custome, int FriendNum, string Address)
        {
            string conStr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection myConnection = new SqlConnection(conStr);
            try
            {
                myConnection.Open();
                // Besides the member's own columns, correlated subqueries add Address from
                // UserInfo, PayCount as the member's number of orders, PayAll as the sum of Price
                // over orders in state '完成' only, and UserCount as how many members name this one
                // as Referee. The trailing where 1=1 lets every optional filter below start with
                // "and", whichever filters come before it.
                string sqlCmd = "SELECT [UserId], [UserName], [Email], [Birthday], [NickName], [Password], [Points], [Sex], [Level] , (select Address from UserInfo where [UserInfo].UserId =us1.[UserId] ) as [Address],(select count(1) from [Order] as ord1 where ord1.UserId = us1.[UserId] ) as PayCount,(select sum(Price) from [Order] as ord2 where  ord2.UserId = us1.[UserId] and ord2.State = '完成') as PayAll , (select count(1) from [User] as mu where mu.Referee = us1.[UserId]) as UserCount  ,us1.Integral FROM [User] as us1  where 1=1";
                // The command starts empty so parameters can be added while the text is still
                // being built; text and connection are attached only after all filters.
                SqlCommand comd = new SqlCommand();

                if (!string.IsNullOrEmpty(email))
                {
                    sqlCmd = sqlCmd + "  and  us1.Email =@Email";
                    comd.Parameters.AddWithValue("@Email", email);
                }

                if (!string.IsNullOrEmpty(birthday))
                {
                    // The range covers one year from the given date: for "1990/03/15" it keeps
                    // birthdays from 1990/03/15 up to, but not including, 1991/03/15. A value
                    // Convert.ToDateTime cannot parse throws before the query runs.
                    sqlCmd = sqlCmd + " and us1.Birthday >= @BirthdayFrom and Birthday < @BirthdayTo ";
                    comd.Parameters.AddWithValue("@BirthdayFrom", birthday);
                    comd.Parameters.AddWithValue("@BirthdayTo", Convert.ToDateTime(birthday).AddYears(1).ToString("yyyy/MM/dd"));
                }

                if (!string.IsNullOrEmpty(sex))
                {
                    sqlCmd = sqlCmd + " and us1.[Sex]= @Sex ";
                    comd.Parameters.AddWithValue("@Sex", sex);
                }

                // Zero or a negative amount skips this filter; otherwise only members whose
                // completed orders total at least Custome remain, so members with no completed
                // order drop out.
                if (Custome > 0)
                {
                    sqlCmd = sqlCmd + " and us1.UserId in (select UserId from [Order] as ord2 where ord2.State = '完成' group by  ord2.UserId having sum(Price)> = @Custome )";
                    comd.Parameters.AddWithValue("@Custome", Custome);
                }

                if (!string.IsNullOrEmpty(Address))
                {
                    // The text is matched anywhere inside UserInfo.Address, e.g. "Road" matches "5
                    // Park Road East".
                    sqlCmd = sqlCmd + "  and us1.UserId in (select UserId from UserInfo as ui where ui.Address like '%'+@Address+'%') ";
                    comd.Parameters.AddWithValue("@Address", Address);
                }

                if (FriendNum > 0)
                {
                    // Keeps members named as Referee by at least FriendNum members; the number
                    // goes straight into the text, so 3 gives having count(us2.Referee)>= 3. Zero
                    // or less skips the filter.
                    sqlCmd = sqlCmd + " and  us1.UserId in (select us2.Referee from [User] as us2 group by us2.Referee having count(us2.Referee)>= " + FriendNum + " ) ";
                }


                comd.CommandText = sqlCmd;
                comd.Connection = myConnection;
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
        /// 检索会员等级
        /// </summary>
        /// <param name="email">用户邮箱</param>
        /// <returns>会员等级</returns>
        public static string SearchLevelByEmail(string email)
        {
            string conStr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection myConnection = new SqlConnection(conStr);
            try
            {
                myConnection.Open();
                string sqlCmd = "SELECT [Level] FROM [User] where Email =@Email";
                SqlCommand comd = new SqlCommand(sqlCmd, myConnection);
                // email must not be null, since Trim is called on it; surrounding spaces are
                // removed before matching.
                comd.Parameters.AddWithValue("@Email", email.Trim());
                // ExecuteScalar gives null when no member has this email, and Convert.ToString
                // turns that, or a NULL Level, into an empty string, so the caller gets "" in both
                // cases; with several matches only the first row's Level is used.
                string Level = Convert.ToString(comd.ExecuteScalar());
                return Level;
            }
            finally
            {
                myConnection.Close();
            }
        }


        /// <summary>
        /// 检索所有会员
        /// </summary>
        /// <returns>会员列表</returns>
        public static DataSet GetAllData()
        {
            string conStr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection myConnection = new SqlConnection(conStr);
            try
            {
                myConnection.Open();
                // Unlike SearchByEmail, this adds Balance, and its PayAll sums Price over all of
                // the member's orders, not only completed ones, so the two methods can report
                // different totals for the same member.
                string sqlCmd = "SELECT [UserId], [UserName], [Email], [Birthday], [NickName], [Balance],[Password], [Points], [Sex], [Level] , (select Address from UserInfo where [UserInfo].UserId =us1.[UserId] ) as [Address],(select count(1) from [Order] as ord1 where ord1.UserId = us1.[UserId] ) as PayCount,(select sum(Price) from [Order] as ord2 where  ord2.UserId = us1.[UserId]) as PayAll , (select count(1) from [User] as mu where mu.Referee = us1.[UserId]) as UserCount  ,us1.Integral  FROM [User] as us1 ";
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
        /// 更新会员等级
        /// </summary>
        /// <param name="level"></param>
        /// <param name="email"></param>
        /// <returns></returns>
        public static int UpdateLevelByEmail(string level, string email)
        {
            string conStr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection myConnection = new SqlConnection(conStr);
            try
            {
                myConnection.Open();
                string sqlCmd = "update [User] set [Level]=@Level where  Email =@Email";
                SqlCommand comd = new SqlCommand(sqlCmd, myConnection);
                comd.Parameters.AddWithValue("@Level", level ?? string.Empty);
                comd.Parameters.AddWithValue("@Email", email ?? string.Empty);
                // The row count is returned as is: 0 when no member has this email, more than 1 if
                // several rows share it.
                int resule = comd.ExecuteNonQuery();
                return resule;
            }
            finally
            {
                myConnection.Close();
            }
        }


        /// <summary>
        /// 修改会员密码
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        public static bool UpdatePassword(string userId, string password)
        {
            string conStr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection myConnection = new SqlConnection(conStr);
            try
            {
                myConnection.Open();
                string sqlCmd = "update [User] set [Password]=@Password where  [UserId] =@UserId";
                SqlCommand comd = new SqlCommand(sqlCmd, myConnection);
                comd.Parameters.AddWithValue("@Password", password ?? string.Empty);
                comd.Parameters.AddWithValue("@UserId", userId ?? string.Empty);
                int resule = comd.ExecuteNonQuery();
                // True only when at least one row changed; an unknown userId gives false.
                return resule > 0;
            }
            catch
            {
                // Any exception, including a failed Open, becomes false, so callers cannot tell a
                // database error from an unknown user.
                return false;
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// 修改会员密码
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        public static bool UpdatePasswords(string userId, string password)
        {
            string conStr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection myConnection = new SqlConnection(conStr);
            try
            {
                myConnection.Open();
                // Same pattern as UpdatePassword, but against the xuser table, writing the mima
                // column of the row whose id matches; again true only if a row changed and false
                // on any exception.
                string sqlCmd = "update [xuser] set [mima]=@Password where  [id] =@UserId";
                SqlCommand comd = new SqlCommand(sqlCmd, myConnection);
                comd.Parameters.AddWithValue("@Password", password ?? string.Empty);
                comd.Parameters.AddWithValue("@UserId", userId ?? string.Empty);
                int resule = comd.ExecuteNonQuery();
                return resule > 0;
            }
            catch
            {
                return false;
            }
            finally
            {
                myConnection.Close();
            }

        }

        /// <summary>
        /// 获取会员卡号
        /// </summary>
        /// <returns></returns>
        public static string GetMemberCard(string userId)
        {
            string conStr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection myConnection = new SqlConnection(conStr);
            try
            {
                myConnection.Open();
                string sqlCmd = "select [MemberCard] from [User] where UserId =@UserId";
                SqlCommand comd = new SqlCommand(sqlCmd, myConnection);
                comd.Parameters.AddWithValue("@UserId", userId ?? string.Empty);
                object obj = comd.ExecuteScalar();
                // Convert.ToString maps both a missing row (null) and a NULL MemberCard (DBNull)
                // to an empty string, so either case returns ""; only a non-empty value reaches
                // obj.ToString().
                if (!string.IsNullOrEmpty(Convert.ToString(obj)))
                {
                    return obj.ToString();
                }
                else
                {
                    return "";
                }
               
            }
            finally
            {
                myConnection.Close();
            }

        }
    }
}
