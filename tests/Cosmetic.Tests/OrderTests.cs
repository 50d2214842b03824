/*
 * Exercises order storage, checkout, warehouse hand-over and address handling end to end against a
 * shared database. Every test seeds its own users, products, member rules and orders through the
 * private helpers. It then drives OrderManager, PurchaseManager and AddressManager and checks the
 * outcome by reading rows back, through fresh manager instances or raw queries. Order numbers,
 * names and e-mails carry random hex suffixes so that rows from other tests or earlier runs do not
 * match the filters. Counts that other rows can affect, such as CountingProduct, are compared as
 * differences from a snapshot taken inside the test.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using Cosmetic.DataEntity;
using Cosmetic.Logic;
using Xunit;

namespace Cosmetic.Tests
{
    /// <summary>
    /// Sharing the "shop" collection with ProductTests makes xUnit run the tests of both classes
    /// one at a time instead of in parallel, so their snapshots and counts over common tables are
    /// not disturbed by each other.
    /// </summary>
    [Collection("shop")]
    public class OrderTests
    {

        /// <summary>
        /// Gives the first 8 hex digits of a new GUID. Appending it to order numbers, rule names
        /// and search fragments keeps each call's rows distinct from earlier runs.
        /// </summary>
        private static string Tag() { return Guid.NewGuid().ToString("N").Substring(0, 8); }
        /// <summary>
        /// Gives the first 6 hex digits of an id. The same id always gives the same code, so a test
        /// can rebuild a product's code, name ("Prod" + code), barcode ("49" + code) and a user's
        /// e-mail from the id alone.
        /// </summary>
        private static string Code(Guid id) { return id.ToString("N").Substring(0, 6); }
        /// <summary>
        /// Formats today plus the given number of days as yyyy-MM-dd, the string form the
        /// buy-record queries take as bounds. Day(-1) to Day(1) spans today, and Day(1) to Day(2)
        /// starts after it.
        /// </summary>
        private static string Day(int days) { return DateTime.Today.AddDays(days).ToString("yyyy-MM-dd"); }
        /// <summary>
        /// Reads the user's current Integral. The integral assertions compare it with the starting
        /// value of 100 that NewUser writes.
        /// </summary>
        private static decimal Integral(Guid user) { return Convert.ToDecimal(Db.Sql("SELECT Integral FROM [User] WHERE UserId = @p0", user).Rows[0][0]); }

        private static Guid NewProduct(decimal retail, int stock)
        {
            Guid id = Guid.NewGuid();
            Db.Sql("INSERT INTO [Product] (ProductId, Name, PictureUrl, BrandId, CreateTime, Price, ProductCategoryId, ProductSeriesId, weight, ProductCode, [网络零售价], [在库数量], [商品条形码], [商品名], [商品日文名]) " +
                "VALUES (@p0, @p1, 'p.jpg', @p2, @p3, @p4, @p2, @p2, 100, @p5, @p4, @p6, @p7, @p1, @p8)", id, "Prod" + Code(id), Guid.Empty, DateTime.Now, retail, Code(id), stock, "49" + Code(id), "JP" + Code(id));
            return id;
        }

        private static Guid NewUser(string level, DateTime birthday)
        {
            Guid id = Guid.NewGuid();
            Db.Sql("INSERT INTO [User] (UserId, UserName, Email, NickName, Birthday, Integral, [Level]) VALUES (@p0, @p1, @p2, @p1, @p3, 100, @p4)", id, "U" + Code(id), Code(id) + "@shop.test", birthday, level);
            return id;
        }

        /// <summary>
        /// The numeric level goes into the other column, which is what the integral tests look
        /// rules up by. [Level] gets a Tag suffix so repeated calls insert distinct rows, and the
        /// activity start and end are both set to now.
        /// </summary>
        private static void NewRule(int level, decimal rate)
        {
            Db.Sql("INSERT INTO MemberRegulation ([Level], SingleInvestment, Months, AccumulateInvestment, KeepTime, DiscountRate, ActivityTimeStart, ActivityTimeEnd, Balance, other) " +
                "VALUES (@p0, 0, 0, 0, 0, @p1, @p2, @p2, 0, @p3)", "L" + level + Tag(), rate, DateTime.Now, level);
        }

        /// <summary>
        /// The fixed Price 320, DeliveryPrice 12.5, DeliveryUserName "Wang" and Remark "r" are the
        /// figures the integral, delivery-price and warehouse assertions expect back.
        /// DeliveryCellPhone is "139" plus the order number, so each order gets its own phone
        /// unless a test copies it.
        /// </summary>
        private static Order NewOrder(Guid user, string num, DateTime created)
        {
            return new Order { OrderId = Guid.NewGuid(), UserId = user, AddressId = Guid.NewGuid(), CreateTime = created, OrderNum = num, State = "未发货", Price = 320m, DeliveryPrice = 12.5m,
                PayType = "Alipay", DeliveryType = "EMS", DeliveryUserName = "Wang", DeliveryAddress = "Road 1", DeliveryPostCode = "200000", DeliveryTel = "021", DeliveryCellPhone = "139" + num,
                SendDate = created.AddDays(2), Remark = "r", DeliveryTime = "am", Valid = false, UsedCashCardId = "", UsedDiscountCardId = "", adress1 = "", adress2 = "", adress3 = "", adress4 = "",
                tel2 = "", month = 1, allprice = 0m, Year = 2000 };
        }

        /// <summary>
        /// The line's ProductCode is rebuilt from the product id, so it equals the code NewProduct
        /// stored. That matches what the buy records and warehouse lines report.
        /// </summary>
        private static OrderDetail Line(Order order, Guid product, int count)
        {
            return new OrderDetail { OrderDetailId = Guid.NewGuid(), OrderId = order.OrderId, ProductId = product, Count = count, ProductCode = Code(product), Size = "" };
        }

        [Fact]
        public void O1_Orders_InsertFindCountBuyRecordsCancelDelete()
        {
            Guid user = NewUser("1", new DateTime(1990, 1, 1)), p1 = NewProduct(120m, 10), p2 = NewProduct(80m, 10);
            // CountingProduct spans the whole shared table, so only its change from this snapshot
            // is asserted.
            long before = OrderManager.CountingProduct();
            OrderManager manager = new OrderManager();
            Order older = NewOrder(user, "O1a" + Tag(), DateTime.Now.AddHours(-2)), order = NewOrder(user, "O1b" + Tag(), DateTime.Now);
            manager.InsertOrder(older);
            manager.InsertOrder(order);
            manager.InsertOrderDetail(Line(order, p1, 2));
            manager.InsertOrderDetail(Line(order, p2, 3));
            // The two lines add 2 + 3 = 5 units. The older order has no lines and adds nothing.
            Assert.Equal(before + 5, OrderManager.CountingProduct());

            OrderManager reader = new OrderManager();
            Assert.Equal(2, reader.GetOrdersByUser(user).Count());
            // Both of the user's orders come back newest first: order, created now, ahead of
            // older, created two hours earlier.
            Assert.Equal(new[] { order.OrderId, older.OrderId }, reader.GetAllorders().Where(o => o.UserId == user).Select(o => o.OrderId));
            Assert.Equal(order.OrderId, reader.GetOrderByIds1(order.OrderNum).OrderId);
            // The detail rows are compared through their ToString text. The p2 line must show its
            // product name "Prod" + code and its count of 3.
            string[] lines = reader.GetAllorderdetils(order.OrderId).Cast<object>().Select(l => l.ToString()).ToArray();
            Assert.Equal(2, lines.Length);
            Assert.Contains(lines, l => l.Contains("Name = Prod" + Code(p2)) && l.Contains("Count = 3"));

            // Buy records: only finished orders within the dates, each line carrying the order's price.
            OrderManager.UpdateInformation(7m, "完成", 300m, true, order.OrderId);
            // UpdateInformation has just set the order to "完成" with price 300. The records list
            // one entry per line, and each entry carries 300, not the product's retail price.
            var records = OrderManager.SelectIsNullPackageProduct(user.ToString(), Day(-1), Day(1));
            Assert.Equal(new[] { Code(p1), Code(p2) }.OrderBy(c => c), records.Select(r => r.ProductCode).OrderBy(c => c));
            Assert.All(records, r => Assert.Equal(300m, r.PurchaseAmount));
            // A range that starts tomorrow leaves out an order created today.
            Assert.Empty(OrderManager.SelectIsNullPackageProduct(user.ToString(), Day(1), Day(2)));

            OrderManager.CancelOrder(order.OrderNum);
            DataRow row = OrderManager.GetThePicturePath(order.OrderId.ToString()).Rows[0];
            Assert.Equal("取消", row["State"]);
            Assert.Equal(7m, Convert.ToDecimal(row["DeliveryType"]));
            // Once the order is "取消", it drops out of the buy records, because only "完成" orders
            // are listed.
            Assert.Empty(OrderManager.SelectIsNullPackageProduct(user.ToString(), Day(-1), Day(1)));

            OrderManager deleter = new OrderManager();
            // The entity given to DeleteOrder is fetched by the same manager instance that deletes
            // it.
            deleter.DeleteOrder(deleter.GetOrderById(order.OrderId));
            Assert.Null(new OrderManager().GetOrderById(order.OrderId));
            // The count returns to the snapshot, so the deleted order's lines (2 + 3) no longer
            // count. The older order at 93 is left in place.
            Assert.Equal(before, OrderManager.CountingProduct());
            Assert.NotNull(new OrderManager().GetOrderById(older.OrderId));
        }

        [Fact]
        public void O1_Orders_PackagesSingleLookupsPhoneChecksRawDeletes()
        {
            // The package lists p1, p2 and p3 with retail prices 50, 60 and 70. Its CurrentPrice
            // of 150 equals their sum and the price later set on the order.
            Guid user = NewUser("1", new DateTime(1990, 1, 1)), p1 = NewProduct(50m, 5), p2 = NewProduct(60m, 5), p3 = NewProduct(70m, 5), package = Guid.NewGuid();
            Db.Sql("INSERT INTO PackageSales (Id, ProductId1, ProductId2, ProductId3, CreateTime, CurrentPrice, ViewTimes) VALUES (@p0, @p1, @p2, @p3, @p4, 150, 0)", package, p1, p2, p3, DateTime.Now);
            OrderManager manager = new OrderManager();
            Order order = NewOrder(user, "O1p" + Tag(), DateTime.Now), other = NewOrder(user, "O1q" + Tag(), DateTime.Now);
            other.DeliveryCellPhone = order.DeliveryCellPhone;
            manager.InsertOrder(order);
            OrderDetail packed = Line(order, p1, 1);
            // Only the line's PackageId ties it to the package. Its own product is p1 with a count
            // of 1.
            packed.PackageId = package;
            manager.InsertOrderDetail(packed);
            OrderManager.UpdateInformation(0m, "完成", 150m, true, order.OrderId);
            var records = OrderManager.SelectNotNullPackageProduct(user.ToString(), Day(-1), Day(1));
            // The one packaged line expands into three records, one for each product in slot order
            // ProductId1 to ProductId3. Each record carries that product's retail price, not the
            // order's price of 150.
            Assert.Equal(new[] { 50m, 60m, 70m }, records.Select(r => r.PurchaseAmount));
            Assert.Equal(Code(p3), records[2].ProductCode);
            // A line with a PackageId is left out of the non-package query.
            Assert.Empty(OrderManager.SelectIsNullPackageProduct(user.ToString(), Day(-1), Day(1)));

            // Single lookups find one row and throw for none or two; the phone check wants exactly one order.
            Assert.Equal(packed.OrderDetailId, new OrderManager().GetOrderByIdes(order.OrderId).OrderDetailId);
            Assert.Equal(order.OrderId, new OrderManager().GetOrderByorder(order.OrderNum).OrderId);
            Assert.Throws<InvalidOperationException>(() => new OrderManager().GetProductById(Guid.NewGuid()));
            Assert.Throws<InvalidOperationException>(() => new OrderManager().GetOrderByorder("none" + Tag()));
            // While only this order carries the phone, CheckExistes returns it. Once `other` is
            // saved with the same phone, the lookup at 121 returns null instead of either order.
            Assert.Equal(order.OrderId, new OrderManager().CheckExistes(order.DeliveryCellPhone).OrderId);
            manager.InsertOrder(other);
            Assert.Null(new OrderManager().CheckExistes(order.DeliveryCellPhone));
            // CheckExistemail looks the user up by id. An unknown id gives null, not an exception.
            Assert.Equal(user, new OrderManager().CheckExistemail(user).UserId);
            Assert.Null(new OrderManager().CheckExistemail(Guid.NewGuid()));
            manager.InsertOrderDetail(Line(order, p2, 4));
            // A second line on the same order makes the single-line lookup throw.
            Assert.Throws<InvalidOperationException>(() => new OrderManager().GetOrderByIdes(order.OrderId));

            // Raw deletes: one line by its id; the order row alone, whose remaining line then no longer counts.
            Assert.Single(OrderManager.GetAllProducts(packed.OrderDetailId).Tables[0].Rows.Cast<DataRow>());
            OrderManager.DeleteSaleProduct(packed.OrderDetailId);
            Assert.Empty(OrderManager.GetAllProducts(packed.OrderDetailId).Tables[0].Rows.Cast<DataRow>());
            // The snapshot is taken after the packed line is removed, so the only line left is the
            // p2 line with a count of 4.
            long before = OrderManager.CountingProduct();
            OrderManager.DeleteSaleProducts(order.OrderId);
            Assert.Null(new OrderManager().GetOrderById(order.OrderId));
            // Removing just the order row takes that line's 4 units out of the count, even though
            // the detail row itself was not deleted.
            Assert.Equal(before - 4, OrderManager.CountingProduct());
        }

        [Fact]
        public void O2_Checkout_InsertValidateStateDeliveryPriceIntegral()
        {
            // The birthday month always differs from the current month (February in January,
            // January otherwise), so no birthday bonus can apply. p2 has a stock of 1, which the
            // availability check at 145 runs into.
            Guid user = NewUser("62", new DateTime(1990, DateTime.Today.Month == 1 ? 2 : 1, 1)), p1 = NewProduct(120m, 10), p2 = NewProduct(80m, 1);
            // A level-62 rule with rate 0.1 is what AddIntegral applies at 167: 100 + 320 × 0.1 =
            // 132.
            NewRule(62, 0.1m);
            PurchaseManager manager = new PurchaseManager();
            // Keys are product id strings and values are quantity strings. The final InsertOrder
            // argument maps product ids to sizes in the same way.
            Hashtable goods = new Hashtable { { p1.ToString(), "2" }, { p2.ToString(), "1" } };
            Assert.Equal("", manager.CheckGoodsAvailable(goods));
            // An empty string means every quantity is in stock. Asking for 3 of p2, which has 1 in
            // stock, returns p2's name.
            Assert.Equal("Prod" + Code(p2), manager.CheckGoodsAvailable(new Hashtable { { p1.ToString(), "2" }, { p2.ToString(), "3" } }));
            Order order = NewOrder(user, "O2" + Tag(), DateTime.Now);
            manager.InsertOrder(order, goods, null, new Hashtable { { p1.ToString(), "L" } });

            Order stored = new OrderManager().GetOrderById(order.OrderId);
            // Only p1 has a size entry ("L"). p2's line is stored with an empty size, so ordering
            // by size gives "" then "L".
            Assert.Equal(new[] { "", "L" }, stored.OrderDetails.OrderBy(d => d.Size).Select(d => d.Size));
            // The order is stored with Valid false. UpdateOrder marks it valid, and
            // GetValidOrderByTradeNo finds it only after that.
            Assert.False(new PurchaseManager().ValidateOrder(order.OrderNum));
            new PurchaseManager().UpdateOrder(order.OrderNum);
            Assert.True(new PurchaseManager().ValidateOrder(order.OrderNum));
            Assert.Equal(order.OrderId, new PurchaseManager().GetValidOrderByTradeNo(order.OrderNum).OrderId);
            order.Valid = false;
            // ValidOrder saves the Valid flag carried by the given object, so passing false makes
            // the order invalid again.
            new PurchaseManager().ValidOrder(order);
            Assert.False(new PurchaseManager().ValidateOrder(order.OrderNum));

            new PurchaseManager().UpdataState(order.OrderNum, "已发货");
            Assert.Equal("已发货", new PurchaseManager().GetOrderByTradeNo(order.OrderNum).State);
            // Changing the state also stamps CompleteTime with the current date.
            Assert.Equal(DateTime.Today, ((DateTime)OrderManager.GetThePicturePath(order.OrderId.ToString()).Rows[0]["CompleteTime"]).Date);
            Assert.Equal(12.5m, new PurchaseManager().SearchOrderDeliveryPrice(order.OrderNum));
            // An unknown order number gives a delivery price of 0 rather than an exception.
            Assert.Equal(0m, new PurchaseManager().SearchOrderDeliveryPrice("none" + Tag()));
            DataRow info = new PurchaseManager().GetProductInformation(p1.ToString()).Tables[0].Rows[0];
            // For p1, the expected Count is 1 and 网络零售价 is 120, the retail price NewProduct
            // stored.
            Assert.Equal(new object[] { 1, 120m }, new[] { Convert.ToInt32(info["Count"]), (object)Convert.ToDecimal(info["网络零售价"]) });

            new PurchaseManager().AddIntegral(order.OrderNum);
            Assert.Equal(132m, Integral(user));
        }

        [Fact]
        public void O2_Checkout_WholesaleAddressAndPageOrders()
        {
            Guid user = NewUser("1", new DateTime(1990, 1, 1)), p1 = NewProduct(10m, 10);
            PurchaseManager manager = new PurchaseManager();
            Order wholesale = NewOrder(user, "O2w" + Tag(), DateTime.Now);
            wholesale.UsedCashCardId = "CC1";
            // InsertOrders saves the order object as given, including UsedCashCardId.
            // insertordersdelt then adds the wholesale line of 7 units.
            manager.InsertOrders(wholesale);
            manager.insertordersdelt(Line(wholesale, p1, 7));
            Order stored = new OrderManager().GetOrderById(wholesale.OrderId);
            Assert.Equal("CC1", stored.UsedCashCardId);
            Assert.Equal(7, stored.OrderDetails.Single().Count);

            Order withAddress = NewOrder(user, "O2a" + Tag(), DateTime.Now);
            withAddress.adress1 = "Shanghai";
            withAddress.month = 5;
            // The two-argument InsertOrder keeps the order's own adress1 and month, and builds one
            // line from the hashtable whose ProductCode is p1's code.
            manager.InsertOrder(withAddress, new Hashtable { { p1.ToString(), "2" } });
            stored = new OrderManager().GetOrderById(withAddress.OrderId);
            Assert.Equal(new object[] { "Shanghai", 5 }, new object[] { stored.adress1, stored.month });
            Assert.Equal(Code(p1), stored.OrderDetails.Single().ProductCode);

            PurchaseManager checkout = new PurchaseManager();
            // The page overload builds the order from loose fields. It parses the price string
            // "88.5" into Price, returns the new OrderId and leaves the generated number in
            // orderno.
            Guid id = checkout.InsertOrder("note", new User { UserId = user }, "EMS", DateTime.Today.AddDays(3), "am", "Alipay", "88.5", "Li", "Road 2", "100000", "010", "138", new Hashtable { { p1.ToString(), "1" } });
            stored = new OrderManager().GetOrderById(id);
            Assert.Equal(checkout.orderno, stored.OrderNum);
            // Numbers are "D", the date as yyMMdd, a literal 5, and three digits.
            Assert.Matches("^D" + DateTime.Today.ToString("yyMMdd") + "5\\d{3}$", stored.OrderNum);
            Assert.Equal(new object[] { 88.5m, "未发货", 1 }, new object[] { stored.Price, stored.State, stored.OrderDetails.Count });
        }

        [Fact]
        public void O2_Checkout_ErrorPathsAndBirthdayIntegral()
        {
            Guid user = NewUser("1", new DateTime(1990, 1, 1)), p1 = NewProduct(10m, 10), p2 = NewProduct(10m, 10);
            // An unknown product stops the page's insert before anything is saved.
            PurchaseManager checkout = new PurchaseManager();
            // The unknown product id makes the insert throw. The check at 207 shows that no order
            // for the user was saved.
            Assert.Throws<InvalidOperationException>(() => checkout.InsertOrder("", new User { UserId = user }, "EMS", DateTime.Today, "", "", "1", "", "", "", "", "", new Hashtable { { Guid.NewGuid().ToString(), "1" } }));
            Assert.Empty(new OrderManager().GetOrdersByUser(user));
            Assert.Throws<InvalidOperationException>(() => new PurchaseManager().UpdateOrder("none" + Tag()));
            // AddIntegral on an unknown number fails with IndexOutOfRangeException, from reading a
            // row that is not there.
            Assert.Throws<IndexOutOfRangeException>(() => new PurchaseManager().AddIntegral("none" + Tag()));

            Order single = NewOrder(user, "O2s" + Tag(), DateTime.Now), twice = NewOrder(user, "O2t" + Tag(), DateTime.Now);
            new PurchaseManager().InsertOrder(single, new Hashtable { { p1.ToString(), "1" } }, null, new Hashtable());
            new PurchaseManager().InsertOrder(twice, new Hashtable { { p1.ToString(), "1" }, { p2.ToString(), "1" } }, null, new Hashtable());
            // `single` was never marked valid, so the valid-order lookup throws instead of
            // returning null.
            Assert.Throws<InvalidOperationException>(() => new PurchaseManager().GetValidOrderByTradeNo(single.OrderNum));
            Assert.Equal(2, new OrderManager().GetOrderById(twice.OrderId).OrderDetails.Count);
            // ClearGarbage removes the order and all of its detail rows. The separate order
            // `single` at 219 keeps its one line.
            new PurchaseManager().ClearGarbage(twice.OrderNum);
            Assert.Null(new OrderManager().GetOrderById(twice.OrderId));
            Assert.Equal(0, Db.Sql("SELECT COUNT(*) FROM OrderDetail WHERE OrderId = @p0", twice.OrderId).Rows[0][0]);
            Assert.Single(new OrderManager().GetOrderById(single.OrderId).OrderDetails);

            // On the birthday level 5 earns triple the rate that the level's rule gives.
            Guid vip = NewUser("5", DateTime.Today.AddYears(-28));
            // The level-5 rule is added only when no row with other = 5 exists. The rate is then
            // read from the first such row, which may come from an earlier run.
            if (Db.Sql("SELECT COUNT(*) FROM MemberRegulation WHERE other = 5").Rows[0][0].Equals(0)) NewRule(5, 0.05m);
            decimal rate = Convert.ToDecimal(Db.Sql("SELECT DiscountRate FROM MemberRegulation WHERE other = 5").Rows[0][0]);
            Order birthday = NewOrder(vip, "O2b" + Tag(), DateTime.Now);
            new PurchaseManager().InsertOrders(birthday);
            new PurchaseManager().AddIntegral(birthday.OrderNum);
            // The birthday member earns three times the rate. With a rate of 0.05: 100 + 320 ×
            // 0.05 × 3 = 148.
            Assert.Equal(100m + 320m * rate * 3, Integral(vip));
            // A member without a birthday earns the plain rate.
            Guid noBirthday = NewUser("5", DateTime.Today);
            // NewUser always writes a birthday, so it is cleared afterwards to reach the
            // no-birthday case. With a rate of 0.05 the result is 100 + 16 = 116.
            Db.Sql("UPDATE [User] SET Birthday = NULL WHERE UserId = @p0", noBirthday);
            Order plain = NewOrder(noBirthday, "O2n" + Tag(), DateTime.Now);
            new PurchaseManager().InsertOrders(plain);
            new PurchaseManager().AddIntegral(plain.OrderNum);
            Assert.Equal(100m + 320m * rate, Integral(noBirthday));
        }

        [Fact]
        public void O3_OrderQueries_ByUserNumberDateValuesAddressRegions()
        {
            Guid user = NewUser("1", new DateTime(1990, 1, 1)), stranger = NewUser("1", new DateTime(1990, 1, 1));
            // All three order numbers share one tag, so a search on the tag matches exactly these
            // orders. The last letter (A, B, C) singles one out.
            string tag = Tag();
            OrderManager orders = new OrderManager();
            Order old = NewOrder(user, "O3x" + tag + "A", DateTime.Now.AddDays(-10)), recent = NewOrder(user, "O3x" + tag + "B", DateTime.Now);
            orders.InsertOrder(old);
            orders.InsertOrder(recent);
            orders.InsertOrder(NewOrder(stranger, "O3x" + tag + "C", DateTime.Now));
            User u = new User { UserId = user };
            xuser x = new xuser { id = user };
            PurchaseManager manager = new PurchaseManager();

            // Three overloads, taking a User or an xuser, each count the user's two orders. The
            // stranger's order is excluded.
            Assert.Equal(new[] { 2, 2, 2 }, new[] { manager.getOrdersByUser(u).Cast<OrderInfo>().Count(), manager.getOrdersByUser_L(u).Count, manager.getOrdersByUser_Ls(x).Count });
            // A search by number fragment alone also matches the stranger's order, giving 3. The
            // _LS variants at 254 and 255 restrict the results to the given user.
            Assert.Equal(3, manager.getOrderByOrderNum_L(tag).Count);
            Assert.Equal(new[] { old.OrderNum, recent.OrderNum }, manager.getOrderByOrderNum_LS(u, tag).Select(o => o.OrderNum).OrderBy(n => n));
            Assert.Equal(recent.OrderNum, manager.getOrderByOrderNum_LS1(x, tag + "B").Single().OrderNum);
            Assert.Equal(2, manager.getOrderByUser(u, tag).Cast<OrderInfo>().Count());
            // A start date of yesterday drops the order from ten days ago. Twenty days back (259)
            // includes both.
            Assert.Equal(recent.OrderNum, manager.getOrderByUser(u, tag, DateTime.Now.AddDays(-1)).Cast<OrderInfo>().Single().OrderNum);
            Assert.Equal(recent.OrderNum, manager.getOrderByData_L(u, DateTime.Now.AddDays(-1)).Single().OrderNum);
            Assert.Equal(2, manager.getOrderByData_Ls(x, DateTime.Now.AddDays(-20)).Count);

            // The first argument picks the search field: "会员email", "订单号" or "会员昵称". Any other key
            // throws.
            DataTable byEmail = manager.GetUserOrderValues("会员email", Code(user) + "@shop.test").Tables[0];
            Assert.Equal(2, byEmail.Rows.Count);
            Assert.Equal("U" + Code(user), byEmail.Rows[0]["UserName"]);
            Assert.Equal("未发货", manager.GetUserOrderValues("订单号", recent.OrderNum).Tables[0].Rows.Cast<DataRow>().Single()["State"]);
            Assert.Single(manager.GetUserOrderValues("会员昵称", "U" + Code(stranger)).Tables[0].Rows.Cast<DataRow>());
            Assert.Throws<InvalidOperationException>(() => manager.GetUserOrderValues("other", "x"));

            new AddressManager().Insert(new Address { AddressId = Guid.NewGuid(), UserId = user, Mark = true });
            // GetAddressByUserId returns the one address just inserted with Mark true.
            Assert.Single(new PurchaseManager().GetAddressByUserId(user));

            // pr is a two-digit prefix from 90 to 99. For example, 93 with code 0101 gives CityID
            // 930101.
            string pr = (90 + new Random().Next(10)).ToString();
            foreach (string code in new[] { "0000", "0100", "0101", "0200", "0201" })
                Db.Sql("INSERT INTO ChinaCity (CityID, CityName, CityPostCode) VALUES (@p0, @p1, @p2)", int.Parse(pr + code), "City" + pr + code, pr + code);
            // Only the 0000 row counts as a province. GetCity(pr) returns the 01xx rows and
            // GetDistrict(pr) returns the 02xx rows.
            Assert.Contains(manager.GetProvince(), c => c.CityPostCode == pr + "0000");
            Assert.DoesNotContain(manager.GetProvince(), c => c.CityPostCode == pr + "0100");
            Assert.Equal(new[] { pr + "0100", pr + "0101" }, manager.GetCity(pr).Select(c => c.CityPostCode).OrderBy(c => c));
            Assert.Equal(new[] { pr + "0200", pr + "0201" }, manager.GetDistrict(pr).Select(c => c.CityPostCode).OrderBy(c => c));
        }

        [Fact]
        public void O4_WarehouseHandOver_NumbersHeaderAndLines()
        {
            Guid user = NewUser("1", new DateTime(1990, 1, 1)), p1 = NewProduct(120m, 10), p2 = NewProduct(35.5m, 10);
            PurchaseManager manager = new PurchaseManager();
            string first = manager.CreateOrderNum();
            // No order of today has been handed over yet in this test, so the generated number
            // only has to match the pattern.
            Assert.Matches("^D" + DateTime.Today.ToString("yyMMdd") + "5\\d{3}$", first);
            // The first 8 characters are "D", yyMMdd and 5. next(n) adds n to the three trailing
            // digits and pads them back, so a suffix of "007" gives "008" for n = 1.
            Func<int, string> next = n => first.Substring(0, 8) + (int.Parse(first.Substring(8)) + n).ToString("000");
            Order order = NewOrder(user, first, DateTime.Now);
            // The third hashtable holds a package id. It produces a package line without a product
            // code, which the hand-over at 307 skips. p2 gets size "M".
            manager.InsertOrder(order, new Hashtable { { p1.ToString(), "3" }, { p2.ToString(), "2" } }, new Hashtable { { Guid.NewGuid().ToString(), "1" } }, new Hashtable { { p2.ToString(), "M" } });
            // An order of the day that is not handed over yet keeps its number from the next one.
            Assert.Equal(next(1), new PurchaseManager().CreateOrderNum());
            // After `first` is handed over, the next number is still next(1). It moves to next(2)
            // only after `second` is stored and handed over as well.
            manager.CreateOrderInHZ(first, "C01", "RMB", "tester");
            string second = new PurchaseManager().CreateOrderNum();
            Assert.Equal(next(1), second);
            Order later = NewOrder(user, second, DateTime.Now);
            // A null Remark is expected back as an empty string in the warehouse header (304).
            later.Remark = null;
            new OrderManager().InsertOrder(later);
            new PurchaseManager().CreateOrderInHZ(second, "C01", "RMB", "tester");
            Assert.Equal(next(2), new PurchaseManager().CreateOrderNum());

            DataRow head = Db.Warehouse("SELECT * FROM [出货主表] WHERE [出货单号] = @p0", first).Rows.Cast<DataRow>().Single();
            // The header copies DeliveryUserName into CustomerName, Price 320 into DiscountTotal
            // and DeliveryPrice 12.5 into TractMoney. It takes today as DeliveryDate and uses the
            // customer code passed in.
            Assert.Equal(new object[] { "Wang", 320m, 12.5m, DateTime.Today, "r", "C01" },
                new[] { "CustomerName", "DiscountTotal", "TractMoney", "DeliveryDate", "Remark", "CustomerCode" }.Select(c => head[c]));
            Assert.Equal("", Db.Warehouse("SELECT [Remark] FROM [出货主表] WHERE [出货单号] = @p0", second).Rows[0][0]);

            // The package line (no product code) is not handed over.
            new PurchaseManager().CreateOrderDetailInHZ(first);
            // Ordering by DeliveryNumber puts p2 (2 units) before p1 (3 units).
            DataTable lines = Db.Warehouse("SELECT * FROM [出货明细表] WHERE [出货单号] = @p0 ORDER BY [DeliveryNumber]", first);
            Assert.Equal(2, lines.Rows.Count);
            // The p2 line carries its code, barcode and Japanese name from the product row, a
            // DeliveryTotal of 2 × 35.5 = 71, and size "M".
            Assert.Equal(new object[] { Code(p2), "49" + Code(p2), "JP" + Code(p2), 2, 35.5m, 71m, "M" },
                new[] { "GoodsCode", "BarCode", "JapanName", "DeliveryNumber", "DeliveryPrice", "DeliveryTotal", "Size" }.Select(c => lines.Rows[0][c]));
            // The p1 line's DiscountTotal is 3 × 120 = 360.
            Assert.Equal(360m, lines.Rows[1]["DiscountTotal"]);
            Assert.Throws<InvalidOperationException>(() => new PurchaseManager().CreateOrderInHZ("none" + Tag(), "C01", "RMB", "tester"));
        }

        [Fact]
        public void O5_Addresses_AddChangeFindDeleteRegionNames()
        {
            Guid user = Guid.NewGuid();
            // The static insert takes loose strings. The new row gets an empty District and Mark
            // false.
            AddressManager.InsertAddress(user.ToString(), "Road 1", "Wang", "31", "3101", "200000", "021", "139", "Pudong");
            DataRow row = AddressManager.SelectByUserId(user.ToString()).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "", false, "Road 1" }, new[] { "District", "Mark", "Address" }.Select(c => row[c]));
            string id = row["AddressId"].ToString();
            AddressManager.UpdateByAddressId(id, "Road 2", "Li", "32", "3201", "210000", "025", "138", "Xuanwu");
            row = AddressManager.SelectByAddressId(id).Tables[0].Rows[0];
            // Area takes the last argument ("Xuanwu"), and the update leaves Mark false.
            Assert.Equal(new object[] { "Road 2", "Li", "Xuanwu", false }, new[] { "Address", "Consignee", "Area", "Mark" }.Select(c => row[c]));

            AddressManager manager = new AddressManager();
            Guid marked = Guid.NewGuid();
            manager.Insert(new Address { AddressId = marked, UserId = user, Mark = true });
            // Both the string-inserted address and the marked entity count for the user.
            // GetAddress and LoginValidate return only the marked one.
            Assert.Equal(2, new AddressManager().GetAddressByUser(user).Count);
            Assert.Equal(marked, new AddressManager().GetAddress(user).Single().AddressId);
            Assert.Equal(marked, new AddressManager().LoginValidate(user).AddressId);
            Assert.Equal(user, new AddressManager().GetAddressById(new Guid(id)).UserId);

            manager.Delete(manager.GetAddressById(marked));
            // Once the marked address is deleted, LoginValidate finds nothing, even though the
            // unmarked address is still there.
            Assert.Null(new AddressManager().LoginValidate(user));
            AddressManager.DeleteByAddressId(id);
            Assert.Empty(new AddressManager().GetAddressByUser(user));
            Assert.Null(new AddressManager().GetAddressById(new Guid(id)));
            // A null user gives an empty list, not an exception.
            Assert.Empty(new AddressManager().GetAddress(null));

            // The code falls between 800000 and 899998 and serves as both CityID and CityPostCode.
            string code = (800000 + new Random().Next(99999)).ToString();
            Db.Sql("INSERT INTO ChinaCity (CityID, CityName, CityPostCode) VALUES (@p0, @p1, @p0)", code, "Name" + code);
            Assert.Equal("Name" + code, AddressManager.GetCityName(code));
            // An unknown code surfaces as NullReferenceException.
            Assert.Throws<NullReferenceException>(() => AddressManager.GetCityName("x" + code));
            Db.Sql("INSERT INTO provinces VALUES (@p0, 'P' + @p0); INSERT INTO cities VALUES (@p0, 'C' + @p0, @p0); INSERT INTO areas VALUES (@p0, 'A' + @p0, @p0)", code);
            // The second argument picks the table: "p" for provinces, "c" for cities, "a" for
            // areas. null gives the province name.
            Assert.Equal(new[] { "P", "C", "A", "P" }.Select(p => p + code), new[] { "p", "c", "a", null }.Select(pca => AddressManager.GetCityName(code, pca)));
        }
    }
}
