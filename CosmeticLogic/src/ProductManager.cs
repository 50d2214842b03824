/*
 * Stores, updates and looks up products, their fit scores and an ordered new-arrival list through
 * a LINQ to SQL data context. Each write method calls SubmitChanges itself, so its changes are
 * sent to the database before it returns. Insert and Update keep only fit entries whose score is
 * nonzero. Delete removes fits, then comments, then the product row. Lookups by id use Single,
 * which throws when no row or more than one row matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;

namespace Cosmetic.Logic
{
    public partial class ProductManager : LogicBase
    {
        public void Insert(Product aProduct)
        {
            m_CosmeticDC.Products.InsertOnSubmit(aProduct);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// The product is submitted before its fits are added, so if the second SubmitChanges fails
        /// the product stays saved without fits.
        /// </summary>
        public void Insert(Product aProduct, List<ProductFit> aProductFitList)
        {
            m_CosmeticDC.Products.InsertOnSubmit(aProduct);
            m_CosmeticDC.SubmitChanges();

            // Zero scores are dropped; for example, entries scored 0, 3 and 5 add two fit rows.
            aProduct.ProductFits.AddRange(aProductFitList.Where(theProductFit => theProductFit.Score != 0));
            m_CosmeticDC.SubmitChanges();
        }

        //查找所有的 NewArrivalProduct表中Product并关联ProductInfo表 
        public System.Collections.IEnumerable GetNewArrivalProductNew()
        {
            // The inner join leaves out new-arrival rows whose ProductId has no ProductInfo row.
            // The query is deferred and returned as a non-generic IEnumerable of anonymous
            // objects, so it runs only when enumerated.
            var newArrivals = from theNewArrival in m_CosmeticDC.NewArrivalProducts
                      join theProduct in m_CosmeticDC.ProductInfos on theNewArrival.ProductId equals theProduct.ProductId
                      orderby theNewArrival.Sequence
                      select new
                      {
                          Id = theNewArrival.Id,
                          ProductId = theProduct.ProductId,
                          Name = theProduct.Name,
                          Views = theProduct.Views,
                          PicUrl = theProduct.PictureUrl,
                          Sequence = theNewArrival.Sequence,
                          Price = theProduct.网络零售价,
                          Description = theProduct.Description
                      };
            return newArrivals;
        }

        //在NewArrivalProduct插入一串Product
        public void InsertNewArrivalProduct(string ProductId)
        {
            NewArrivalProduct vNewArrivalProduct = new NewArrivalProduct();
            // The Guid constructor throws on a null or badly formatted string, before anything is
            // queried.
            vNewArrivalProduct.ProductId = new Guid(ProductId);
            //如果表中为空赋值为0
            if (m_CosmeticDC.NewArrivalProducts.OrderByDescending(theMax => theMax.Sequence).Count() == 0)
            {
                vNewArrivalProduct.Sequence = 0;
            }
            //如果表中不为空取出最大的值+1
            else
            {
                // The new entry goes after the current highest sequence; for example, sequences 0,
                // 1 and 4 give the new entry 5.
                vNewArrivalProduct.Sequence = m_CosmeticDC.NewArrivalProducts.OrderByDescending(theMax => theMax.Sequence).First().Sequence 
                    + 1;
            }
            m_CosmeticDC.NewArrivalProducts.InsertOnSubmit(vNewArrivalProduct);
            m_CosmeticDC.SubmitChanges();
        }

        ////删除表NewArrivalProduct中ID行数据
        public void DeleteNewArrivalProduct(int Id)
        {
            // Single throws if no new-arrival row has this Id.
            var vNewArrivalProduct = m_CosmeticDC.NewArrivalProducts.Where(theNew => theNew.Id == Id).Single();
            m_CosmeticDC.NewArrivalProducts.DeleteOnSubmit(vNewArrivalProduct);
            //提交操作
            m_CosmeticDC.SubmitChanges();
        }

        //更新表NewArrivalProduct中行 （Sequence，ProductId）数据
        public void UpdateNewArrivalProduct(int Id, int Sequence, Guid ProductId)
        {
            var vNewArrivalProduct = m_CosmeticDC.NewArrivalProducts.Where(theNew => theNew.Id == Id).Single();
            // The given sequence is stored as is, and other rows are not renumbered, so two
            // entries can end up with the same sequence.
            vNewArrivalProduct.Sequence = Sequence;
            vNewArrivalProduct.ProductId = ProductId;
            m_CosmeticDC.SubmitChanges();
        }

        public void Delete(Product aProduct)
        {
            // Fits are deleted and submitted first, before the comments and then the product are
            // removed.
            m_CosmeticDC.ProductFits.DeleteAllOnSubmit(aProduct.ProductFits);
            m_CosmeticDC.SubmitChanges();

            //删除商品对应的所有评论
            List<Comment> vCommentList = aProduct.Comments.ToList();
            foreach (Comment vComment in vCommentList)
            {
                m_CommentManager.Delete(m_CommentManager.GetCommentById(vComment.CommentId));
            }

            m_CosmeticDC.Products.DeleteOnSubmit(aProduct);
            m_CosmeticDC.SubmitChanges();
        }

        public void Update(Product aProduct, List<ProductFit> aProductFitList)
        {
            // Existing fits are queued for deletion and the nonzero-scored new fits are added, and
            // a single SubmitChanges then sends both.
            m_CosmeticDC.ProductFits.DeleteAllOnSubmit(aProduct.ProductFits);

            aProduct.ProductFits.AddRange(aProductFitList.Where(theProductFit => theProductFit.Score != 0));

            m_CosmeticDC.SubmitChanges();
        }

        public bool CheckExists(Brand aBrand, string aProductName)
        {
            return CheckExists(aBrand.BrandId, aProductName);
        }

        public bool CheckExists(Guid aBrandId, string aProductName)
        {
            // True when the given brand already has a product with this exact name.
            var vProductList = m_CosmeticDC.Products.Where(theProduct => theProduct.Name == aProductName &&
                                                                         theProduct.BrandId == aBrandId).ToList();
            return vProductList.Count > 0;
        }

        public bool CheckExists(string aProductCode)
        {
            var vProductList = m_CosmeticDC.Products.Where(theProduct => theProduct.ProductCode == aProductCode ).ToList();
            return vProductList.Count > 0;
        }


        public bool CheckExistes(string Productname)
        {
            // Matches the name across all brands, unlike the brand-scoped checks.
            var vProductList = m_CosmeticDC.Products.Where(theProduct => theProduct.Name == Productname ).ToList();
            return vProductList.Count > 0;
        }

        public bool CheckName(Brand aBrand, string aProductName, Guid aProductId)
        {
            return CheckName(aBrand.BrandId, aProductName, aProductId);
        }

        /// <summary>
        /// The product with aProductId is left out of the match, so a product keeping its own name
        /// returns false. True means another product in the same brand already uses the name.
        /// </summary>
        public bool CheckName(Guid aBrandId, string aProductName, Guid aProductId)
        {
            var vProductList = m_CosmeticDC.Products.Where(theProduct => (theProduct.Name == aProductName &&
                                                                         theProduct.BrandId == aBrandId) &&
                                                                         theProduct.ProductId != aProductId).ToList();
            return vProductList.Count > 0;
        }
        public Product GetProductById(Guid? aProductId)
        {
            // The id is nullable, and Single throws when no product matches.
            return m_CosmeticDC.Products.Single(theProect => theProect.ProductId == aProductId);
        }

        //应别人的要求更产品index里面的commentcount 如果不是产品index请使用这个
        public Product GetProductById1(Guid aProductId)
        {
            var vProduct = m_CosmeticDC.Products.Where(theProduct => theProduct.ProductId == aProductId).Single();
            return vProduct;
        }

        public ProductInfo GetProductByIdes(Guid aProductId)
        {
            return m_CosmeticDC.ProductInfos.Single(theProect => theProect.ProductId == aProductId);
        }

        //应别人的要求更产品index里面的commentcount 如果不是产品index请使用这个
        public ProductInfo GetProductByIdes1(Guid aProductId)
        {
            var vProduct = m_CosmeticDC.ProductInfos.Where(theProduct => theProduct.ProductId == aProductId).Single();
            return vProduct;
        }
        public List<ProductInfo> GetProductByIds(Guid? aProductId)
        {
            // Unlike the Single lookups, this returns a list that may be empty, with the newest
            // CreateTime first.
            var vProductList = m_CosmeticDC.ProductInfos.Where(theProduct =>theProduct.ProductId == aProductId).OrderByDescending(theProduct => theProduct.CreateTime).ToList();
            return vProductList;
        }
    }
}
