/*
 * Reads and changes orders and their detail rows in two ways. Instance methods go through the
 * inherited LINQ to SQL context m_CosmeticDC, and each insert or delete calls SubmitChanges at
 * once, so every call is its own round trip. Static methods bypass the context: each builds a
 * SqlConnection from the "CosmeticConnectionString" setting and closes it in a finally block. Rows
 * changed by the static methods may not show in entities the context has already loaded and
 * tracks. The two buy-record queries turn completed orders into EntityBuyRecord lists, the
 * packaged one through extra per-product lookups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Linq;
using Cosmetic.DataEntity;
using System.Data.SqlClient;


namespace Cosmetic.Logic
{
    /// <summary>
    /// 订单管理
    /// </summary>
    public class OrderManager : LogicBase
    {
        /// <summary>
        /// 根据order实体，插入数据
        /// </summary>
        /// <param name="anOrder"></param>
        public void InsertOrder(Cosmetic.DataEntity.Order anOrder)
        {
            // Queues the new order and submits right away, so the row exists in the database when
            // this method returns.
            m_CosmeticDC.Orders.InsertOnSubmit(anOrder);
            m_CosmeticDC.SubmitChanges();
            return;
        }

        /// <summary>
        /// 删除订单
        /// </summary>
        /// <param name="anOrder"></param>
        public void DeleteOrder(Cosmetic.DataEntity.Order anOrder)
        {
            // Each detail is deleted and submitted before the order itself, so no detail row is
            // left pointing at an order that is already gone.
            foreach (Cosmetic.DataEntity.OrderDetail aOrderDetail in anOrder.OrderDetails)
            {
                this.DeleteOrderDetail(aOrderDetail);
            }
            m_CosmeticDC.Orders.DeleteOnSubmit(anOrder);
            m_CosmeticDC.SubmitChanges();
            return;
        }

        /// <summary>
        /// 获取用户订单
        /// </summary>
        /// <param name="aUserId"></param>
        /// <returns></returns>
        public IEnumerable<Cosmetic.DataEntity.Order> GetOrdersByUser(Guid aUserId)
        {
            // Returns a deferred query: nothing runs until the caller enumerates it, and each
            // enumeration queries the database again through the same context.
            return m_CosmeticDC.Orders.Where(theOrder => theOrder.UserId == aUserId);
        }

        /// <summary>
        /// 根据UserId获取订单
        /// </summary>
        /// <param name="aUserId"></param>
        /// <returns></returns>
        public Order GetOrderByUsers(Guid aUserId)
        {
            // FirstOrDefault gives one of the user's orders, or null when the user has none; with
            // no ordering, which order comes first is up to the database.
            return m_CosmeticDC.Orders.Where(theOrder => theOrder.UserId == aUserId).FirstOrDefault();
        }

        /// <summary>
        /// 根据orderId获取对象
        /// </summary>
        /// <param name="anOrderId"></param>
        /// <returns></returns>
        public Cosmetic.DataEntity.Order GetOrderById(Guid? anOrderId)
        {
            // Null is returned when no order has this id.
            return m_CosmeticDC.Orders.FirstOrDefault(theOrder => theOrder.OrderId == anOrderId);
        }
        /// <summary>
        /// 根据订单Id获取对象
        /// </summary>
        /// <param name="aProductId"></param>
        /// <returns></returns>
        public Cosmetic.DataEntity.Order GetProductById(Guid aProductId)
        {
            // Despite the parameter name, the argument is matched against OrderId; Single throws
            // if no order or more than one order matches.
            return m_CosmeticDC.Orders.Single(theProect => theProect.OrderId == aProductId);
        }

        /// <summary>
        /// 根据订单编号获取对象
        /// </summary>
        /// <param name="anOrderId"></param>
        /// <returns></returns>
        public Cosmetic.DataEntity.Order GetOrderByIds1(String anOrderId)
        {
            // Matches on the order number string, not the Guid key; null when nothing matches.
            return m_CosmeticDC.Orders.FirstOrDefault(theOrder => theOrder.OrderNum == anOrderId);
        }

        /// <summary>
        /// 根据orderId获取订单详情
        /// </summary>
        /// <param name="anOrderId"></param>
        /// <returns></returns>
        public Cosmetic.DataEntity.OrderDetail GetOrderByIdes(Guid? anOrderId)
        {
            // Single on OrderDetails means the order must have exactly one detail row; zero or
            // several rows make this throw.
            return m_CosmeticDC.OrderDetails.Single(theProect => theProect.OrderId == anOrderId);
        }
        /// <summary>
        /// 根据订单编号获取订单
        /// </summary>
        /// <param name="anOrderId"></param>
        /// <returns></returns>
        public Cosmetic.DataEntity.Order GetOrderByorder(string anOrderId)
        {
            // Single throws if the order number matches no order or more than one.
            return m_CosmeticDC.Orders.Single(theProect => theProect.OrderNum == anOrderId);
        }
        /// <summary>
        /// 获取订单详情
        /// </summary>
        /// <param name="orderDetailId"></param>
        /// <returns></returns>
        public static DataSet GetAllProducts(Guid orderDetailId)
        {
            //数据库连接配置
            string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            // The connection is opened inside the try, so the finally block closes it on every
            // path that reaches Open.
            SqlConnection sqlConnection = new SqlConnection(connectionString);
            try
            {
                sqlConnection.Open();

                // Selects at most the one detail row whose key equals the argument; an unknown id
                // yields a DataSet with one empty table.
                string sqlCommandString = "select [OrderDetailId] ,[OrderId],[ProductId],[Count]  from dbo.OrderDetail where OrderDetailId=@OrderDetailId";    //查询的数据表及条件
                
                SqlCommand  sqlCommdSql = new SqlCommand(sqlCommandString, sqlConnection);
                sqlCommdSql.Parameters.AddWithValue("@OrderDetailId", orderDetailId);
                DataSet cx = new DataSet();


                SqlDataAdapter da = new SqlDataAdapter(sqlCommdSql); //执行SQL语句

                // Fill loads every row into memory, so the returned DataSet stays usable after the
                // connection is closed below.
                da.Fill(cx);     // 填充

                return cx;
            }
            finally
            {
                sqlConnection.Close(); //数据连接关闭
            }
        }
        /// <summary>
        /// 删除单个订单详情
        /// </summary>
        /// <param name="ProductId"></param>
        public static void DeleteSaleProduct(Guid ProductId)
        {
            string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection sqlConnection = new SqlConnection(connectionString);
            try
            {
                sqlConnection.Open();


                // The argument, though named ProductId, is bound to OrderDetailId, so it must be
                // the id of a detail row.
                string sqlCommandString = "delete from dbo.OrderDetail where OrderDetailId = @OrderDetailId";    //查询的数据表及条件
                
                SqlCommand sqlCommdSql= new SqlCommand(sqlCommandString, sqlConnection);
                sqlCommdSql.Parameters.AddWithValue("@OrderDetailId", ProductId);
               

                // A key that matches no row deletes nothing and raises no error.
                sqlCommdSql.ExecuteNonQuery();
            }
            finally
            {
                sqlConnection.Close(); //数据连接关闭
            }
        }
        /// <summary>
        /// 删除整个订单
        /// </summary>
        /// <param name="ProductId"></param>
        public static void DeleteSaleProducts(Guid ProductId)
        {
            string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection sqlConnection = new SqlConnection(connectionString);
            try
            {
                sqlConnection.Open();


                // Only the Order row is deleted by this statement; OrderDetail rows are not
                // touched here.
                string sqlCommandString = "delete from [Order] where OrderId = @OrderId";    //查询的数据表及条件
                
                SqlCommand sqlCommdSql= new SqlCommand(sqlCommandString, sqlConnection);
                sqlCommdSql.Parameters.AddWithValue("@OrderId", ProductId);
               

                sqlCommdSql.ExecuteNonQuery();
            }
            finally
            {
                sqlConnection.Close(); //数据连接关闭
            }
        }



        #region 订单详情管理
        /// <summary>
        /// 根据订单id、详情方案id、产品id插入 订单详情 数据
        /// </summary>
        /// <param name="AnOrderDetail"></param>
        public void InsertOrderDetail(Cosmetic.DataEntity.OrderDetail anOrderDetail)
        {
            m_CosmeticDC.OrderDetails.InsertOnSubmit(anOrderDetail);
            m_CosmeticDC.SubmitChanges();
            return;
        }

        /// <summary>
        /// 删除订单详情
        /// </summary>
        /// <param name="AnOrderDetail"></param>
        public void DeleteOrderDetail(Cosmetic.DataEntity.OrderDetail anOrderDetail)
        {
            m_CosmeticDC.OrderDetails.DeleteOnSubmit(anOrderDetail);
            m_CosmeticDC.SubmitChanges();
            return;
        }
        #endregion

        /// <summary>
        /// 取得已售产品总数（加上配置的基础值）
        /// </summary>
        /// <returns></returns>
        public static long CountingProduct()
        {
            //虚拟数据的基数，这个是系统一开始跑的时候就存在了的，故为基础的数值
            string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            // The base count comes from appSettings as a string and is converted with
            // Convert.ToInt64 below, so it must hold a whole number.
            string baseNumber = System.Configuration.ConfigurationManager.AppSettings["baseNumber"].ToString();
            SqlConnection sqlConnection = new SqlConnection(connectionString);
            sqlConnection.Open();
            try
            {
                // The IN subquery counts only detail rows whose OrderId still exists in the Order
                // table.
                string sqlCommandString = "SELECT  SUM(Count) AS Num FROM  OrderDetail WHERE  (OrderId IN   (SELECT  OrderId  FROM  [Order]))";    //查询的数据表及条件

                SqlCommand sqlCommdSql = new SqlCommand(sqlCommandString, sqlConnection);

                object buyRecord = sqlCommdSql.ExecuteScalar();
                // SUM over no rows returns DBNull, whose ToString is empty, so an empty detail
                // table falls through to the base value alone.
                string record = buyRecord.ToString();
                if (!string.IsNullOrEmpty(record))
                {
                    // Example: a summed Count of 120 and a base of 1000 give 1120.
                    return Convert.ToInt64(buyRecord) + Convert.ToInt64(baseNumber); //参入数据库中的产品数量加上基础数值
                }
                return Convert.ToInt64(baseNumber);
            }
            finally
            {
                sqlConnection.Close(); //数据连接关闭
            }
        }
        /// <summary>
        /// 根据订单编号取消订单
        /// </summary>
        /// <param name="OrderNum"></param>
        public static void CancelOrder(string OrderNum)
        {
            string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection sqlConnection = new SqlConnection(connectionString);
            sqlConnection.Open();
            try
            {
                // Every order with this order number gets the cancel state text; the row stays in
                // the table.
                string sqlCommandString = "update dbo.[Order] set State='取消' where OrderNum=@OrderNum";    //查询的数据表及条件

                SqlCommand sqlCommdSql = new SqlCommand(sqlCommandString, sqlConnection);
                // A null order number is sent as an empty string so the parameter always carries a
                // value.
                sqlCommdSql.Parameters.AddWithValue("@OrderNum", OrderNum ?? string.Empty);


                sqlCommdSql.ExecuteNonQuery(); //执行SQL语句
            }
            finally
            {
                sqlConnection.Close(); //数据连接关闭
            }
        }

        /// <summary>
        /// 获取没有套餐的订单详情 
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static List<EntityBuyRecord> SelectIsNullPackageProduct(string userId, string dateStart, string dateEnd)
        {
            string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection sqlConnection = new SqlConnection(connectionString);
            sqlConnection.Open();
            try
            {
                // Keeps only detail rows with no PackageId, from orders in the completed state,
                // for one user. Both date bounds are exclusive, so an order created exactly at
                // dateStart or dateEnd is left out. PurchaseAmount is the whole order's Price,
                // repeated on each detail row of that order.
                string sqlCommandString = "SELECT [t2].[Name] AS [ProductName], [t0].[CreateTime] AS [PurchaseDate], [t0].[Price] AS [PurchaseAmount], [t1].[ProductCode] FROM [dbo].[Order] AS [t0] INNER JOIN [dbo].[OrderDetail] AS [t1] ON [t0].[OrderId] = [t1].[OrderId] and [t1].[PackageId] is null INNER JOIN [dbo].[Product] AS [t2] ON [t2].[ProductId] = [t1].[ProductId]  WHERE ([t0].[State] = '完成') AND ([t0].[UserId] = @UserId) AND ([t0].[CreateTime] < @DateEnd) AND ([t0].[CreateTime] > @DateStart)";    //查询的数据表及条件

                SqlCommand cmd = new SqlCommand(sqlCommandString, sqlConnection);
                // The dates arrive as strings and are bound as such; SQL Server converts them when
                // comparing with CreateTime, so they must be in a format it can parse.
                cmd.Parameters.AddWithValue("@UserId", userId ?? string.Empty);
                cmd.Parameters.AddWithValue("@DateEnd", dateEnd ?? string.Empty);
                cmd.Parameters.AddWithValue("@DateStart", dateStart ?? string.Empty);

                DataSet ds = new DataSet();
                SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
                dataAdapter.Fill(ds);
                
                List<EntityBuyRecord> buyRecord = new List<EntityBuyRecord>();
                // One EntityBuyRecord is built for each result row, so an order with three
                // unpackaged details adds three records.
                foreach (DataTable table in ds.Tables)
                {
                    foreach (DataRow row in table.Rows)
                    {
                        EntityBuyRecord record = new EntityBuyRecord();
                        record.ProductName = row["ProductName"].ToString();
                        record.BuyDate = Convert.ToDateTime(row["PurchaseDate"]);
                        record.ProductCode = row["ProductCode"].ToString();
                        record.PurchaseAmount = Convert.ToDecimal(row["PurchaseAmount"]);
                        buyRecord.Add(record);
                    }
                }
                return buyRecord;
            }
            finally
            {
                sqlConnection.Close(); //数据连接关闭
            }
        }
        /// <summary>
        ///  获取有套餐的订单详情
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        public static List<EntityBuyRecord> SelectNotNullPackageProduct(string userId, string dateStart, string dateEnd)
        {
            string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection sqlConnection = new SqlConnection(connectionString);
            sqlConnection.Open();
            try
            {
                // Only packaged detail rows count; each is joined to its PackageSales row to read
                // the three product ids that make up the package. The filters on state, user and
                // date are the same as in SelectIsNullPackageProduct, with both date bounds
                // exclusive.
                string sqlCommandString = "SELECT [t3].[ProductId1],[t3].[ProductId2],[t3].[ProductId3],  [t0].[CreateTime] AS [PurchaseDate], [t0].[Price] AS [PurchaseAmount] FROM [dbo].[Order] AS [t0] INNER JOIN [dbo].[OrderDetail] AS [t1] ON [t0].[OrderId] = [t1].[OrderId] and [t1].[PackageId] is not null INNER JOIN [dbo].[Product] AS [t2] ON [t2].[ProductId] = [t1].[ProductId] inner join [dbo].[PackageSales] AS [t3] on [t3].[Id] = [t1].[PackageId] WHERE ([t0].[State] = '完成') AND ([t0].[UserId] = @UserId) AND ([t0].[CreateTime] < @DateEnd) AND ([t0].[CreateTime] > @DateStart)";    //查询的数据表及条件

                SqlCommand cmd = new SqlCommand(sqlCommandString, sqlConnection);
                cmd.Parameters.AddWithValue("@UserId", userId ?? string.Empty);
                cmd.Parameters.AddWithValue("@DateEnd", dateEnd ?? string.Empty);
                cmd.Parameters.AddWithValue("@DateStart", dateStart ?? string.Empty);

                DataSet ds = new DataSet();
                SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
                dataAdapter.Fill(ds);

                List<EntityBuyRecord> buyRecord = new List<EntityBuyRecord>();
                foreach (DataTable table in ds.Tables)
                {
                    foreach (DataRow row in table.Rows)
                    {
                        // Each result row expands into three records, one per package product, so
                        // n packaged detail rows give 3n records. Each lookup opens its own
                        // connection while this method's connection is still open.
                        DataSet producInfo1 = SelectProductInfor(row["ProductId1"].ToString());
                        EntityBuyRecord record = new EntityBuyRecord();
                        // Rows[0] assumes the product id was found in ProductInfo; an empty lookup
                        // throws and the whole list is lost.
                        record.ProductName = producInfo1.Tables[0].Rows[0]["Name"].ToString();
                        record.ProductCode = producInfo1.Tables[0].Rows[0]["ProductCode"].ToString();
                        // The amount is that product's retail price from ProductInfo, read as text
                        // and converted to decimal, not the order's Price.
                        record.PurchaseAmount = Convert.ToDecimal(producInfo1.Tables[0].Rows[0]["网络零售价"].ToString());
                        // All three records share the order's creation time as their buy date.
                        record.BuyDate = Convert.ToDateTime(row["PurchaseDate"]);
                        buyRecord.Add(record);

                        DataSet producInfo2 = SelectProductInfor(row["ProductId2"].ToString());
                        EntityBuyRecord record2 = new EntityBuyRecord();
                        record2.ProductName = producInfo2.Tables[0].Rows[0]["Name"].ToString();
                        record2.ProductCode = producInfo2.Tables[0].Rows[0]["ProductCode"].ToString();
                        record2.PurchaseAmount = Convert.ToDecimal(producInfo2.Tables[0].Rows[0]["网络零售价"].ToString());
                        record2.BuyDate = Convert.ToDateTime(row["PurchaseDate"]);
                        buyRecord.Add(record2);

                        DataSet producInfo3 = SelectProductInfor(row["ProductId3"].ToString());
                        EntityBuyRecord record3 = new EntityBuyRecord();
                        record3.ProductName = producInfo3.Tables[0].Rows[0]["Name"].ToString();
                        record3.ProductCode = producInfo3.Tables[0].Rows[0]["ProductCode"].ToString();
                        record3.PurchaseAmount = Convert.ToDecimal(producInfo3.Tables[0].Rows[0]["网络零售价"].ToString());
                        record3.BuyDate = Convert.ToDateTime(row["PurchaseDate"]);
                        buyRecord.Add(record3);
                    }
                }
                return buyRecord;
            }
            finally
            {
                sqlConnection.Close(); //数据连接关闭
            }
        }

        /// <summary>
        /// 查询创建套餐的产品信息
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public static DataSet SelectProductInfor(string productId)
        {
            //数据库连接配置
            string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection sqlConnection = new SqlConnection(connectionString);
            sqlConnection.Open();
            try
            {

                // Reads name, retail price and code from ProductInfo, the table the packaged buy
                // records take their product data from.
                string sqlCommandString = "select [Name],[网络零售价],[ProductCode] from [ProductInfo] where [ProductId] = @ProductId";  //查询的数据表及条件

                SqlCommand cmd = new SqlCommand(sqlCommandString, sqlConnection);
                // The id is bound as a string; null becomes an empty string, which is expected to
                // match no product.
                cmd.Parameters.AddWithValue("@ProductId", productId ?? string.Empty);

                DataSet ds = new DataSet();
                SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
                dataAdapter.Fill(ds);

                return ds;
            }
            finally
            {
                sqlConnection.Close(); //数据连接关闭
            }
        }


        //获取所有的订单，按创建时间倒序
        public List<Order> GetAllorders()
        {
            // ToList runs the query at once, so the caller gets a fixed snapshot sorted newest
            // first.
            List<Order> list = m_CosmeticDC.Orders.OrderByDescending(theOrder => theOrder.CreateTime).ToList();
            return list;
        }

        /// <summary>
        /// Returns a detail's code, product name, count and id for one order; because the element
        /// type is anonymous, the result is typed as non-generic IEnumerable.
        /// </summary>
        public IEnumerable GetAllorderdetils(Guid orderid)
        {
            // The inner join drops any detail whose ProductId has no matching Product row; the
            // query is deferred and runs only when enumerated, through the shared context.
            var list = from theDetail in m_CosmeticDC.OrderDetails
                       join theProduct in m_CosmeticDC.Products on theDetail.ProductId equals theProduct.ProductId
                       where theDetail.OrderId == orderid
                       select new { theDetail.ProductCode,theProduct.Name, theDetail.Count, theDetail.OrderDetailId };
            return list;

        }


        /// <summary>
        /// Overwrites delivery type, state, price and validity of one order in a single statement;
        /// an unknown orderid changes no row and raises no error.
        /// </summary>
        public static void UpdateInformation(decimal Deliverycompany, String status, decimal price, bool valid,Guid orderid)
        {

            //数据库连接配置
            string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection sqlConnection = new SqlConnection(connectionString);
            try
            {
                sqlConnection.Open();

                String sqlCommandString = string.Empty;
                sqlCommandString = "UPDATE [Order]  SET [DeliveryType] =@DeliveryType  ,  [State]=@State"
                    + ",[Price] = @Price,[Valid]=@Valid WHERE OrderId=@OrderId";

                //执行sql语句
                SqlCommand sqlCommdSql = new SqlCommand(sqlCommandString, sqlConnection);
                // The decimal Deliverycompany argument is what gets written to the DeliveryType
                // column.
                sqlCommdSql.Parameters.AddWithValue("@DeliveryType", Deliverycompany);
                sqlCommdSql.Parameters.AddWithValue("@State", status ?? string.Empty);
                sqlCommdSql.Parameters.AddWithValue("@Price", price);
                sqlCommdSql.Parameters.AddWithValue("@Valid", valid);
                sqlCommdSql.Parameters.AddWithValue("@OrderId", orderid);


                sqlCommdSql.ExecuteNonQuery();
            }
            finally
            {
                sqlConnection.Close(); //数据连接关闭
            }
       }

        /// <summary>
        /// 根据订单Id获取订单数据
        /// </summary>
        /// <param name="PictureSeat"></param>
        /// <returns></returns>
        public static DataTable GetThePicturePath(string PictureSeat)
        {
            //数据库连接配置
            string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection sqlConnection = new SqlConnection(connectionString);
            try
            {
                sqlConnection.Open();

                String sqlCommandString = string.Empty;
                // Despite the method and parameter names, this returns every column of the Order
                // row whose OrderId equals the string argument.
                sqlCommandString = "select * from [Order] where OrderId=@OrderId";

                //执行sql语句
                SqlCommand sqlCommdSql = new SqlCommand(sqlCommandString, sqlConnection);
                // The id string is bound as text and compared with OrderId by SQL Server, so it
                // must be in a form the server can convert.
                sqlCommdSql.Parameters.AddWithValue("@OrderId", PictureSeat ?? string.Empty);

                SqlDataAdapter dataAdapter = new SqlDataAdapter(sqlCommdSql);
                DataSet ds = new DataSet(); // 创建数据集 
                dataAdapter.Fill(ds);
                // Fill always creates at least this one table, so Tables[0] exists even when no
                // order matched; the table is then empty.
                return ds.Tables[0]; //返回DataTable
            }
            finally
            {
                sqlConnection.Close(); //数据连接关闭
            }
        }

        /// <summary>
        /// Finds orders by delivery cell phone.
        /// </summary>
        public Order CheckExistes(string tel)
        {
            List<Order> list = m_CosmeticDC.Orders.Where(theOrder => theOrder.DeliveryCellPhone == tel).ToList();
            // An order is returned only when exactly one order has this phone number; zero matches
            // or, for example, two orders sharing the number both give null.
            if(list.Count==1)
            {
                return list[0];
            }
            return null;
        }


        /// <summary>
        /// Looks up orders by user id.
        /// </summary>
        public Order CheckExistemail(Guid userid)
        {
            List<Order> list = m_CosmeticDC.Orders.Where(theOrder => theOrder.UserId == userid).ToList();
            // Any order of the user is enough: the first one loaded is returned, and with no
            // ordering which one that is depends on the database; a user with no orders gets null.
            if (list.Count >= 1)
            {
                return list[0];
            }
            return null;
        }

    }
}
