/*
 * Reads and changes promoted products, discount rates and coupons. The static methods each get the
 * "CosmeticConnectionString" entry from the configuration file, open their own SqlConnection, run
 * one SQL statement and close the connection in a finally block. The instance methods use the
 * inherited m_CosmeticDC context instead. The two sorting queries pass the caller's text through
 * SafeOrderBy before adding it to the ORDER BY clause. Each instance method that writes calls
 * SubmitChanges right away, so every insert or delete is saved on its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;
using System.Data;

using System.Configuration;
using System.Data.SqlClient;
using System.Text.RegularExpressions;


namespace Cosmetic.Logic
{
    /// <summary>
    /// 促销管理类,对促销表进行增，删，查等操作
    /// </summary>
    public class SaleManager:LogicBase
    {
        /// <summary>
        /// Accepts one or more comma-separated column names, each made of word characters,
        /// optionally in square brackets and optionally followed by asc or desc. For example,
        /// "price desc, [Views]" matches, while "price; delete" fails because a semicolon is not
        /// allowed.
        /// </summary>
        private static readonly Regex OrderByPattern = new Regex(@"^\s*\[?\w+\]?(\s+(asc|desc))?(\s*,\s*\[?\w+\]?(\s+(asc|desc))?)*\s*$", RegexOptions.IgnoreCase);

        //只允许列名加可选的 asc/desc 作为排序条件
        private static string SafeOrderBy(string orderBy)
        {
            // ORDER BY cannot be passed as a SQL parameter, so only text matching the pattern is
            // spliced in. Null or any other text falls back to ascending ProductId, so "Views
            // desc--" becomes "ProductId".
            if (orderBy != null && OrderByPattern.IsMatch(orderBy))
            {
                return orderBy;
            }

            return "ProductId";
        }

        /// <summary>
        /// 得到全部促销商品
        /// </summary>
        public static DataSet GetAllProduct()
        {
            // If the named entry is missing from the configuration, the indexer returns null and
            // reading ConnectionString throws before any connection is created.
            string constr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;

            SqlConnection con = new SqlConnection(constr);

            try
            {
                con.Open();

                // The subquery limits the result to products listed in Sale. The retail price
                // column is renamed to price, so callers can sort on "price".
                string cmdtext = "select ProductId ,[Name],PictureUrl,网络零售价 as [price],Views,PublishDate from  ProductInfo where ProductId in ( select ProductId from dbo.Sale )";

                SqlCommand cmd = new SqlCommand(cmdtext, con);

                DataSet ds = new DataSet();

                SqlDataAdapter da = new SqlDataAdapter(cmd);

                // Fill writes the rows into a single table inside the DataSet. The DataSet stays
                // usable after the connection is closed.
                da.Fill(ds);

                return ds;
            }
            finally
            {
                // The connection is closed even when Open, the query or Fill throws.
                con.Close();
            }



        }


        //从促销表中删除促销商品
        public static void DeleteSaleProduct(string ProductId)
        {

            string constr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;

            SqlConnection con = new SqlConnection(constr);
            

            try
            {
                con.Open();

                string cmdtext = "delete from dbo.Sale where ProductId = @ProductId";

                SqlCommand cmd = new SqlCommand(cmdtext, con);

                // The delete removes every Sale row for this product. A null id is sent as DBNull,
                // and "= NULL" matches no rows, so nothing is deleted.
                cmd.Parameters.AddWithValue("@ProductId", (object)ProductId ?? DBNull.Value);

                cmd.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }



        }

        public static DataSet GetAllProductSort(string orderBy)
        {
            string constr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;

            SqlConnection con = new SqlConnection(constr);

            try
            {
                con.Open();

                // The sort text is added to the SQL string only after SafeOrderBy has checked it.
                string cmdtext ="select ProductId ,[Name],PictureUrl,网络零售价 as [price],Views,PublishDate from  ProductInfo where ProductId in ( select ProductId from dbo.Sale )  Order by "+SafeOrderBy(orderBy);

                SqlCommand cmd = new SqlCommand(cmdtext, con);

                DataSet ds = new DataSet();

                SqlDataAdapter da = new SqlDataAdapter(cmd);

                da.Fill(ds);

                return ds;
            }
            finally
            {
                con.Close();
            }
        }

        public static DataSet GetProductByCategory(string categoryId)
        {
            string constr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;

            SqlConnection con = new SqlConnection(constr);

            try
            {
                con.Open();

                // Filters on the Sale column CatetoryId, spelled as it is in the table. A null
                // categoryId becomes DBNull, which matches no rows and gives an empty table.
                string cmdtext = "select ProductId ,[Name],PictureUrl,网络零售价  as [price],Views,PublishDate from  ProductInfo where ProductId in ( select ProductId from dbo.Sale  where CatetoryId = @CategoryId)";

                SqlCommand cmd = new SqlCommand(cmdtext, con);

                cmd.Parameters.AddWithValue("@CategoryId", (object)categoryId ?? DBNull.Value);

                DataSet ds = new DataSet();

                SqlDataAdapter da = new SqlDataAdapter(cmd);

                da.Fill(ds);

                return ds;
            }
            finally
            {
                con.Close();
            }



        }

        public static DataSet GetProductByCategorySort(string categoryId, string sort)
        {
            string constr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;

            SqlConnection con = new SqlConnection(constr);

            try
            {
                con.Open();

                // Same category filter as GetProductByCategory, with the checked sort text added
                // at the end.
                string cmdtext = "select ProductId ,[Name],PictureUrl,网络零售价  as [price],Views,PublishDate from  ProductInfo where ProductId in ( select ProductId from dbo.Sale  where CatetoryId = @CategoryId) order by "+SafeOrderBy(sort);

                SqlCommand cmd = new SqlCommand(cmdtext, con);

                cmd.Parameters.AddWithValue("@CategoryId", (object)categoryId ?? DBNull.Value);

                DataSet ds = new DataSet();

                SqlDataAdapter da = new SqlDataAdapter(cmd);

                da.Fill(ds);

                return ds;
            }
            finally
            {
                con.Close();
            }




        }


        //把商品添加到促销表中
        public static void AddProductToSale(string ProductId, string categoryId)
        {
            ProductManager pm = new ProductManager();

            // new Guid throws on a null or badly formatted id, before any connection is opened.
            Product p = pm.GetProductById(new Guid(ProductId));

            string constr = ConfigurationManager.ConnectionStrings["CosmeticConnectionString"].ConnectionString;

            SqlConnection con = new SqlConnection(constr);


            try
            {
                con.Open();

                // Sequence is always stored as '0'. No duplicate check is made here;
                // CheckSaleProduct reports whether the product is already listed.
                string cmdtext = "insert into Sale(ProductId, CatetoryId, Sequence, CreateTime) values(@ProductId,@CategoryId,'0',@CreateTime)";


                SqlCommand cmd = new SqlCommand(cmdtext, con);

                // Stores the id of the product that was loaded, not the raw text the caller passed
                // in.
                cmd.Parameters.AddWithValue("@ProductId", p.ProductId.ToString());
                cmd.Parameters.AddWithValue("@CategoryId", (object)categoryId ?? DBNull.Value);
                // The time is sent as text in the current culture's date format, not as a typed
                // date.
                cmd.Parameters.AddWithValue("@CreateTime", DateTime.Now.ToString());

                cmd.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }

        }

        public Boolean CheckSaleProduct(string  productId)
        {
            List<Sale> sales;

            // new Guid throws on a badly formatted productId. The method returns true when at
            // least one Sale row has this product.
            sales = (from sale in m_CosmeticDC.Sales
                         where sale.ProductId == new Guid(productId)
                         select sale).ToList();

            //促销表中是否有该产品
            if (sales.Count > 0)
            {
                return true;
            }

            else
            {
                return false;
            }


        }

        public decimal GetDiscountRatio()
        {
            // The query has no order, so with several rows the row that is returned is not fixed.
            // First throws on an empty table, and Value throws if ratio is null.
            DataEntity.SaleRatio curSaleRatio = (from saleratio in m_CosmeticDC.SaleRatios
                                                 select saleratio).First();

            return curSaleRatio.ratio.Value;

        }

        public decimal GetDiscountRatiof(string name)
        {
            // First throws when no row has this namejibie. Value throws when the matching row's
            // rate is null.
            DataEntity.zheku curSaleRatio = (from saleratio in m_CosmeticDC.zheku
                                                 where saleratio.namejibie == name
                                                 select saleratio).First();

            return curSaleRatio.rate.Value;

        }

        public decimal GetDisCountRatio1()
        {
            DataEntity.SaleRatio curSaleRatio = (from saleratio in m_CosmeticDC.SaleRatios
                                                 select saleratio).First();

            // Reads the ratio1 column from the same first row that GetDiscountRatio uses.
            return curSaleRatio.ratio1.Value;

        }

        //插入一个折扣
        public void Insertzheku(zheku anOrder)
        {

            m_CosmeticDC.zheku.InsertOnSubmit(anOrder);
            // SubmitChanges also saves any other changes waiting on this context.
            m_CosmeticDC.SubmitChanges();
        }
        //删除一个折扣
        public void DeleteOrder(zheku anOrder)
        {
            // LINQ to SQL can delete only an entity that this context tracks, such as one loaded
            // through GetProductById.
            m_CosmeticDC.zheku.DeleteOnSubmit(anOrder);
            m_CosmeticDC.SubmitChanges();
        }
        //得到所有的折扣
        public List<zheku> GetAll()
        {
            var zheku = from theActivity in (m_CosmeticDC.zheku)

                        select theActivity;
            return zheku.ToList();
        }

        //按ID得到折扣
        public DataEntity.zheku GetProductById(int aProductId)
        {
            // Single throws when zero rows or more than one row have this id.
            return m_CosmeticDC.zheku.Single(theProect => theProect.id == aProductId);
        }


        //根据编号得到优惠券信息
        public DataEntity.youhui getyouhui(string number)
        {

            // Throws unless exactly one coupon has this number.
            return m_CosmeticDC.youhui.Single(theProect => theProect.number == number);

        }
        //删除优惠券
        public void Deleteyouhui(youhui anumber)
        {
            m_CosmeticDC.youhui.DeleteOnSubmit(anumber);
            m_CosmeticDC.SubmitChanges();
        }

        //查询优惠券
        public IEnumerable GetAllyouhui()
        {
            // Because this is an inner join, coupons whose userid has no matching user are left
            // out. The query runs only when it is enumerated, so the context must still be usable
            // then. The anonymous rows suit data binding.
            var youhui = from theCoupon in m_CosmeticDC.youhui
                         join theUser in m_CosmeticDC.Users
                             on theCoupon.userid equals theUser.UserId
                         select new
                         {
                             theCoupon.id,
                             theUser.tel,
                             theCoupon.number,
                             theCoupon.date
                         };
            return youhui;
        }



        //按ID得到优惠券
        public youhui GetyouhuiById(int aProductId)
        {
            return m_CosmeticDC.youhui.Single(theProect => theProect.id == aProductId);
        }
       

        //输入优惠码得到折扣
        public decimal GetDiscountRatiof1(string number)
        {
            // First throws when no coupon has this number. Value throws when the coupon's rate is
            // null.
            DataEntity.youhui coupon = (from theCoupon in m_CosmeticDC.youhui
                                              where theCoupon.number == number
                                              select theCoupon).First();

            return coupon.rate.Value;

        }
        //判断一个优惠码是否已经存在
        public youhui CheckExistes(string uername)
        {
            List<youhui> coupons;

            coupons = (from theCoupon in m_CosmeticDC.youhui
                             where theCoupon.number == uername
                             select theCoupon).ToList();

            // Returns the coupon only when exactly one row matches. No match and duplicate numbers
            // both return null.
            if (coupons.Count == 1)
            {
                return coupons[0];

            }

            return null;
        }




    }
}
