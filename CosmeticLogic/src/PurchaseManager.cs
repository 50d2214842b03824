/*
 * Keeps shop orders in a LINQ to SQL context, m_CosmeticDC from LogicBase, and hands them to a
 * warehouse database reached through the ShangHaiHZConnectionString connection string. Orders
 * enter in two ways. The entity overload of InsertOrder queues an order and its detail rows and
 * writes them in one SubmitChanges, taking the order number from CreateOrderNum, which reads both
 * databases. The other overloads run raw parameterized INSERT commands one by one. CreateOrderInHZ
 * and CreateOrderDetailInHZ then pick the newest order with a given number and send its header and
 * lines to the stored procedures P_Delivery and P_DeliveryList. The remaining methods look up,
 * validate, change and delete orders, list region codes, check stock and add member points;
 * several open their own SqlConnection on CosmeticConnectionString. All methods of one instance
 * share m_CosmeticDC, so changes queued by one method go out with the next SubmitChanges of any
 * other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Cosmetic.DataAccess;
using Cosmetic.DataEntity;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data;
using System.Data.Linq.SqlClient;

namespace Cosmetic.Logic
{
    /// <summary>
    /// 订单处理类的声明
    /// </summary>
    public class PurchaseManager : LogicBase
    {
        /// <summary>
        /// Set by the entity overload of InsertOrder to the number it generated, so a caller can
        /// read it after that call. It stays empty until then and is overwritten on each such call.
        /// </summary>
        public string orderno = "";
        /// <summary>
        /// Set by that same overload to the Order entity it queued in m_CosmeticDC.
        /// </summary>
        private Order order = null;

        /// <summary>
        /// 根据当前用户获得订单
        /// </summary>
        /// <param name="user">当前登录用户</param>
        /// <returns>订单集合</returns>
        public IEnumerable getOrdersByUser(User user)
        {
            IQueryable<OrderInfo> ords;
            // Returns the query itself, not its results. Each enumeration runs it again through
            // m_CosmeticDC, so the context must still be usable when the caller reads it.
            ords = m_CosmeticDC.OrderInfos.Where(ordInfo => ordInfo.UserId == user.UserId);
            return ords;
        }

        /// <summary>
        /// 根据当前用户与订单号获得序号为orderNum的订单
        /// </summary>
        /// <param name="user">当前登录用户</param>
        /// <param name="orderNum">订单号</param>
        /// <returns>指定订单集合</returns>
        public IEnumerable getOrderByUser(User user, string orderNum)
        {
            IQueryable<OrderInfo> ords;
            // Matches the user's orders whose OrderNum contains orderNum anywhere, through SQL
            // LIKE '%…%'. An empty or null orderNum becomes the pattern %% and matches all of
            // them, and % or _ inside it act as wildcards. As above, the query runs only when
            // enumerated.
            ords = m_CosmeticDC.OrderInfos.Where(ordInfo => ordInfo.UserId == user.UserId)
                                          .Where(c => SqlMethods.Like(c.OrderNum, "%" + orderNum + "%"));
            return ords;
        }
        /// <summary>
        /// 根据当前用户、订单号与订单日期获得订单
        /// </summary>
        /// <param name="user">当前登录用户</param>
        /// <param name="orderNum">订单号</param>
        /// <param name="aDateTime">订单日期</param>
        /// <returns>指定订单集合</returns>
        public IEnumerable getOrderByUser(User user, string orderNum, DateTime aDateTime)
        {
            IQueryable<OrderInfo> ords;
            // Adds a CreateTime strictly after aDateTime, so an order created exactly at that
            // moment is left out.
            ords = m_CosmeticDC.OrderInfos.Where(ordInfo => ordInfo.UserId == user.UserId && ordInfo.CreateTime > aDateTime)
                                          .Where(c => SqlMethods.Like(c.OrderNum, "%" + orderNum + "%"));
            return ords;
        }

        /// <summary>
        /// 插入一个新的订单
        /// </summary>
        /// <param name="Remark">备注</param>
        /// <param name="user">订购的用户</param>
        /// <param name="DeliveryType">快递方式</param>
        /// <param name="SendDate">送达日期</param>
        /// <param name="DeliveryTime">送达时间</param>
        /// <param name="PayType">付款方式</param>
        /// <param name="Price">订单金额</param>
        /// <param name="DeliveryUserName">送货人的用户名</param>
        /// <param name="DeliveryAddress">送货人的地址</param>
        /// <param name="DeliveryPostCode">送货人的邮编</param>
        /// <param name="DeliveryTel">送获人的电话</param>
        /// <param name="DeliveryCellPhone">送货人的手机</param>
        /// <param name="ProductIds">含有商品对象的Hashtable类型变量</param>
        /// <returns>订单编号</returns>
        public Guid InsertOrder(string Remark, User user, string DeliveryType,
            DateTime SendDate, string DeliveryTime, string PayType,
            string Price, string DeliveryUserName, string DeliveryAddress,
            string DeliveryPostCode, string DeliveryTel, string DeliveryCellPhone
            , Hashtable ProductIds)
        {
            // The id is made here rather than by the database, so the detail rows below can take
            // it as OrderId before anything is written. It is also the return value.
            Guid newOrderId = Guid.NewGuid();
            // Price arrives as text and Convert.ToDecimal parses it in the current culture, so
            // non-numeric text throws FormatException before anything is queued. OrderNum comes
            // from CreateOrderNum, which queries both databases, and State starts as 未发货.
            Order theOrder = new Order{
                OrderId = newOrderId,	
                UserId = user.UserId,	
                AddressId = new Guid("f0241e6d-b0af-4911-bc45-af3688dad592"),
                CreateTime = System.DateTime.Now,	
                SendDate = SendDate,	
                DeliveryType = DeliveryType,	
                DeliveryTime = DeliveryTime,	
                PayType = PayType,	
                State = "未发货",	
                Price = Convert.ToDecimal(Price),	
                OrderNum = CreateOrderNum(),
                DeliveryAddress = DeliveryAddress,
                DeliveryCellPhone = DeliveryCellPhone,
                DeliveryPostCode = DeliveryPostCode,
                DeliveryTel = DeliveryTel,
                DeliveryUserName = DeliveryUserName,
                Remark = Remark
            };
            //新建订单
            orderno = theOrder.OrderNum;
            order = theOrder;
            // InsertOnSubmit only queues the row in the shared context; nothing is written until
            // SubmitChanges below.
            m_CosmeticDC.Orders.InsertOnSubmit(theOrder);

            //插入订单明细
            OrderDetail theOrderDetail;
            // ProductIds maps product-id strings to quantities; an empty table gives an order with
            // no detail rows.
            foreach (DictionaryEntry item in ProductIds)
            {
                theOrderDetail = new OrderDetail();
                theOrderDetail.OrderDetailId = Guid.NewGuid();
                theOrderDetail.OrderId = newOrderId;
                // Each key must be a GUID string and each value's text an integer, otherwise new
                // Guid or int.Parse throws FormatException. For example, a value of "2" gives
                // Count 2, while "2.5" throws.
                theOrderDetail.ProductId = new Guid(item.Key.ToString());
                theOrderDetail.Count = int.Parse(item.Value.ToString());
                // Fetches the product code with one query per line. Single throws when no product,
                // or more than one, has that id. The throw comes before SubmitChanges, so none of
                // the order is stored, but the inserts queued so far stay pending in the shared
                // context.
                theOrderDetail.ProductCode = m_CosmeticDC.ProductInfos.Where(prod => prod.ProductId == new Guid(item.Key.ToString())).Single().ProductCode;
                m_CosmeticDC.OrderDetails.InsertOnSubmit(theOrderDetail);
            }

            // Writes the order and all its detail rows in one SubmitChanges. LINQ to SQL wraps
            // this in a transaction when none is open, so a failing row leaves none of them
            // stored.
            m_CosmeticDC.SubmitChanges();

            //返回订单编号
            return newOrderId;
        }

        /// <summary>
        /// Writes a caller-built order, whose OrderNum the caller supplies, with direct SQL
        /// commands instead of change tracking. aHashtable has the same id-to-quantity shape as in
        /// the overload above.
        /// </summary>
        public void InsertOrder(Order aOrder, Hashtable aHashtable) 
        {
            // Runs at once and binds @p0 to @p30 to the 31 arguments by position, so the column
            // list and the argument list must stay in the same order. DeliveryTime is not among
            // the columns in this overload.
            m_CosmeticDC.ExecuteCommand(@"INSERT INTO dbo.[Order] (OrderId, UserId, PayType, CreateTime, OrderNum, DeliveryType, AddressId, SendDate, State, Remark, Price, DeliveryUserName, DeliveryAddress, DeliveryPostCode, DeliveryTel, DeliveryCellPhone, Valid, Intergral,DeliveryPrice,IsBook,UseIntegral,UseCashCard,UseDiscountCard,adress1,adress2,adress3,adress4,tel2,month,allprice,Year) 
                                                                 values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19, @p20,@p21,@p22,@p23,@p24,@p25,@p26,@p27,@p28,@p29,@p30)",
                aOrder.OrderId, aOrder.UserId, aOrder.PayType, aOrder.CreateTime, aOrder.OrderNum, aOrder.DeliveryType, aOrder.AddressId,
                aOrder.SendDate, aOrder.State, aOrder.Remark, aOrder.Price, aOrder.DeliveryUserName, aOrder.DeliveryAddress, aOrder.DeliveryPostCode,
                aOrder.DeliveryTel, aOrder.DeliveryCellPhone, aOrder.Valid, aOrder.Intergral, aOrder.DeliveryPrice, aOrder.IsBook, aOrder.UseIntegral, aOrder.UseCashCard
                , aOrder.UseDiscountCard,aOrder.adress1,aOrder.adress2,aOrder.adress3,aOrder.adress4,aOrder.tel2,aOrder.month,aOrder.allprice,aOrder.Year
                );
            // A null table writes the order with no detail rows. Each detail row below is its own
            // command, and nothing in this method undoes the order or the earlier rows if a later
            // one fails.
            if (aHashtable != null)
            {
                OrderDetail theOrderDetail;
                foreach (DictionaryEntry item in aHashtable)
                {
                    theOrderDetail = new OrderDetail();
                    theOrderDetail.OrderDetailId = Guid.NewGuid();
                    theOrderDetail.OrderId = aOrder.OrderId;
                    theOrderDetail.ProductId = new Guid(item.Key.ToString());
                    theOrderDetail.Count = int.Parse(item.Value.ToString());
                    theOrderDetail.ProductCode = m_CosmeticDC.ProductInfos.Where(theProduct => theProduct.ProductId == new Guid(item.Key.ToString())).Single().ProductCode;

                    // Size is always written as an empty string here; the product code is looked
                    // up the same way as in the entity overload.
                    m_CosmeticDC.ExecuteCommand(@"INSERT  INTO dbo.[OrderDetail](OrderDetailId, OrderId, ProductId, Count, ProductCode, Size) values (@p0, @p1, @p2, @p3, @p4, @p5)",
                theOrderDetail.OrderDetailId, theOrderDetail.OrderId, theOrderDetail.ProductId, theOrderDetail.Count, theOrderDetail.ProductCode, "");
                }
            }

            
        }

        /// <summary>
        /// 插入一个新的订单，用于批发
        /// </summary>
        /// <param name="aOrder">一个新的订单</param>
        public void InsertOrders(Order aOrder)
        {
            // Writes only the order row, with 26 columns bound by position to @p0 through @p25,
            // including DeliveryTime and the used card ids. Detail rows are written separately,
            // one per call to insertordersdelt.
            m_CosmeticDC.ExecuteCommand(@"INSERT INTO dbo.[Order] (OrderId, UserId, PayType, CreateTime, OrderNum, DeliveryType, AddressId, SendDate, State, Remark, DeliveryTime, Price, DeliveryUserName, DeliveryAddress, DeliveryPostCode, DeliveryTel, DeliveryCellPhone, Valid, Intergral,DeliveryPrice,IsBook,UseIntegral,UseCashCard,UseDiscountCard,UsedDiscountCardId,UsedCashCardId) 
                                                                 values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19, @p20,@p21,@p22,@p23,@p24,@p25)",
                aOrder.OrderId,	
                aOrder.UserId,
                aOrder.PayType,
                aOrder.CreateTime,
                aOrder.OrderNum,	
                aOrder.DeliveryType,
                aOrder.AddressId,	
                aOrder.SendDate,
                aOrder.State,	
                aOrder.Remark,
                aOrder.DeliveryTime,
                aOrder.Price,	
                aOrder.DeliveryUserName,	
                aOrder.DeliveryAddress,
                aOrder.DeliveryPostCode,
                aOrder.DeliveryTel,
                aOrder.DeliveryCellPhone,
                aOrder.Valid,
                aOrder.Intergral,
                aOrder.DeliveryPrice,
                aOrder.IsBook,
                aOrder.UseIntegral,
                aOrder.UseCashCard,
                aOrder.UseDiscountCard,
                aOrder.UsedDiscountCardId,
                aOrder.UsedCashCardId);
        }

        /// <summary>
        /// 插入一个新的订单明细，用于批发
        /// </summary>
        /// <param name="aOrder">一个新的订单明细</param>
        public void insertordersdelt(OrderDetail aOrder)
        {
            // Writes one detail row from the caller's entity as given. Size is always empty and no
            // product lookup is done, so the caller must fill ProductCode.
            m_CosmeticDC.ExecuteCommand(@"INSERT  INTO dbo.[OrderDetail](OrderDetailId, OrderId, ProductId, Count, ProductCode, Size) values (@p0, @p1, @p2, @p3, @p4, @p5)",
                aOrder.OrderDetailId, aOrder.OrderId, aOrder.ProductId, aOrder.Count, aOrder.ProductCode,"");
        }

        /// <summary>
        /// 插入一个新的订单
        /// </summary>
        /// <param name="aOrder">一个新的订单</param>
        /// <param name="aHashtable">订单中的商品</param>
        /// <param name="packageHashtable">订单中的套装</param>
        /// <param name="bHashtable">商品的尺寸</param>
        public void InsertOrder(Order aOrder, Hashtable aHashtable, Hashtable packageHashtable, Hashtable bHashtable)
        {
            // Uses the same 26-column order insert as InsertOrders. Product lines and then package
            // lines follow as separate commands, each one written as soon as it runs.
            m_CosmeticDC.ExecuteCommand(@"INSERT INTO dbo.[Order] (OrderId, UserId, PayType, CreateTime, OrderNum, DeliveryType, AddressId, SendDate, State, Remark, DeliveryTime, Price, DeliveryUserName, DeliveryAddress, DeliveryPostCode, DeliveryTel, DeliveryCellPhone, Valid, Intergral,DeliveryPrice,IsBook,UseIntegral,UseCashCard,UseDiscountCard,UsedDiscountCardId,UsedCashCardId) 
                                                                 values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19,@p20,@p21,@p22,@p23,@p24,@p25)",
                aOrder.OrderId, aOrder.UserId, aOrder.PayType, aOrder.CreateTime, aOrder.OrderNum, aOrder.DeliveryType, aOrder.AddressId,
                aOrder.SendDate, aOrder.State, aOrder.Remark, aOrder.DeliveryTime, aOrder.Price, aOrder.DeliveryUserName, aOrder.DeliveryAddress, aOrder.DeliveryPostCode,
                aOrder.DeliveryTel, aOrder.DeliveryCellPhone, aOrder.Valid, aOrder.Intergral, aOrder.DeliveryPrice, aOrder.IsBook, aOrder.UseIntegral, aOrder.UseCashCard
                , aOrder.UseDiscountCard ,aOrder.UsedDiscountCardId,aOrder.UsedCashCardId
                );
            if (aHashtable != null)
            {
                OrderDetail theOrderDetail;
                //插入订单明细
                foreach (DictionaryEntry item in aHashtable)
                {
                    theOrderDetail = new OrderDetail();
                    theOrderDetail.OrderDetailId = Guid.NewGuid();
                    theOrderDetail.OrderId = aOrder.OrderId;
                    theOrderDetail.ProductId = new Guid(item.Key.ToString());
                    theOrderDetail.Count = int.Parse(item.Value.ToString());
                    theOrderDetail.ProductCode = m_CosmeticDC.ProductInfos.Where(theProduct => theProduct.ProductId == new Guid(item.Key.ToString())).Single().ProductCode;
                    // bHashtable is keyed by the same id strings as the product and package tables
                    // and is read without a null check. A table, possibly empty, must therefore be
                    // passed whenever either of them has entries. An id missing from it gets an
                    // empty Size.
                    if (bHashtable.Contains(item.Key.ToString()))
                    {
                        theOrderDetail.Size = bHashtable[item.Key.ToString()].ToString();
                    }
                    else
                    {
                        theOrderDetail.Size = "";
                    }

                    m_CosmeticDC.ExecuteCommand(@"INSERT  INTO dbo.[OrderDetail](OrderDetailId, OrderId, ProductId, Count, ProductCode, Size) values (@p0, @p1, @p2, @p3, @p4, @p5)",
                theOrderDetail.OrderDetailId, theOrderDetail.OrderId, theOrderDetail.ProductId, theOrderDetail.Count, theOrderDetail.ProductCode, theOrderDetail.Size);
                }
            }

            if (packageHashtable != null)
            {
                foreach (DictionaryEntry item in packageHashtable)
                {
                    // A package line stores the package id in both ProductId and PackageId and
                    // leaves ProductCode empty, so no ProductInfos lookup is made. Such lines drop
                    // out of the ProductCode join in CreateOrderDetailInHZ unless some product has
                    // an empty code.
                    OrderDetail theOrderDetail = new OrderDetail();
                    theOrderDetail.OrderDetailId = Guid.NewGuid();
                    theOrderDetail.OrderId = aOrder.OrderId;
                    theOrderDetail.ProductId = new Guid(item.Key.ToString());
                    theOrderDetail.Count = int.Parse(item.Value.ToString());
                    theOrderDetail.ProductCode = "";
                    theOrderDetail.PackageId= new Guid(item.Key.ToString());
                    if (bHashtable.Contains(item.Key.ToString()))
                    {
                        theOrderDetail.Size = bHashtable[item.Key.ToString()].ToString();
                    }
                    else
                    {
                        theOrderDetail.Size = "";
                    }

                    // With no column list, the seven values fill the OrderDetail columns in table
                    // order. This relies on that order being OrderDetailId, OrderId, ProductId,
                    // Count, ProductCode, Size, PackageId.
                    m_CosmeticDC.ExecuteCommand(@"INSERT  INTO dbo.[OrderDetail] values (@p0, @p1, @p2, @p3, @p4, @p5,@p6)",
                theOrderDetail.OrderDetailId, theOrderDetail.OrderId, theOrderDetail.ProductId, theOrderDetail.Count, theOrderDetail.ProductCode, theOrderDetail.Size,theOrderDetail.PackageId);
                }
            }
        }

        /// <summary>
        /// 产生订单编号：D+YYMMDD+5+3位依次递增的数字
        /// </summary>
        /// <returns>订单编号</returns>
        public string CreateOrderNum()
        {
            //数据库连接字符串 from web.config
            SqlConnection hzConnection = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["ShangHaiHZConnectionString"].ConnectionString);

            // Builds the seven-character day prefix from the server's local date: the letter D,
            // the last two digits of the year, then month and day, each padded to two digits. Both
            // warehouse queries match on this prefix through substring(…,1,7), and the shop query
            // through StartsWith.
            string yymmdd = "D" + DateTime.Today.Year.ToString().Substring(2,2) + DateTime.Today.Month.ToString("00") + DateTime.Today.Day.ToString("00");
            DataSet ds1 = new DataSet();
            SqlCommand comm1 = new SqlCommand();
            comm1.CommandText = "select count(*) from 出货主表 where  substring(出货单号,1,7) = '" + yymmdd + "'";
            comm1.Connection = hzConnection;
            // SqlDataAdapter.Fill opens and closes hzConnection itself, so this method never opens the
            // connection explicitly.
            SqlDataAdapter sda1 = new SqlDataAdapter(comm1);
            sda1.Fill(ds1);//获得记录数
            if (ds1.Tables[0].Rows.Count == 0)
            {
                return (yymmdd + "5001");//若不存在则为订单第一次被插入数据库
            }
            else
            {
                DataSet ds2 = new DataSet();
                SqlCommand comm2 = new SqlCommand();
                // Asks the warehouse table for the highest number with today's prefix. MAX over no
                // rows returns one row holding NULL, whose text is empty.
                comm2.CommandText = "select max(出货单号) from 出货主表 where substring(出货单号,1,7) = '" + yymmdd + "'";
                comm2.Connection = hzConnection;
                SqlDataAdapter sda2 = new SqlDataAdapter(comm2);
                sda2.Fill(ds2);//存在，获得日期部分的最大值
                // Today's orders of the shop that are not handed over yet count too, so two orders
                // of one day never get the same number.
                string todayMax = ds2.Tables[0].Rows[0][0].ToString();
                // Runs on m_CosmeticDC, not the warehouse connection. StartsWith becomes a LIKE
                // prefix match, and Max over no matching orders yields null.
                string shopMax = m_CosmeticDC.Orders.Where(od => od.OrderNum.StartsWith(yymmdd)).Max(od => od.OrderNum);
                // Both candidates share the prefix and have fixed-width digits, so ordinal order
                // is numeric order. For example, warehouse 5003 against shop 5005 keeps 5005. A
                // null shopMax ranks below any string, so it never replaces the warehouse value.
                if (string.CompareOrdinal(shopMax, todayMax) > 0) todayMax = shopMax;
                // On a day with no numbers in either source, todayMax is the empty text of NULL,
                // shorter than 8, so numbering starts at 5001 instead of failing in Substring.
                if (todayMax.Length < 8)
                {
                    return (yymmdd + "5001");//若不存在则为订单第一次被插入数据库
                }

                // Takes the three digits after the fixed 5 (characters 8 to 10), adds one and
                // formats the result with the custom pattern 5000, where 5 is a literal and the
                // zeros pad to three digits. A highest number ending in 5007 gives 7 + 1 = 8,
                // written 5008.
                return (yymmdd + (Convert.ToInt32(todayMax.Substring(8, 3)) + 1).ToString("5000"));//获得后几位数据并加1输出
            }
        }

        /// <summary>
        /// 在仓储系统中创建订单头
        /// </summary>
        /// <param name="OrderNum">订单号</param>
        /// <param name="CustomerCode">客户编码</param>
        /// <param name="MoneyType">币种</param>
        /// <param name="OperateMan">操作人</param>
        public void CreateOrderInHZ(string OrderNum, string CustomerCode, string MoneyType, string OperateMan)
        {
            // Several orders can share a number, so the newest by CreateTime is used. Single
            // throws InvalidOperationException when no order has this number, before any warehouse
            // connection is opened.
            var order = m_CosmeticDC.Orders.Where(od => od.OrderNum == OrderNum).OrderByDescending(od => od.CreateTime).Take(1).Single();

            //连接仓储数据库 from web.config

            string hzConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["ShangHaiHZConnectionString"].ConnectionString;
            SqlConnection hzConnection = new SqlConnection(hzConnectionString);
            // ExecuteNonQuery needs an open connection, unlike the Fill calls in CreateOrderNum.
            // The finally block closes it even when the procedure fails.
            hzConnection.Open();
            try
            {
                string StoredProcedure = "P_Delivery";
                SqlCommand SCMD = new SqlCommand(StoredProcedure, hzConnection);
                SCMD.CommandType = CommandType.StoredProcedure;

                SCMD.Parameters.Add("@DeliveryId", SqlDbType.NVarChar);
                SCMD.Parameters["@DeliveryId"].Value = OrderNum;
                // @DeliveryId is the only InputOutput parameter of the header call; it carries
                // OrderNum in.
                SCMD.Parameters["@DeliveryId"].Direction = ParameterDirection.InputOutput;
                
                SCMD.Parameters.Add("@CustomerCode", SqlDbType.NVarChar);
                SCMD.Parameters["@CustomerCode"].Value = CustomerCode;

                SCMD.Parameters.Add("@CustomerName", SqlDbType.NVarChar);
                SCMD.Parameters["@CustomerName"].Value = order.DeliveryUserName;
                SCMD.Parameters.Add("@Phone", SqlDbType.NVarChar);
                SCMD.Parameters["@Phone"].Value = order.DeliveryTel;
                SCMD.Parameters.Add("@Mobile", SqlDbType.NVarChar);
                SCMD.Parameters["@Mobile"].Value = order.DeliveryCellPhone;
                SCMD.Parameters.Add("@Fax", SqlDbType.NVarChar);
                SCMD.Parameters["@Fax"].Value = "";
                SCMD.Parameters.Add("@Post", SqlDbType.NVarChar);
                SCMD.Parameters["@Post"].Value = order.DeliveryPostCode;
                SCMD.Parameters.Add("@Addr1", SqlDbType.NVarChar);
                SCMD.Parameters["@Addr1"].Value = order.DeliveryAddress;
                SCMD.Parameters.Add("@DeliveryDate", SqlDbType.DateTime);
                // Formats CreateTime with the short date pattern and parses it back in the same
                // culture, which drops the time of day. An order created at 14:30 is sent with
                // 00:00 of that day.
                SCMD.Parameters["@DeliveryDate"].Value = Convert.ToDateTime(order.CreateTime.ToString("d"));
                SCMD.Parameters.Add("@MoneyType", SqlDbType.NVarChar);
                SCMD.Parameters["@MoneyType"].Value = MoneyType;
                SCMD.Parameters.Add("@OperateMan", SqlDbType.NVarChar);
                SCMD.Parameters["@OperateMan"].Value = OperateMan;
                SCMD.Parameters.Add("@TractMoney", SqlDbType.Decimal);
                // TractMoney receives the order's DeliveryPrice, and DiscountTotal below receives
                // its Price; the customer type, delivery type and empty shop and fax values are
                // fixed for every call.
                SCMD.Parameters["@TractMoney"].Value = order.DeliveryPrice;
                SCMD.Parameters.Add("@DiscountTotal", SqlDbType.Decimal);
                SCMD.Parameters["@DiscountTotal"].Value = order.Price;
                SCMD.Parameters.Add("@CustomerType", SqlDbType.NVarChar);
                SCMD.Parameters["@CustomerType"].Value = "网站客户";
                SCMD.Parameters.Add("@Remark", SqlDbType.NVarChar);
                // ADO.NET does not send a parameter whose Value is null, so a missing Remark goes
                // as an empty string instead.
                if (order.Remark == null)
                {
                    SCMD.Parameters["@Remark"].Value = "";
                }
                else
                {
                    SCMD.Parameters["@Remark"].Value = order.Remark;
                }
                SCMD.Parameters.Add("@DeliveryType", SqlDbType.NVarChar);
                SCMD.Parameters["@DeliveryType"].Value = "零售";
                SCMD.Parameters.Add("@Shop", SqlDbType.NVarChar);
                SCMD.Parameters["@Shop"].Value = "";
                SCMD.ExecuteNonQuery();
            }
            finally 
            { 
                hzConnection.Close(); 
            }
        }

        /// <summary>
        /// 在仓储系统中创建订单明细
        /// </summary>
        /// <param name="OrderNum">订单编号</param>
        public void CreateOrderDetailInHZ(string OrderNum)
        {
            string OperateMan = "Admin";
            string LogicalWareHouseName = "仓库1";

            // The newest order with this number supplies OrderId. Single throws when none exists,
            // before anything is sent to the warehouse.
            var order = m_CosmeticDC.Orders.Where(det => det.OrderNum == OrderNum).OrderByDescending(det => det.CreateTime).Take(1).Single();

            // An inner join on ProductCode: detail rows with no matching product are left out, and
            // a code shared by several products repeats the line once per product. Name, barcode
            // and price come from ProductInfos; count and size come from the detail row.
            var theOrderDetail = from det in m_CosmeticDC.OrderDetails
                                 where det.OrderId == order.OrderId
                                 join proInfo in m_CosmeticDC.ProductInfos on det.ProductCode equals proInfo.ProductCode
                                 select new ProductDetail
                                 {
                                     ProductCode = det.ProductCode ,
                                     ProductBarCode = proInfo.商品条形码 ,
                                     ProductName = proInfo.商品名  ,
                                     ProductJapanName = proInfo.商品日文名  ,
                                     ProductCount = det.Count ,
                                     ProductPrice = proInfo.网络零售价 ,
                                     Size=det.Size
                                 };
            // ToList runs the shop query before the warehouse connection opens, so the loop below
            // only reads memory.
            List<ProductDetail> p = theOrderDetail.ToList();

            string hzConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["ShangHaiHZConnectionString"].ConnectionString;
            SqlConnection hzConnection = new SqlConnection(hzConnectionString);
            hzConnection.Open();
            try
            {
                // Makes one P_DeliveryList call per line, with a fresh command each time on the
                // one open connection. Nothing here undoes lines already sent if a later call
                // fails, and an order with no joined lines sends nothing.
                foreach (var detail in p)
                {
                    string StoredProcedure = "P_DeliveryList";
                    SqlCommand SCMD = new SqlCommand(StoredProcedure, hzConnection);
                    SCMD.CommandType = CommandType.StoredProcedure;

                    SCMD.Parameters.Add("@ID", SqlDbType.NVarChar);
                    // @ID goes out as the fixed text 123, marked InputOutput, on every line.
                    SCMD.Parameters["@ID"].Value = "123";
                    SCMD.Parameters["@ID"].Direction = ParameterDirection.InputOutput;
                    SCMD.Parameters.Add("@DeliveryId", SqlDbType.NVarChar);
                    SCMD.Parameters["@DeliveryId"].Value = OrderNum;
                    SCMD.Parameters.Add("@BarCode", SqlDbType.NVarChar);
                    SCMD.Parameters["@BarCode"].Value = detail.ProductBarCode;
                    SCMD.Parameters.Add("@GoodsCode", SqlDbType.NVarChar);
                    SCMD.Parameters["@GoodsCode"].Value = detail.ProductCode;
                    SCMD.Parameters.Add("@GoodsName", SqlDbType.NVarChar);
                    SCMD.Parameters["@GoodsName"].Value = detail.ProductName;
                    SCMD.Parameters.Add("@JapanName", SqlDbType.NVarChar);
                    SCMD.Parameters["@JapanName"].Value = detail.ProductJapanName;
                    SCMD.Parameters.Add("@DeliveryNumber", SqlDbType.Int);
                    SCMD.Parameters["@DeliveryNumber"].Value = detail.ProductCount;
                    SCMD.Parameters.Add("@DeliveryPrice", SqlDbType.Decimal);
                    SCMD.Parameters["@DeliveryPrice"].Value = detail.ProductPrice;
                    SCMD.Parameters.Add("@DeliveryTotal", SqlDbType.Decimal);
                    // DeliveryTotal is quantity times retail price, for example 3 × 25.50 = 76.50.
                    // With @Discount fixed at 1 and @DiscountPrice equal to that price,
                    // @DiscountTotal repeats the same amount.
                    SCMD.Parameters["@DeliveryTotal"].Value = (decimal)detail.ProductCount * detail.ProductPrice;
                    SCMD.Parameters.Add("@Discount", SqlDbType.Decimal);
                    SCMD.Parameters["@Discount"].Value = 1;
                    SCMD.Parameters.Add("@DiscountPrice", SqlDbType.Decimal);
                    SCMD.Parameters["@DiscountPrice"].Value = detail.ProductPrice;
                    SCMD.Parameters.Add("@DiscountTotal", SqlDbType.Decimal);
                    SCMD.Parameters["@DiscountTotal"].Value = (decimal)detail.ProductCount * detail.ProductPrice;
                    SCMD.Parameters.Add("@Leader", SqlDbType.NVarChar);
                    SCMD.Parameters["@Leader"].Value = "";
                    SCMD.Parameters.Add("@Kc", SqlDbType.NVarChar);
                    SCMD.Parameters["@Kc"].Value = LogicalWareHouseName;
                    SCMD.Parameters.Add("@OperateDate", SqlDbType.DateTime);
                    SCMD.Parameters["@OperateDate"].Value = DateTime.Now;
                    SCMD.Parameters.Add("@OperateMan", SqlDbType.NVarChar);
                    SCMD.Parameters["@OperateMan"].Value = OperateMan;
                    SCMD.Parameters.Add("@TractMoney", SqlDbType.Decimal);
                    // TractMoney is 0 on each line; the order's DeliveryPrice reaches the
                    // warehouse only through the header in CreateOrderInHZ.
                    SCMD.Parameters["@TractMoney"].Value = 0;
                    SCMD.Parameters.Add("@GoodsType", SqlDbType.NVarChar);
                    SCMD.Parameters["@GoodsType"].Value = "完好商品";
                    SCMD.Parameters.Add("@Size", SqlDbType.NVarChar);
                    SCMD.Parameters["@Size"].Value = detail.Size;
                    SCMD.Parameters.Add("@Color", SqlDbType.NVarChar);
                    SCMD.Parameters["@Color"].Value = "";

                    SCMD.ExecuteNonQuery();
                }
            }
            finally { hzConnection.Close(); }
        }
        #region Express相关

        /// <summary>
        /// 获取省份列表
        /// </summary>
        /// <returns>省份列表</returns>
        public List<ChinaCity> GetProvince()
        {
            List<ChinaCity> provinces;
            // A province is a row whose CityPostCode has 0000 in characters 3 to 6. For example,
            // 110000 qualifies and 110101 does not.
            provinces = m_CosmeticDC.ChinaCities.Where(city => (city.CityPostCode.Substring(2, 4) == "0000")).ToList();
            return provinces;
        }

        /// <summary>
        /// 根据省份编码获取市级列表
        /// </summary>
        /// <param name="ProvinceCode">省份编码</param>
        /// <returns>市级列表</returns>
        public List<ChinaCity> GetCity(string ProvinceCode)
        {
            List<ChinaCity> citys;
            // ProvinceCode must be the two-character prefix, not a six-character code. Every code
            // with that prefix and 01 in characters 3 and 4 is returned: for prefix 12, both
            // 120100 and 120105 match, while 120200 does not.
            citys = m_CosmeticDC.ChinaCities.Where(city => city.CityPostCode.Substring(0, 2) == ProvinceCode)
                                                        .Where(city => city.CityPostCode.Substring(2, 2) == "01").ToList();
            return citys;
        }

        /// <summary>
        /// 根据省份编码获取区/县级列表
        /// </summary>
        /// <param name="ProvinceCode">省份编码</param>
        /// <returns>区县列表</returns>
        public List<ChinaCity> GetDistrict(string ProvinceCode)
        {
            List<ChinaCity> districts;
            // Works like GetCity but with 02 in characters 3 and 4; for prefix 12, both 120200 and
            // 120201 match.
            districts = m_CosmeticDC.ChinaCities.Where(city => city.CityPostCode.Substring(0, 2) == ProvinceCode)
                                                          .Where(city => city.CityPostCode.Substring(2, 2) == "02").ToList();
            return districts;
        }
        #endregion

        /// <summary>
        /// 银联订单验证方法
        /// </summary>
        /// <param name="trade_no">订单号</param>
        /// <returns>result</returns>
        public bool ValidateOrder(string trade_no)
        {
            IQueryable<Order> ords;
            try
            {
                // True when at least one order with this number has Valid set; Count() runs as one
                // COUNT query.
                ords = m_CosmeticDC.Orders.Where(ord => ord.OrderNum == trade_no && ord.Valid == true);
                if (ords.Count() != 0)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                // Any exception, a failed connection included, yields false, so false means either
                // no valid order or a query that did not run.
                return false;
            }
        }

        /// <summary>
        /// 银联订单再验验证方法，将订单置为有效
        /// </summary>
        /// <param name="trade_no">订单号</param>
        public void UpdateOrder(string trade_no)
        {
            IOrderedQueryable<Order> ords;
            Order theOrder;
            try
            {
                ords = m_CosmeticDC.Orders.Where(ord => ord.OrderNum == trade_no)
                                                   .OrderByDescending(ord => ord.CreateTime);
                // Take(1) keeps only the newest row, so Single throws only when no order has the
                // number. The rethrow hands that exception to the caller unchanged.
                theOrder = ords.Take(1).Single();
                theOrder.Valid = true;
                // SubmitChanges sends every pending change in the shared context, not only Valid.
                // This includes inserts queued by an earlier InsertOrder call that stopped before
                // its own submit.
                m_CosmeticDC.SubmitChanges();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 更新订单的有效性
        /// </summary>
        /// <param name="aOrder">要更新的订单</param>
        public void ValidOrder(Order aOrder)
        {
            // Updates the row directly, bypassing change tracking. An Order already loaded into
            // m_CosmeticDC keeps its cached Valid value, because LINQ to SQL returns tracked
            // instances without refreshing them.
            m_CosmeticDC.ExecuteCommand(@"UPDATE [dbo].[Order] SET Valid=@p0 WHERE OrderId = @p1", aOrder.Valid, aOrder.OrderId);
        }

        /// <summary>
        /// 获得交易号为aTradeNo的订单
        /// </summary>
        /// <param name="aTradeNo">订单交易号</param>
        /// <returns>所请求的订单</returns>
        public Order GetOrderByTradeNo(string aTradeNo)
        {
            Order TheOrder;
            // The newest order by CreateTime wins among those sharing the number. Single throws
            // InvalidOperationException when none matches.
            TheOrder = m_CosmeticDC.Orders.Where(ord => ord.OrderNum == aTradeNo)
                                            .OrderByDescending(ord => ord.CreateTime)
                                            .Take(1).Single();
            return TheOrder;
        }

        /// <summary>
        /// 获得交易号为aTradeNo的已生效的订单
        /// </summary>
        /// <param name="aTradeNo">订单交易号</param>
        /// <returns>所请求的订单</returns>
        public Order GetValidOrderByTradeNo(string aTradeNo)
        {
            Order TheOrder;
            // Only valid orders count here, so a newer invalid order with the same number is
            // passed over for the newest valid one. With no valid order, Single throws.
            TheOrder = m_CosmeticDC.Orders.Where(ord => ord.Valid == true && ord.OrderNum == aTradeNo)
                                            .OrderByDescending(ord => ord.CreateTime)
                                            .Take(1).Single();
            return TheOrder;
        }
        /// <summary>
        /// Alipay处理非正常的订单
        /// </summary>
        /// <param name="tradecode">订单号</param>
        public void ClearGarbage(string tradecode)
        {
         
            // Unlike the lookups above, this does not pick the newest row. Single demands exactly
            // one order with the number and throws for none or several, before anything is queued.
            var od = m_CosmeticDC.Orders.Where(order => order.OrderNum == tradecode).Single() ;
            if (od != null)
            {
                // Details are selected by the order's id and queued for deletion along with the
                // order itself.
                m_CosmeticDC.OrderDetails.DeleteAllOnSubmit
                    (m_CosmeticDC.OrderDetails.Where(odt => odt.OrderId == od.OrderId));

                m_CosmeticDC.Orders.DeleteOnSubmit(od);

                // The detail rows and the order are deleted in one submit, so neither goes without
                // the other.
                m_CosmeticDC.SubmitChanges();
                
            }
        }

        /// <summary>
        /// 检查商品的是否可用
        /// </summary>
        /// <param name="ht">订单中的商品</param>
        /// <returns>为空则可用，否则返回的是不可用的商品名称</returns>
        public string CheckGoodsAvailable(Hashtable ht)
        {
            string resultstring = "";   //资源串
            int i=0;

            //购买商品的编号
            Guid[] productIds = new Guid[ht.Count];
            // Keys must be GUID strings, otherwise new Guid throws FormatException. An empty table
            // gives an empty array, no stock rows and an empty result.
            foreach (DictionaryEntry entry in ht)
            {
                productIds[i] = new Guid(entry.Key.ToString());
                i++;
            }

            //在库商品的数量
            var inventoryCounts = from gpt in m_CosmeticDC.ProductInfos
                                  where productIds.Contains(gpt.ProductId)
                                  select new
                                  {
                                      ProductId = gpt.ProductId,
                                      ProductName = gpt.Name,
                                      ProductUnitPrice = gpt.网络零售价.ToString().Remove(gpt.网络零售价.ToString().Length - 2),
                                      PictureUrl = gpt.PictureUrl,
                                      ProductCount = gpt.在库数量
                                  };

            //在库商品的List<T>
            var inventoryCounts_b = inventoryCounts.ToList();

            foreach (var stock in inventoryCounts_b)
            {
                // Finds the requested quantity by ProductId.ToString(), the lowercase hyphenated
                // form. Keys written in another form return null, which Convert.ToSingle turns
                // into 0, so they never flag. For example, 在库数量 2 against a value of "3" gives 2 <
                // 3, and that product's Name is returned.
                if (stock.ProductCount < Convert.ToSingle(ht[stock.ProductId.ToString()]))
                {
                    resultstring = stock.ProductName;
                    // Stops at the first short product, so at most one name is returned even when
                    // several are short. Which one depends on the row order the database returns.
                    break;
                }
            }
            
            return resultstring;
        }

        /// <summary>
        /// 根据当前用户获得订单
        /// </summary>
        /// <param name="user">当前登录用户</param>
        /// <returns>订单集合</returns>
        public List<OrderInfo> getOrdersByUser_L(User user)
        {
            IQueryable<OrderInfo> ords;
            ords = m_CosmeticDC.OrderInfos.Where(ordInfo => ordInfo.UserId == user.UserId);
            // Same filter as getOrdersByUser, but ToList runs the query now and returns a
            // materialized list.
            return ords.ToList();
        }

        /// <summary>
        /// 根据当前用户获得订单
        /// </summary>
        /// <param name="user">当前登录用户</param>
        /// <returns>订单集合</returns>
        public List<OrderInfo> getOrdersByUser_Ls(xuser user)
        {
            IQueryable<OrderInfo> ords;
            // Matches OrderInfo.UserId against user.id; the query runs immediately.
            ords = m_CosmeticDC.OrderInfos.Where(ordInfo => ordInfo.UserId == user.id);
            return ords.ToList();
        }

        /// <summary>
        /// 根据订单号获得序号为orderNum的订单
        /// </summary>
        /// <param name="orderNum">订单号</param>
        /// <returns>指定订单集合</returns>
        public List<OrderInfo> getOrderByOrderNum_L(string orderNum)
        {
            IQueryable<OrderInfo> ords;
            // Searches every user's orders for an OrderNum containing orderNum as a LIKE pattern.
            // An empty or null orderNum returns all rows, and % or _ inside it act as wildcards.
            ords = (from ordInfo in m_CosmeticDC.OrderInfos
                    select ordInfo).Where(c => SqlMethods.Like(c.OrderNum, "%" + orderNum + "%"));
            return ords.ToList();
        }
        /// <summary>
        /// 根据当前用户与订单号获得序号为orderNum的订单
        /// </summary>
        /// <param name="user">当前登录用户</param>
        /// <param name="orderNum">订单号</param>
        /// <returns>指定订单集合</returns>
        public List<OrderInfo> getOrderByOrderNum_LS(User user, string orderNum)
        {
            IQueryable<OrderInfo> ords;
            // Same filter as the two-argument getOrderByUser, run at once into a list.
            ords = m_CosmeticDC.OrderInfos.Where(ordInfo => ordInfo.UserId == user.UserId)
                                          .Where(c => SqlMethods.Like(c.OrderNum, "%" + orderNum + "%"));
            return ords.ToList();
        }
        /// <summary>
        /// 根据应用户和订单号
        /// </summary>
        /// <param name="user">xuser类</param>
        /// <param name="orderNum">订单号码</param>
        public List<OrderInfo> getOrderByOrderNum_LS1(xuser user, string orderNum)
        {
            IQueryable<OrderInfo> ords;
            // Same substring match, restricted to orders whose UserId equals user.id.
            ords = m_CosmeticDC.OrderInfos.Where(ordInfo => ordInfo.UserId == user.id)
                                          .Where(c => SqlMethods.Like(c.OrderNum, "%" + orderNum + "%"));
            return ords.ToList();
        }

        /// <summary>
        /// 根据当前用户获得某日期之后的订单
        /// </summary>
        /// <param name="user">当前登录用户</param>
        /// <param name="aDateTime">订单日期</param>
        /// <returns>指定订单集合</returns>
        public List<OrderInfo> getOrderByData_L(User user, DateTime aDateTime)
        {
            IQueryable<OrderInfo> ords;
            // Returns the user's orders created strictly after aDateTime, run at once into a list.
            ords = m_CosmeticDC.OrderInfos.Where(ordInfo => ordInfo.UserId == user.UserId && ordInfo.CreateTime > aDateTime);
            return ords.ToList();
        }

        public List<OrderInfo> getOrderByData_Ls(xuser user, DateTime aDateTime)
        {
            IQueryable<OrderInfo> ords;
            // Same date filter, matching UserId against user.id.
            ords = m_CosmeticDC.OrderInfos.Where(ordInfo => ordInfo.UserId == user.id && ordInfo.CreateTime > aDateTime);
            return ords.ToList();
        }

        /// <summary>
        /// 根据其他表的数据
        /// </summary>
        public DataSet GetUserOrderValues(string selectItem, string content)//在表User和表OrderInfo中获得相应的值
        {
            string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection con = new SqlConnection(connStr);
            try
            {
                // The connection is opened here, so Fill leaves it open after reading, and the
                // finally block closes it.
                con.Open();
                string strcom = string.Empty;
                // selectItem picks the single column that is matched exactly against @content. Any
                // other value leaves strcom empty, and Fill then throws InvalidOperationException
                // because the command has no text.
                switch (selectItem)
                {
                    case "会员email":
                        strcom = "select us.[UserName],us.[Email], us.[NickName],oi.[OrderNum],oi.[State],oi.[出货发送] from [OrderInfo] as oi inner join [User] as us on oi.[UserId]= us.[UserId] where us.[Email]=@content";
                        break;
                    case "会员昵称":
                        strcom = "select us.[UserName],us.[Email], us.[NickName],oi.[OrderNum],oi.[State],oi.[出货发送] from [OrderInfo] as oi inner join [User] as us on oi.[UserId]= us.[UserId] where us.[NickName]=@content";
                        break;
                    case "会员姓名":
                        strcom = " select us.[UserName],us.[Email], us.[NickName],oi.[OrderNum],oi.[State],oi.[出货发送] from [OrderInfo] as oi inner join [User] as us on oi.[UserId]= us.[UserId] where us.[UserName]=@content";
                        break;
                    case "订单号":
                        strcom = "select us.[UserName],us.[Email], us.[NickName],oi.[OrderNum],oi.[State],oi.[出货发送] from [OrderInfo] as oi inner join [User] as us on oi.[UserId]= us.[UserId] where oi.[OrderNum]=@content";
                        break;
                }
                SqlCommand cmd = new SqlCommand(strcom, con);
                // A null content becomes an empty string, which matches rows whose column holds an
                // empty string but never rows holding NULL.
                cmd.Parameters.AddWithValue("@content", content ?? "");
                SqlDataAdapter ad = new SqlDataAdapter(cmd);
                DataSet dv = new DataSet();
                ad.Fill(dv);
                return dv;
            }
            finally
            {
                con.Close();
            }
        }

        public DataSet GetProductInformation(string productId)
        {
            string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection con = new SqlConnection(connStr);
            try
            {
                con.Open();
                // Returns the rows for one product id, with a constant Count column of 1 added to
                // each row.
                string strcom = "select  ProductId,PictureUrl,[Name],1 [Count], [网络零售价] from ProductInfo where ProductId = @productId";
                SqlCommand cmd = new SqlCommand(strcom, con);
                // ProductId is compared as a GUID, so text that does not convert, including the
                // empty string used for null, makes SQL Server raise a conversion error.
                cmd.Parameters.AddWithValue("@productId", productId ?? "");
                SqlDataAdapter ad = new SqlDataAdapter(cmd);
                DataSet dv = new DataSet();
                ad.Fill(dv);
                return dv;
            }
            finally
            {
                con.Close();
            }
        }

        public void UpdataState(string orderNum, string state)
        {
            string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection con = new SqlConnection(connStr);
            try
            {
                con.Open();
                // Sets State on every order row with this number; a number matching no row changes
                // nothing and raises no error.
                string strcom1 = "update [Order] set State =@state where OrderNum=@orderNum";
                SqlCommand cmd1 = new SqlCommand(strcom1, con);
                cmd1.Parameters.AddWithValue("@state", state ?? "");
                cmd1.Parameters.AddWithValue("@orderNum", orderNum ?? "");
                cmd1.ExecuteNonQuery();
                // A separate statement writes CompleteTime from the current culture's text of
                // DateTime.Now, which SQL Server converts to the column's type. The first update
                // stays even if this one fails.
                string strcom2 = "update [Order] set CompleteTime = '" + System.DateTime.Now.ToString() + "' where OrderNum=@orderNum";
                SqlCommand cmd2 = new SqlCommand(strcom2, con);
                cmd2.Parameters.AddWithValue("@orderNum", orderNum ?? "");
                cmd2.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }
        }

        public List<Address> GetAddressByUserId(Guid UserId)
        {
            List<Address> addressList;
            // Returns the user's saved addresses, or an empty list when there are none.
            addressList = m_CosmeticDC.Address.Where(TheAddress => TheAddress.UserId == UserId).ToList();
            return addressList;
        }

        public void AddIntegral(string orderNum)
        {
            string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection con = new SqlConnection(connStr);
            try
            {
                con.Open();
                // Only the first row is used; a number with no OrderInfo row makes Rows[0] throw.
                // An empty Birthday gives no birthday points.
                string strcom = "select us.UserId, us.[Birthday], us.Integral,us.[Level],oi.[总金额] from [User] as us inner join OrderInfo as oi on us.UserId = oi.UserId where oi.OrderNum=@orderNum";
                SqlCommand cmd = new SqlCommand(strcom, con);
                cmd.Parameters.AddWithValue("@orderNum", orderNum ?? "");
                DataSet ds = new DataSet();
                SqlDataAdapter ad = new SqlDataAdapter(cmd);
                ad.Fill(ds);
                string birthdayText = ds.Tables[0].Rows[0]["Birthday"].ToString();
                DateTime? Birthday = birthdayText == "" ? (DateTime?)null : Convert.ToDateTime(birthdayText);
                string UserID = ds.Tables[0].Rows[0]["UserId"].ToString();
                // DBNull's text is empty, so a NULL Level, like an empty one, counts as level 1. A
                // NULL Birthday likewise became null above.
                int UserLevel = Convert.ToInt32(string.IsNullOrEmpty(ds.Tables[0].Rows[0]["Level"].ToString()) ? "1" : ds.Tables[0].Rows[0]["Level"].ToString());
                // Convert.ToDecimal throws FormatException on an empty string, so a NULL 总金额 stops
                // the method before any points are added.
                decimal SumPrice = Convert.ToDecimal(ds.Tables[0].Rows[0]["总金额"].ToString());

                // UserLevel is an int, so only digits reach this text. ExecuteScalar returns the
                // first row's DiscountRate, or null when no MemberRegulation row has that level in
                // other. Convert.ToDecimal(null) is 0, so in that case no points are added.
                string sql = "select DiscountRate from dbo.MemberRegulation where other = " + UserLevel;
                SqlCommand Command = new SqlCommand(sql, con);
                Object DiscountRate = Command.ExecuteScalar();  //通过等级查出折扣率

                // Only month and day are compared, so the birth year does not matter. A null
                // Birthday makes both lifted comparisons false and falls through to the plain rule
                // below.
                if (Birthday?.Month == System.DateTime.Now.Month && Birthday?.Day == System.DateTime.Now.Day) //生日积分
                {
                    // On the birthday, points are total × rate × a level factor: 2 for levels 3
                    // and 4, 3 for level 5, and 1 for any other level, which equals the normal
                    // amount. For example, total 200, rate 0.05 and level 5 give 200 × 0.05 × 3 =
                    // 30 points.
                    switch (UserLevel)
                    {
                        case 3:
                            decimal intergral = SumPrice * Convert.ToDecimal(DiscountRate) * 2;
                            string strcom1 = "update [User] set Integral = Integral+ @integral  where UserId=@userId";
                            SqlCommand cmd1 = new SqlCommand(strcom1, con);
                            cmd1.Parameters.AddWithValue("@integral", intergral);
                            cmd1.Parameters.AddWithValue("@userId", UserID);
                            cmd1.ExecuteNonQuery();
                            break;
                        case 4:
                            decimal intergral1 = SumPrice * Convert.ToDecimal(DiscountRate) * 2;
                            string strcom2 = "update [User] set Integral = Integral+ @integral  where UserId=@userId";
                            SqlCommand cmd2 = new SqlCommand(strcom2, con);
                            cmd2.Parameters.AddWithValue("@integral", intergral1);
                            cmd2.Parameters.AddWithValue("@userId", UserID);
                            cmd2.ExecuteNonQuery();
                            break;
                        case 5:
                            decimal intergral2 = SumPrice * Convert.ToDecimal(DiscountRate) * 3;
                            string strcom3 = "update [User] set Integral = Integral+ @integral  where UserId=@userId";
                            SqlCommand cmd3 = new SqlCommand(strcom3, con);
                            cmd3.Parameters.AddWithValue("@integral", intergral2);
                            cmd3.Parameters.AddWithValue("@userId", UserID);
                            cmd3.ExecuteNonQuery();
                            break;
                        default:
                            decimal intergral3 = SumPrice * Convert.ToDecimal(DiscountRate);
                            string strcom4 = "update [User] set Integral = Integral+ @integral  where UserId=@userId";
                            SqlCommand cmd4 = new SqlCommand(strcom4, con);
                            cmd4.Parameters.AddWithValue("@integral", intergral3);
                            cmd4.Parameters.AddWithValue("@userId", UserID);
                            cmd4.ExecuteNonQuery();
                            break;
                    }
                }
                else
                {
                    // Outside the birthday, points are total × rate, for example 200 × 0.05 = 10,
                    // added to the user's current Integral in one UPDATE.
                    decimal intergral = SumPrice * Convert.ToDecimal(DiscountRate);
                    string strcom5 = "update [User] set Integral = Integral+ @integral  where UserId=@userId";
                    SqlCommand cmd5 = new SqlCommand(strcom5, con);
                    cmd5.Parameters.AddWithValue("@integral", intergral);
                    cmd5.Parameters.AddWithValue("@userId", UserID);
                    cmd5.ExecuteNonQuery();
                }
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// 根据订单编号查询对应的快递费用
        /// </summary>
        /// <param name="orderNum">订单编号</param>
        /// <returns>快递费用</returns>
        public decimal SearchOrderDeliveryPrice(string orderNum)
        {
            string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;
            SqlConnection con = new SqlConnection(connStr);
            try
            {
                con.Open();
                string strcom = "select DeliveryPrice from dbo.[Order] where OrderNum =@orderNum";
                SqlCommand cmd = new SqlCommand(strcom, con);
                cmd.Parameters.AddWithValue("@orderNum", orderNum ?? "");
                // ExecuteScalar reads the first column of the first row. When several orders share
                // the number, which row comes first is up to the database.
                object Dprice = cmd.ExecuteScalar();
                // No row gives null, and a NULL DeliveryPrice gives DBNull, whose text is empty;
                // both return 0. Otherwise a stored 12.00 returns 12.00.
                if (Dprice != null && !string.IsNullOrEmpty(Dprice.ToString()))
                {
                    return Convert.ToDecimal(Dprice);
                }
                else { return 0; }
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// 订单明细中的商品信息
        /// </summary>
        public class ProductDetail
        {
            public string Size { get; set; }
            public string ProductCode { get; set; }
            public string ProductBarCode { get; set; }
            public string ProductName { get; set; }
            public string ProductJapanName { get; set; }
            public int ProductCount { get; set; }
            /// <summary>
            /// Taken from ProductInfos.网络零售价 and used in CreateOrderDetailInHZ as both the unit
            /// price and the discount price.
            /// </summary>
            public decimal ProductPrice { get; set; }
        }

    }
}
