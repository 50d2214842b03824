/*
 * Runs LINQ queries through the shared data context m_CosmeticDC for package contents, postage
 * pricing and upkeep, stock and category checks, per-product tag counters, recommended products
 * and removing a PlateJapaneseCosmetic row. Read methods turn queries into results with ToList,
 * Single or FirstOrDefault, and each write method calls SubmitChanges before returning. The static
 * tag methods take the context as a parameter instead of using the instance field. Their Guid
 * overloads first find the row through the static GetProductTagById, then increment, insert,
 * decrement or delete it.
 */
using Cosmetic.DataEntity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cosmetic.Logic
{
    /// <summary>
    /// 新增和表示產品的相關方法與動作
    /// </summary>
    public partial class ProductManager : LogicBase
    {
        /// <summary>
        /// 獲取封包商品
        /// </summary>
        /// <param name="ht">封包Id</param>
        /// <returns>封包內的商品</returns>
        public List<ProductInfo> GetPackageProducts(Hashtable ht)
        {
            // Only the keys of ht are used, and each must parse as a Guid or the Guid constructor
            // throws FormatException. The values are ignored.
            int i = 0;
            Guid[] gids = new Guid[ht.Count];
            foreach (DictionaryEntry item in ht)
            {
                gids[i] = new Guid(item.Key.ToString());
                i++;
            }
            List<ProductInfo> productInfoList = new List<ProductInfo>();
            // Contains on the local array filters package ids inside the query. Ids with no
            // PackageSale row match nothing, and the packages come back in query order, not in
            // Hashtable order.
            List<PackageSale> packageSales = m_CosmeticDC.PackageSales.Where(thePackage => gids.Contains(thePackage.Id)).ToList();
            foreach (var item in packageSales)
            {
                // Single throws if a slot's product has no ProductInfo row or has more than one.
                ProductInfo product1 = m_CosmeticDC.ProductInfos.Where(pinfo => pinfo.ProductId == item.ProductId1).Single();
                ProductInfo product2 = m_CosmeticDC.ProductInfos.Where(pinfo => pinfo.ProductId == item.ProductId2).Single();
                ProductInfo product3 = m_CosmeticDC.ProductInfos.Where(pinfo => pinfo.ProductId == item.ProductId3).Single();
                // Each package adds three entries in slot order 1, 2, 3. A product in several
                // packages appears once per package, so two packages give six entries.
                productInfoList.Add(product1);
                productInfoList.Add(product2);
                productInfoList.Add(product3);
            }

            return productInfoList;
        }

        /// <summary>
        /// 取得快遞計價
        /// </summary>
        /// <param name="weight">包裹重量</param>
        /// <param name="area">送貨區域</param>
        /// <returns>快遞價格</returns>
        public decimal GetDeliveryPriceByWeightAndArea(int weight, string area)
        {
            // The filter needs an exact City match, so only a row stored with the same string is
            // found.
            IQueryable<Postage> postage = m_CosmeticDC.Postages.Where(post => post.City == area);

            // An area with no Postage row is charged 0 rather than raising an error.
            if (postage == null || !postage.Any())
            {
                return 0;
            }
            else
            {
                // Single throws if two rows share the city. The .Value reads below throw if
                // Increament or Under500g is null.
                Postage post = postage.Single();
                // Charge is the city's Under500g plus Increament for each unit of weight past the
                // first, e.g. Under500g 20, Increament 5 and weight 3 gives 5*2+20 = 30.
                // Weight 0 gives Under500g minus one Increament.
                return ( post.Increament.Value * (weight - 1) ) + post.Under500g.Value;
            }
        }

        /// <summary>
        /// 得到運費表
        /// </summary>
        /// <returns>運費清單</returns>
        public List<Postage> GetPostageAll()
        {
            IQueryable<Postage> postageList;
            // The identity Select returns every postage row with no filter.
            postageList = m_CosmeticDC.Postages.Select(post => post);
            return postageList.ToList();
        }

        /// <summary>
        /// 更新運費內容
        /// </summary>
        /// <param name="id">運費id</param>
        /// <param name="under500g">500g運費</param>
        /// <param name="Increament">往上增加</param>
        public void UpdatePostage(string id, string under500g, string Increament)
        {
            Postage post;
            // int.Parse throws FormatException on a non-numeric id, and Single throws when no row
            // has that Id.
            post = m_CosmeticDC.Postages.Where(post1 => post1.Id == int.Parse(id)).Single();
            // decimal.Parse uses the current culture. If the second parse fails, the first value
            // stays assigned on the tracked entity, and a later SubmitChanges on this context
            // would save it.
            post.Under500g = decimal.Parse(under500g);
            post.Increament = decimal.Parse(Increament);
            m_CosmeticDC.SubmitChanges();
        }


        /// <summary>
        /// 取得產品對應標籤
        /// </summary>
        /// <param name="aProduct">產品</param>
        /// <returns>標籤</returns>
        [Obsolete("", true)]
        public List<Tag> GetTagByProduct(Product aProduct)
        {

            // Joins Tag to CommentTag, keeps comment tags whose comment belongs to the product and
            // groups them by TagId. Each group holds one product's uses of one tag.
            var t1 = m_CosmeticDC.Tags.Join(
                m_CosmeticDC.CommentTags,
                theTag => theTag.TagId,
                theCommentTag => theCommentTag.TagId,
                (theTag, theCommentTag) => new { theTag = theTag, theCommentTag = theCommentTag }).Where(
                joined => (joined.theCommentTag.Comment.ProductId == aProduct.ProductId)).GroupBy(
                joined => joined.theCommentTag.TagId,
                joined => joined.theCommentTag);

            List<Tag> tagList = new List<Tag>();
            foreach (var item in t1)
            {
                // Builds new Tag objects rather than returning tracked ones. Counts is the group
                // size, and the name and id come from the group's first element.
                Tag tag = new Tag();
                tag.Counts = item.Count();
                tag.Name = item.ToList()[0].Tag.Name;
                tag.TagId = item.ToList()[0].Tag.TagId;
                tagList.Add(tag);
            }

            // The most used tag comes first, e.g. groups of 5, 2 and 7 give 7, 5, 2.
            List<Tag> aResultList = tagList.OrderByDescending(theTag => theTag.Counts).ToList();

            return aResultList;
        }

        /// <summary>
        /// 確認商品水位
        /// </summary>
        /// <param name="ProductId">ProductId</param>
        /// <returns>true:有庫存;false:無庫存</returns>
        public bool CheckProductStock(Guid ProductId)
        {
            IQueryable<ProductInfo> p;
            p = m_CosmeticDC.ProductInfos.Where(ginfo => ginfo.ProductId == ProductId);
            // A product with no ProductInfo row is reported as out of stock.
            if (p.Count() == 0)
                return false;
            // Single throws if the product has several ProductInfo rows.
            float count = p.Single().在库数量;
            // Any nonzero quantity, negative included, counts as in stock.
            if (count != 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 確認商品的分類是否為該分類名稱的子分類
        /// </summary>
        /// <param name="Pid">商品Id</param>
        /// <param name="CategoryName">分類名稱</param>
        /// <returns>true:屬於該分類;false:不屬於</returns>
        public bool CheckProductCategory(string Pid, string CategoryName)
        {
            string CategoryId;
            // Single throws when the name matches no category or more than one.
            CategoryId = m_CosmeticDC.Categories.Where(category => category.Name == CategoryName)
            .Select(category => category.CategoryId.ToString())
            .Single();

            string BCategoryId;
            BCategoryId = m_CosmeticDC.Products.Where(product => product.ProductId == new Guid(Pid))
                .Select(product => product.ProductCategoryId.ToString())
                .Single();

            List<string> PcategoryIds;
            // Only direct children of the named category are collected. A product filed under that
            // category itself or under a grandchild returns false.
            PcategoryIds = m_CosmeticDC.Categories.Where(cate => cate.SupCategoryId == new Guid(CategoryId))
                .Select(cate => cate.CategoryId.ToString()).ToList();

            // Ids are compared as strings, both produced by Guid.ToString.
            if (PcategoryIds.Contains(BCategoryId))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 依ProductTagId取得ProductTag
        /// </summary>
        /// <param name="aProductTagId">ProductTagId</param>
        /// <returns>ProductTag</returns>
        public ProductTag GetProductTagById(Guid aProductTagId)
        {
            List<ProductTag> ptagList = m_CosmeticDC.ProductTags.Where(theProductTag => theProductTag.ProductTagId == aProductTagId).ToList();
            // A result is returned only for exactly one match. Zero or several matches give null.
            if (ptagList.Count == 1)
            {
                return ptagList[0];
            }

            return null;
        }

        /// <summary>
        /// 依標籤Id取得ProductTag
        /// </summary>
        /// <param name="aTagId">標籤Id</param>
        /// <param name="aProductId">產品Id</param>
        /// <returns>ProductTag</returns>
        public static ProductTag GetProductTagById(Cosmetic.DataAccess.CosmeticORMDataContext m_CosmeticDC, Guid aTagId, Guid aProductId)
        {
            // Looks up the row by the tag and product pair. Duplicate rows for the pair give null,
            // just as no row does.
            List<ProductTag> ptagList = m_CosmeticDC.ProductTags.Where(theProductTag => theProductTag.TagId == aTagId && theProductTag.ProductId == aProductId).ToList();
            if (ptagList.Count == 1)
            {
                return ptagList[0];
            }

            return null;
        }

        /// <summary>
        /// 增加ProductTag該標籤使用次數
        /// </summary>
        /// <param name="aProductTag">ProductTag</param>
        public static void ProductTagAddCount(Cosmetic.DataAccess.CosmeticORMDataContext m_CosmeticDC, ProductTag aProductTag)
        {
            // No null check, so a null argument throws NullReferenceException. LastUseTime uses
            // local time.
            aProductTag.Counts += 1;
            aProductTag.LastUseTime = DateTime.Now;
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 增加Product該標籤使用次數
        /// </summary>
        /// <param name="aTagId">標籤Id</param>
        /// <param name="aProductId">產品Id</param>
        public static void ProductTagAddCount(Cosmetic.DataAccess.CosmeticORMDataContext m_CosmeticDC, Guid aTagId, Guid aProductId)
        {
            // When the lookup gives null, a new row with count 1 is inserted. This includes the
            // case of several existing rows for the pair.
            ProductTag aProductTag = GetProductTagById(m_CosmeticDC, aTagId, aProductId);
            if (null != aProductTag)
            {
                aProductTag.Counts += 1;
                aProductTag.LastUseTime = DateTime.Now;
                m_CosmeticDC.SubmitChanges();
            }
            else
            {
                ProductTag ptag = new ProductTag();
                ptag.Counts = 1;
                // CreateTime and LastUseTime come from separate DateTime.Now calls, so they can
                // differ slightly.
                ptag.CreateTime = DateTime.Now;
                ptag.LastUseTime = DateTime.Now;
                ptag.ProductId = aProductId;
                ptag.ProductTagId = Guid.NewGuid();
                ptag.TagId = aTagId;
                m_CosmeticDC.ProductTags.InsertOnSubmit(ptag);
                m_CosmeticDC.SubmitChanges();              
            }
        }

        /// <summary>
        /// 減少ProductTag該標籤使用次數
        /// </summary>
        /// <param name="aProductTag">ProductTag</param>
        public static void ProductTagMinusCount(Cosmetic.DataAccess.CosmeticORMDataContext m_CosmeticDC, ProductTag aProductTag)
        {
            // A null tag does nothing and submits nothing.
            if (null == aProductTag)
            {
            }
            else
            {
                // A count of exactly 1 deletes the row. Any other count, 0 included, is decreased
                // by one, e.g. 3 becomes 2.
                if (aProductTag.Counts == 1)
                {
                    m_CosmeticDC.ProductTags.DeleteOnSubmit(aProductTag);
                }
                else
                {
                    aProductTag.Counts -= 1;
                }
                m_CosmeticDC.SubmitChanges();
            }
        }

        /// <summary>
        /// 減少ProductTag該標籤使用次數
        /// </summary>
        /// <param name="aTagId">標籤Id</param>
        /// <param name="aProductId">產品Id</param>
        public static void ProductTagMinusCount(Cosmetic.DataAccess.CosmeticORMDataContext m_CosmeticDC, Guid aTagId, Guid aProductId)
        {
            // A failed lookup passes null, so the call changes nothing.
            ProductManager.ProductTagMinusCount(m_CosmeticDC, ProductManager.GetProductTagById(m_CosmeticDC, aTagId, aProductId)); 
        }

        /// <summary>
        /// 取得產品標籤
        /// </summary>
        /// <param name="aProductId">產品Id</param>
        /// <returns>產品標籤</returns>
        public List<ProductTag> GetTagByProduct(Guid aProductId)
        {
            // Rows with a count of zero or less are left out, and the rest are sorted by count
            // with the highest first.
            List<ProductTag> productTagList = m_CosmeticDC.ProductTags.Where(theProductTag => 
                theProductTag.ProductId == aProductId && theProductTag.Counts > 0).OrderByDescending(theProductTag => theProductTag.Counts).ToList();
            return productTagList;
        }

        /// <summary>
        /// 取得所有推薦產品
        /// </summary>
        /// <returns>推薦產品清單</returns>
        public List<RecommendProduct> GetAllRecommendProducts()
        {
            // The identity Select returns every row, whatever its flags.
            return m_CosmeticDC.RecommendProducts.Select(theRecommend => theRecommend).ToList();
        }

        /// <summary>
        /// 推薦產品清單
        /// </summary>
        /// <returns>推薦產品清單</returns>
        public List<RecommendProduct> GetRecommendProducts()
        {
            // Only rows whose Recommend flag equals true are returned. The same pattern selects by
            // Focus and by Point below.
            return m_CosmeticDC.RecommendProducts.Where(theRecommend => theRecommend.Recommend == true).ToList();
        }

        /// <summary>
        /// 焦點產品清單
        /// </summary>
        /// <returns>焦點產品清單</returns>
        public List<RecommendProduct> GetFocusProducts()
        {
            return m_CosmeticDC.RecommendProducts.Where(theRecommend => theRecommend.Focus == true).ToList();
        }

        /// <summary>
        /// 單品
        /// </summary>
        /// <returns>單品清單</returns>
        public List<RecommendProduct> GetPointProducts()
        {
            return m_CosmeticDC.RecommendProducts.Where(theRecommend => theRecommend.Point == true).ToList();
        }

        /// <summary>
        /// 新增推薦產品
        /// </summary>
        /// <param name="aRecommendProduct">推薦產品</param>
        public void AddRecommendProduct(RecommendProduct aRecommendProduct)
        {
            // A product that already has a recommendation row is skipped silently. The caller gets
            // no sign of whether anything was inserted.
            if (m_CosmeticDC.RecommendProducts.Where(theRecommendProduct => theRecommendProduct.ProductId == aRecommendProduct.ProductId).Count() == 0)
            {
                m_CosmeticDC.RecommendProducts.InsertOnSubmit(aRecommendProduct);
                m_CosmeticDC.SubmitChanges();
            }            
        }

        /// <summary>
        /// 刪除推薦產品
        /// </summary>
        /// <param name="aRecommendProductId">推薦產品Id</param>
        public void DeleteRecommendProduct(Guid aRecommendProductId)
        {
            // The lookup uses FirstOrDefault, so the call depends on a row with that id existing.
            m_CosmeticDC.RecommendProducts.DeleteOnSubmit(this.GetRecommendProductById(aRecommendProductId));
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 依Id取得推薦產品
        /// </summary>
        /// <param name="aRecommendProductId">推薦產品Id</param>
        /// <returns>推薦產品</returns>
        public RecommendProduct GetRecommendProductById(Guid aRecommendProductId)
        {
            // Returns null when no row matches, or the first row when several do.
            return m_CosmeticDC.RecommendProducts.Where(theRecommend => theRecommend.RecommendProductId == aRecommendProductId).FirstOrDefault();
        }

        /// <summary>
        /// 依ProductId取得推薦產品
        /// </summary>
        /// <param name="aProductId">產品Id</param>
        /// <returns>推薦產品</returns>
        public RecommendProduct GetRecommendProductByProductId(Guid aProductId)
        {
            // Matches on ProductId, which AddRecommendProduct keeps to one row per product.
            return m_CosmeticDC.RecommendProducts.Where(theRecommend => theRecommend.ProductId == aProductId).FirstOrDefault();
        }

        /// <summary>
        /// 刪除特搜產品
        /// </summary>
        /// <param name="Id">id</param>
        public void DeletePlateJapaneseCosmetic(int Id)
        {
            PlateJapaneseCosmetic theJC;
            // Single throws InvalidOperationException when no row has this Id.
            theJC = m_CosmeticDC.PlateJapaneseCosmetics.Where(theJC1 => theJC1.Id == Id).Single();
            m_CosmeticDC.PlateJapaneseCosmetics.DeleteOnSubmit(theJC);
            m_CosmeticDC.SubmitChanges();
        }
    }
}
