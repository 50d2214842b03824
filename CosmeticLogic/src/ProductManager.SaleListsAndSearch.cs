/*
 * Adds products to curated showcase lists, maintains the monthly-sale, weekly-new and package-sale
 * tables, and searches ProductInfo by price, keyword and category. The three showcase methods go
 * through the shared m_CosmeticDC data context and skip products already listed. Every other
 * method builds its own SqlConnection from the "CosmeticConnectionString" setting and closes it in
 * a finally block. The MonthlySales and WeeklySales methods share one pattern: insert appends at
 * the highest Sequence plus one, select returns rows joined to product names in Sequence order,
 * update rewrites one row's Sequence by Id, and delete removes rows by ProductId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace Cosmetic.Logic
{
    public partial class ProductManager : LogicBase
    {
        /// <summary>
        /// 添加产品到日本彩妆首选
        /// </summary>
        /// <param name="productid"></param>
        public void AddProductToJapaneseProduct(string productid)
        {
            // new Guid throws on a null or malformed productid before any query runs. The match is
            // counted so that a product already on the list is left alone, and adding it again
            // changes nothing.
            var temppjcs = m_CosmeticDC.PlateJapaneseCosmetics.Where<PlateJapaneseCosmetic>(theCosmetic => theCosmetic.ProductId ==
              new Guid( productid ));
            // Only the empty case inserts. The row gets a creation time and the next Sequence, and
            // SubmitChanges writes it immediately.
            if (temppjcs.Count() == 0)
            {
                var newpjc = new PlateJapaneseCosmetic();
                newpjc.CreateTime = DateTime.Now;
                newpjc.ProductId = new Guid(productid);
                // The new item gets the current highest Sequence plus one; for example, a maximum
                // of 5 gives 6. The first entry of an empty showcase gets 1.
                newpjc.Sequence = (m_CosmeticDC.PlateJapaneseCosmetics.OrderByDescending<PlateJapaneseCosmetic, int>(thepjc => thepjc.Sequence).Take(1).SingleOrDefault() ?? new PlateJapaneseCosmetic { Sequence = 0 }).Sequence + 1;
                m_CosmeticDC.PlateJapaneseCosmetics.InsertOnSubmit(newpjc);
                m_CosmeticDC.SubmitChanges();
            }
        }
        /// <summary>
        /// 添加产品到日用品精品
        /// </summary>
        /// <param name="productid"></param>
        public void AddProductToHouseHold(string productid)
        {
            // Same duplicate check as the Japanese cosmetics list, but against PlateHouseHolds.
            var temphhs = m_CosmeticDC.PlateHouseHolds.Where<PlateHouseHold>(theHouseHold => theHouseHold.ProductId ==
                new Guid( productid ));
            if (temphhs.Count() == 0)
            {
                var newhh = new PlateHouseHold();
                newhh.CreateTime = DateTime.Now;
                newhh.ProductId = new Guid(productid);
                // The ordering key is int? here, matching this table's nullable Sequence.
                // Otherwise it is the same maximum-plus-one rule: an empty table yields 1.
                newhh.Sequence = (m_CosmeticDC.PlateHouseHolds.OrderByDescending<PlateHouseHold, int?>(thephh => thephh.Sequence).Take(1).SingleOrDefault() ?? new PlateHouseHold { Sequence = 0 }).Sequence + 1;
                m_CosmeticDC.PlateHouseHolds.InsertOnSubmit(newhh);
                m_CosmeticDC.SubmitChanges();
            }
        }
        /// <summary>
        /// Same steps as the other two showcase methods, against PlateExcellentCloths. An existing
        /// entry for the product means nothing is written, and a new one gets the highest Sequence
        /// plus one.
        /// </summary>
        public void AddProductToCloth(string productid)
        {
            var temppecs = m_CosmeticDC.PlateExcellentCloths.Where<PlateExcellentCloth>(theCloth => theCloth.ProductId ==
                new Guid( productid ));
            if (temppecs.Count() == 0)
            {
                var newpec = new PlateExcellentCloth();
                newpec.CreateTime = DateTime.Now;
                newpec.ProductId = new Guid(productid);
                newpec.Sequence = (m_CosmeticDC.PlateExcellentCloths.OrderByDescending<PlateExcellentCloth, int>(thepec => thepec.Sequence).Take( 1).SingleOrDefault() ?? new PlateExcellentCloth { Sequence = 0 }).Sequence + 1;
                m_CosmeticDC.PlateExcellentCloths.InsertOnSubmit(newpec);
                m_CosmeticDC.SubmitChanges();
            }
        }

        /// <summary>
        /// 根据价格搜索商品
        /// </summary>
        /// <param name="priceBlow"></param>
        /// <param name="priceTop"></param>
        /// <returns></returns>
        public List<ProductInfo> SearchProductInfoByPrice(decimal priceBlow, decimal priceTop)
        {
            // Both bounds are inclusive, so priceBlow 100 and priceTop 200 keep products priced
            // exactly 100 or 200. Only rows whose procontents equals "1" qualify. If priceBlow
            // exceeds priceTop, the result is an empty list. The query runs when ToList is called.
            var products = m_CosmeticDC.ProductInfos.Where<ProductInfo>(theProductInfo => ((theProductInfo.网络零售价 >= priceBlow) && (theProductInfo.网络零售价 <= priceTop) &&(theProductInfo.procontents=="1")));
            return products.ToList();
        }
        /// <summary>
        /// 根据用户获取其提交的所有评论及商品信息
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static List<EntityComment> GetAllCommentByUserId(string userId)
        {
            // The method is static, so it cannot use m_CosmeticDC and opens a plain ADO.NET
            // connection instead.
            List<EntityComment> entityList = new List<EntityComment>();
            string strConn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                // The inner join returns only comments whose ProductId also exists in ProductInfo.
                // Comments on products missing from ProductInfo do not appear in the list.
                string strSql = @"select com.[ProductId],com.[CreateTime], proIn.[Name],proIn.[PictureUrl],com.[Content] from dbo.ProductInfo as proIn inner join dbo.Comment as com on proIn.[ProductId] = com.[ProductId] where com.[UserId]=@UserId";
                SqlCommand comm = new SqlCommand(strSql, conn);
                // A null userId is sent as an empty string rather than a null parameter value.
                comm.Parameters.AddWithValue("@UserId", userId ?? string.Empty);
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(comm);
                da.Fill(ds);
                // Each joined row becomes one EntityComment, in the order the database returns
                // them, since the query has no ORDER BY.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    EntityComment entityComment = new EntityComment();
                    // A NULL column comes back as DBNull, whose ToString is empty, so each field
                    // falls back to a fixed placeholder. CreateTime and ProductId are stored as
                    // their string forms, not as DateTime or Guid.
                    entityComment.Content = String.IsNullOrEmpty(ds.Tables[0].Rows[i]["Content"].ToString()) ? " " : ds.Tables[0].Rows[i]["Content"].ToString();
                    entityComment.CreateTime = String.IsNullOrEmpty(ds.Tables[0].Rows[i]["CreateTime"].ToString()) ? "2009-1-1" : ds.Tables[0].Rows[i]["CreateTime"].ToString();
                    entityComment.Name = String.IsNullOrEmpty(ds.Tables[0].Rows[i]["Name"].ToString()) ? "  " : ds.Tables[0].Rows[i]["Name"].ToString();
                    entityComment.PictureUrl = String.IsNullOrEmpty(ds.Tables[0].Rows[i]["PictureUrl"].ToString()) ? "  " : ds.Tables[0].Rows[i]["PictureUrl"].ToString();
                    entityComment.ProductId = String.IsNullOrEmpty(ds.Tables[0].Rows[i]["ProductId"].ToString()) ? "  " : ds.Tables[0].Rows[i]["ProductId"].ToString();
                    entityList.Add(entityComment);
                }
                return entityList;
            }
            finally
            {
                // The finally block closes the connection whether Open, Fill or row mapping
                // throws, and also after the return inside try.
                conn.Close();
            }
        }
        /// <summary>
        /// 根据价格搜索商品
        /// </summary>
        /// <param name="priceBlow"></param>
        /// <param name="priceTop"></param>
        /// <returns></returns>
        public List<ProductInfo> SearchProductInfoByPrice(decimal priceBlow, decimal priceTop, string contents)
        {
            // Same inclusive price range as the two-argument overload, but procontents must equal
            // the caller's contents. Passing "1" reproduces that overload.
            var products = m_CosmeticDC.ProductInfos.Where<ProductInfo>(theProductInfo => ((theProductInfo.网络零售价 >= priceBlow) && (theProductInfo.网络零售价 <= priceTop) && (theProductInfo.procontents == contents)));
            return products.ToList();
        }

        //插入特卖打折
        public void InsertMonthSale(string productId)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(connectionString);
            try
            {
                conn.Open();
                // Ordering by Sequence descending and taking the top row yields the current
                // maximum. An empty table makes ExecuteScalar return null. A NULL Sequence comes
                // back as DBNull, whose ToString is empty. In both cases sequenceValue stays 0.
                string strSql = "select top 1(Sequence) from dbo.MonthlySales order by Sequence desc";
                SqlCommand comm = new SqlCommand(strSql, conn);
                object sequence = comm.ExecuteScalar();
                int sequenceValue = 0;
                if (sequence != null && !string.IsNullOrEmpty(sequence.ToString()))
                {
                    sequenceValue = int.Parse(sequence.ToString());
                }
       
                // Example: a maximum of 7 gives the new row 8, and an empty table gives 1.
                sequenceValue = sequenceValue + 1;
                string sqlInsert = "INSERT INTO [dbo].[MonthlySales]" +
           "([ProductId] ," +
            "[Sequence]) " + " VALUES (@ProductId ," +
           "@Sequence)";
                SqlCommand commIn = new SqlCommand(sqlInsert, conn);
                // productId goes in as a string parameter, and SQL Server converts it to the
                // column's type on insert. A null becomes an empty string.
                commIn.Parameters.AddWithValue("@ProductId", productId ?? string.Empty);
                commIn.Parameters.AddWithValue("@Sequence", sequenceValue);
                commIn.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }


        //查询特卖打折
        public DataSet SelectAllMonthSale()
        {
            string strConn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                // Rows whose product no longer exists in ProductInfo drop out of the inner join.
                // Results are ascending by Sequence, and the Id column returned here is what
                // UpdateMonthSale expects.
                string strSql = @"select ms.Id, pro.[PictureUrl],pro.[Name],ms.[Sequence],ms.[ProductId] from dbo.[MonthlySales] as ms 
inner join dbo.[ProductInfo] as pro on ms.[ProductId] = pro.[ProductId] order by ms.Sequence";
                SqlCommand comm = new SqlCommand(strSql, conn);
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(comm);
                da.Fill(ds);
                return ds;
            }
            finally
            {
                conn.Close();
            }
        }

        //删除特卖打折
        public void DeleteMonthSale(string productId)
        {
            string strConn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                // The delete is keyed on ProductId, not Id, so every MonthlySales row for that
                // product is removed at once.
                string strSql = @"delete from [dbo].[MonthlySales] where ProductId =@ProductId";
                SqlCommand comm = new SqlCommand(strSql, conn);
                comm.Parameters.AddWithValue("@ProductId", productId ?? string.Empty);
                comm.ExecuteNonQuery();
               
            }
            finally
            {
                conn.Close();
            }
        }

        //修改特卖打折
        public void UpdateMonthSale(string Id,int Sequence)
        {
            string strConn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                // Sequence is an int, so only digits and a possible minus sign are spliced into
                // the quoted literal, and SQL Server converts '5' to the column type. The row is
                // chosen by the Id parameter taken from SelectAllMonthSale.
                string strSql = @"update [dbo].[MonthlySales] set Sequence = '" + Sequence + "' where Id =@Id";
                SqlCommand comm = new SqlCommand(strSql, conn);
                comm.Parameters.AddWithValue("@Id", Id ?? string.Empty);
                comm.ExecuteNonQuery();

            }
            finally
            {
                conn.Close();
            }
        }

        //删除每周新品
        public void DeleteWeeklySale(string productId)
        {
            string strConn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                // Like DeleteMonthSale, this removes every WeeklySales row carrying the given
                // ProductId.
                string strSql = @"delete from [dbo].[WeeklySales] where ProductId =@ProductId";
                SqlCommand comm = new SqlCommand(strSql, conn);
                comm.Parameters.AddWithValue("@ProductId", productId ?? string.Empty);
                comm.ExecuteNonQuery();

            }
            finally
            {
                conn.Close();
            }
        }


        //修改每周新品
        public void UpdateWeeklySale(string Id, int sequence)
        {
            string strConn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                // Same shape as UpdateMonthSale. The closing quote is followed directly by
                // "where", which SQL Server still parses as a separate keyword.
                string strSql = @"update [dbo].[WeeklySales] set Sequence = '" + sequence + "'" + "where Id =@Id";
                SqlCommand comm = new SqlCommand(strSql, conn);
                comm.Parameters.AddWithValue("@Id", Id ?? string.Empty);
                comm.ExecuteNonQuery();

            }
            finally
            {
                conn.Close();
            }
        }

        //查找所有每周新品
        public DataSet SelectAllWeeklySale()
        {
            string strConn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                // Same query as SelectAllMonthSale but over WeeklySales: product picture and name
                // joined in, ordered by ascending Sequence.
                string strSql = @"select ms.Id, pro.[PictureUrl],pro.[Name],ms.[Sequence],ms.[ProductId] from dbo.[WeeklySales] as ms 
inner join dbo.[ProductInfo] as pro on ms.[ProductId] = pro.[ProductId] order by ms.Sequence";
                SqlCommand comm = new SqlCommand(strSql, conn);
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(comm);
                da.Fill(ds);
                return ds;
            }
            finally
            {
                conn.Close();
            }
        }

        //插入每周新品
        public void InsertWeeklySale(string productId)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(connectionString);
            try
            {
                conn.Open();
                // Same maximum-plus-one numbering as InsertMonthSale. An empty WeeklySales table
                // gives the new row Sequence 1.
                string strSql = "select top 1(Sequence) from dbo.WeeklySales order by Sequence desc";
                SqlCommand comm = new SqlCommand(strSql, conn);
                object sequence = comm.ExecuteScalar();
                int sequenceValue = 0;
                if (sequence != null && !string.IsNullOrEmpty(sequence.ToString()))
                {
                    sequenceValue = int.Parse(sequence.ToString());
                }

                sequenceValue = sequenceValue + 1;
                string sqlInsert = "INSERT INTO [dbo].[WeeklySales]" +
           "([ProductId] ," +
            "[Sequence]) " + " VALUES (@ProductId ," +
           "@Sequence)";
                SqlCommand commIn = new SqlCommand(sqlInsert, conn);
                commIn.Parameters.AddWithValue("@ProductId", productId ?? string.Empty);
                commIn.Parameters.AddWithValue("@Sequence", sequenceValue);
                commIn.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }
        //插入组合销售
        public void InsertPackageSales(string productId1,string productId2,string productId3,decimal allprice)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(connectionString);
            try
            {
                conn.Open();
           
                // The server fills Id with newid(), CreateTime with getdate() and ViewTimes with
                // 0. The caller supplies only the three product ids and the combined price.
                string sqlInsert = "INSERT INTO [dbo].[PackageSales]" +
           "([Id] ," +
            "[ProductId1]" +
             ",[ProductId2]" +
           ",[ProductId3]" +
           ",[CreateTime]"+
           ",[CurrentPrice]"+
           ",[ViewTimes])" + 
            " VALUES("+
          "newid() ,@ProductId1,@ProductId2,@ProductId3,getdate() ," 
           +"@CurrentPrice ,0)";
                SqlCommand commIn = new SqlCommand(sqlInsert, conn);
                // Each null product id is sent as an empty string. The database's conversion of
                // that value decides whether the insert succeeds.
                commIn.Parameters.AddWithValue("@ProductId1", productId1 ?? string.Empty);
                commIn.Parameters.AddWithValue("@ProductId2", productId2 ?? string.Empty);
                commIn.Parameters.AddWithValue("@ProductId3", productId3 ?? string.Empty);
                // allprice is stored as CurrentPrice unchanged. Nothing here derives it from the
                // three products' own prices.
                commIn.Parameters.AddWithValue("@CurrentPrice", allprice);
                commIn.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }
        //根据productId查找商品信息
        public DataSet SelectProductInforByProductId(string productId)
        {
            string strConn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                // The 网络零售价 column is aliased to price, so callers read the price from a column
                // named "price".
                string strSql = "select ProductId,[Name],PictureUrl,[网络零售价] as price from ProductInfo where ProductId=@ProductId";
                SqlCommand comm = new SqlCommand(strSql, conn);
                comm.Parameters.AddWithValue("@ProductId", productId ?? string.Empty);
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(comm);
                da.Fill(ds);
                return ds;
            }
            finally
            {
                conn.Close();
            }
        }

        //删除组合销售
        public void DeleteThePackageSales(string id)
        {
            string strConn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                // The package row is found by the Id that newid() generated in InsertPackageSales,
                // as returned by SelectAllPackageSales.
                string strSql = "delete PackageSales where Id=@Id";
                SqlCommand comm = new SqlCommand(strSql, conn);
                comm.Parameters.AddWithValue("@Id", id ?? string.Empty);
                comm.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        //查看所有组合销售
        public DataTable SelectAllPackageSales()
        {
            string strConn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                // Three correlated subqueries turn each stored product id into its name. A package
                // referring to a product no longer in ProductInfo still appears, with NULL for
                // that name. Only the first table of the filled DataSet is returned.
                string strSql = "select Id, (select [Name] from ProductInfo where ProductId= ProductId1) as Name1,(select [Name] from ProductInfo where ProductId= ProductId2) as Name2,(select [Name] from ProductInfo where ProductId= ProductId3) as Name3,CurrentPrice,ViewTimes from PackageSales ";
                SqlCommand comm = new SqlCommand(strSql, conn);
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(comm);
                da.Fill(ds);
                return ds.Tables[0];
            }
            finally
            {
                conn.Close();
            }
        }


        /// <summary>
        /// 根据关键字/分类/价格段获取产品信息
        /// </summary>
        /// <param name="Keyword"></param>
        /// <param name="CateCon"></param>
        /// <param name="MinPrice"></param>
        /// <param name="MaxPrice"></param>
        /// <returns></returns>
        public static DataTable SearchProductWithMultileContidion(string Keyword, string CateCon, string MinPrice, string MaxPrice,string pro)
        {
            string strConn = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                SqlCommand comm = new SqlCommand();
                // The procontents filter always applies, and every optional clause below is
                // appended with "and". A null pro is sent as an empty string.
                string strSql = @"select * from ProductInfo where procontents=@Pro ";
                comm.Parameters.AddWithValue("@Pro", pro ?? string.Empty);
                // The keyword stays a parameter and is wrapped in % on the SQL side, so it matches
                // anywhere in the name. Any % or _ inside the keyword still acts as a LIKE
                // wildcard.
                if (null != Keyword && "" != Keyword)
                {
                    strSql = strSql + " and [Name] like " + "'%' + @Keyword + '%'  ";
                    comm.Parameters.AddWithValue("@Keyword", Keyword);
                }
                if (null != CateCon && "" != CateCon)
                {
                    // CateCon is a comma-separated list of category ids. Each entry is trimmed of
                    // spaces and single quotes, so "'3', '5'" and "3,5" both produce parameters
                    // holding 3 and 5.
                    string[] categoryIds = CateCon.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    List<string> categoryParams = new List<string>();
                    for (int i = 0; i < categoryIds.Length; i++)
                    {
                        string categoryId = categoryIds[i].Trim().Trim('\'').Trim();
                        if (categoryId.Length == 0)
                        {
                            continue;
                        }
                        // Parameter names use the original index, so a skipped blank entry leaves
                        // a gap such as @CateId0, @CateId2. The names stay unique and the IN list
                        // stays consistent with them.
                        string paramName = "@CateId" + i;
                        categoryParams.Add(paramName);
                        comm.Parameters.AddWithValue(paramName, categoryId);
                    }
                    // If every entry was blank or quotes only, no category clause is added and all
                    // categories match.
                    if (categoryParams.Count > 0)
                    {
                        strSql = strSql + " and ProductCategoryId in (" + string.Join(",", categoryParams.ToArray()) + ") ";
                    }
                }
                if (null != MinPrice && "" != MinPrice)
                {
                    strSql = strSql + " and 网络零售价 >= @MinPrice ";
                    // The price bounds are passed as strings. SQL Server converts them when
                    // comparing with the price column, so a non-numeric value fails when the
                    // command runs. Both bounds are inclusive.
                    comm.Parameters.AddWithValue("@MinPrice", MinPrice);
                }
                if (null != MaxPrice && "" != MaxPrice)
                {
                    strSql = strSql + " and 网络零售价 <= @MaxPrice ";
                    comm.Parameters.AddWithValue("@MaxPrice", MaxPrice);
                }
                // The command text is assigned only after every clause has been appended, so the
                // final SQL names exactly the parameters added above.
                comm.CommandText = strSql;
                comm.Connection = conn;
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(comm);
                da.Fill(ds);
                return ds.Tables[0];
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Filters ProductInfo by the given id through m_CosmeticDC. When no product has that id,
        /// the list is empty.
        /// </summary>
        public List<ProductInfo> GetProductInfoByProductId(Guid aProductId)
        {
            var products = m_CosmeticDC.ProductInfos.Where<ProductInfo>(theProduct => theProduct.ProductId == aProductId).ToList();
            return products;
        }
    }
}
