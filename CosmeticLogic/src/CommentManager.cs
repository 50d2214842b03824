/*
 * Reads and writes product comments through the inherited m_CosmeticDC data context and keeps tag
 * counts in step with each comment's space-separated Tag text. Insert stores a comment and then
 * adds its tags through BuildTag. Update has RebuildTag take the old tags' counts off before
 * BuildTag adds the new ones. Delete takes counts off before removing the row. Each tag is counted
 * twice over: once overall in TagManager and once per product through ProductManager. The
 * remaining methods are queries for comments by product (newest first), by tag or all at once,
 * plus category lookups that walk the SupCategoryId chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;
using System.Runtime.CompilerServices;

namespace Cosmetic.Logic
{
    /// <summary>
    /// Methods marked Synchronized lock on this instance, so such calls on one CommentManager run
    /// one at a time; they do not exclude callers working through another instance.
    /// </summary>
    public class CommentManager : LogicBase
    {
        /// <summary>
        /// Tag store used by BuildTag, Delete and RebuildTag; each CommentManager creates its own.
        /// </summary>
        TagManager m_TagManager = new TagManager();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public List<Comment> GetAllCommentByProduct(Product aProduct)
        {
            // GetCommentByProduct already returns a list; ToList copies it, so the caller gets a
            // separate list.
            List<Comment> comments = GetCommentByProduct(aProduct).ToList();
            return comments;
        }

        public void Insert(Comment aComment)
        {
            m_CosmeticDC.Comments.InsertOnSubmit(aComment);
            // The comment is saved first and BuildTag submits its count changes separately, so a
            // failure in BuildTag leaves the comment stored.
            m_CosmeticDC.SubmitChanges();
            // The comment's tags are counted, as Update and Delete take them off again.
            if (aComment.Tag != null) BuildTag(aComment);
        }

        public void InsertBySql(Comment aComment)
        {
            // ExecuteCommand turns each {n} into a command parameter, so the values go in as
            // parameters rather than being written into the text. IsSample is always written as
            // '1'. Unlike Insert, this path raises no tag counts.
            string insertSql = "insert into Comment(CommentId, ProductId, UserId, Content, Score, IsSample, CreateTime, PurchaseChannelsCategoryId, BigCategory) "+
                                             "values({0},{1},{2},{3},{4},'1',{5},{6},{7})";
            m_CosmeticDC.ExecuteCommand(insertSql, aComment.CommentId.ToString(), aComment.ProductId.ToString(), aComment.UserId.ToString(), aComment.Content ?? string.Empty,
                                             aComment.Score.ToString(), aComment.CreateTime.ToString(), aComment.PurchaseChannelsCategoryId.ToString(), aComment.BigCategory.ToString());
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Delete(Comment aComment)
        {
            // Tags are separated by spaces, and RemoveEmptyEntries lets repeated spaces pass; a
            // repeated word is taken off once, as BuildTag counted it once. Counts are lowered
            // before the row is removed, while ProductId is still at hand.
            string[] tagStr = aComment.Tag.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Distinct().ToArray();
            foreach (string onestr in tagStr)
            {
                // The overall count in TagManager and this product's count in ProductManager are
                // each lowered by one for the tag.
                Tag theMinusTag = m_TagManager.GetTagByName(onestr, TagManager.ETagCategory.Product);
                m_TagManager.MinusCount(theMinusTag);
                ProductManager.ProductTagMinusCount(m_CosmeticDC, theMinusTag.TagId, aComment.ProductId);
            }
            m_CosmeticDC.Comments.DeleteOnSubmit(aComment);
            m_CosmeticDC.SubmitChanges();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Update(Comment aComment)
        {
            // BuildTag, reached through RebuildTag, already calls SubmitChanges, and that submit
            // saves the caller's edits to the comment as well.
            RebuildTag(aComment);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 创建一个评论的标签
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void BuildTag(Comment aComment)
        {
            // Example: "dry  oily dry" splits to dry, oily and dry, and Distinct on the next line
            // leaves dry and oily, so each tag counts once per comment. A null Tag throws here,
            // which is why Insert checks for it.
            string[] tagStr = aComment.Tag.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            tagStr = tagStr.Distinct().ToArray();
            foreach (string onestr in tagStr)
            {
                // The Tag returned by TagManager.Insert supplies the TagId that keys the
                // per-product count.
                Tag theAddTag = m_TagManager.Insert(onestr, TagManager.ETagCategory.Product);
                ProductManager.ProductTagAddCount(m_CosmeticDC, theAddTag.TagId, aComment.ProductId);
            }
            m_CosmeticDC.SubmitChanges();
        }

        private void RebuildTag(Comment aComment)
        {
            // Old tags are read from the stored comment (the values loaded before the caller's
            // edit) and their counts are taken off before BuildTag adds the new ones. The counts
            // stay in step only if this order is kept.
            Comment OldComment = m_CosmeticDC.Comments.GetOriginalEntityState(aComment) ?? GetCommentById(aComment.CommentId);
            string[] oldTagStr = OldComment.Tag.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Distinct().ToArray();
            foreach (string onestr in oldTagStr)
            {
                Tag theMinusTag = m_TagManager.GetTagByName(onestr, TagManager.ETagCategory.Product);
                m_TagManager.MinusCount(theMinusTag);
                ProductManager.ProductTagMinusCount(m_CosmeticDC, theMinusTag.TagId, aComment.ProductId);
            }
            // By this point aComment.Tag holds the new value, so only the edited tags are added
            // back.
            BuildTag(aComment);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public Comment GetCommentById(Guid aCommentId)
        {
            // Single throws if no comment has this id.
            return m_CosmeticDC.Comments.Single(theComment => theComment.CommentId == aCommentId);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public List<Comment> GetCommentByProduct(Product aProduct, int Count)
        {
            // The list is newest first, so Take keeps the Count most recent comments. A Count
            // above the total returns them all, and zero or less returns none.
            List<Comment> comments = GetCommentByProduct(aProduct).Take(Count).ToList();
            return comments;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public List<Comment> GetCommentByProduct(Product aProduct)
        {
            List<Comment> comments = GetCommentByProduct(aProduct.ProductId);
            return comments;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public List<Comment> GetCommentByProduct(Guid aProductId)
        {
            List<Comment> comments =
                m_CosmeticDC.Comments.Where(theComment => theComment.ProductId == aProductId).OrderByDescending(theComment => theComment.CreateTime).ToList();
            return comments;
        }

        /// <summary>
        /// 从一个标签得到对应的评论表
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public List<Comment> GetCommentByTag(Tag aTag)
        {

            // The join yields one row per CommentTags link with this TagId, so a comment linked to
            // the tag twice would be returned twice.
            var theHaveTagComment = from theComment in m_CosmeticDC.Comments
                                    join
                                    theCommentTag in m_CosmeticDC.CommentTags
                                    on theComment.CommentId equals theCommentTag.CommentId
                                    where theCommentTag.TagId == aTag.TagId
                                    select theComment;
            return theHaveTagComment.ToList();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public List<Comment> GetAll()
        {
            return m_CosmeticDC.Comments.ToList();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public List<Category> GetBigCategoryList()
        {
            // The top category is found by a Name equal to the enum member's text, and Single
            // requires exactly one such row.
            string TopCategoryString = CategoryManager.ETopCategory.Category_L.ToString();
            Guid supCategory = m_CosmeticDC.Categories.Where(theCategory => theCategory.Name == TopCategoryString).Select(theCategory => theCategory.CategoryId).Single();
            // A category whose SupCategoryId is its own id would also pass the first test, so the
            // second test keeps such a row out of the result.
            IQueryable<Category> AnsCate = m_CosmeticDC.Categories.Where(theBigCategory => theBigCategory.SupCategoryId == supCategory && theBigCategory.CategoryId != theBigCategory.SupCategoryId);
            List<Category> ansList = AnsCate.ToList();
            return ansList;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public Guid GetProductsBigCategory(Guid ProductId)//获取产品大类在数据库的id
        {
            Guid categoryId = m_CosmeticDC.Products.Where(gpt => gpt.ProductId == ProductId).Select(gpt => gpt.ProductCategoryId).Single();
            Guid supCategoryId = m_CosmeticDC.Categories.Where(cates => cates.CategoryId == categoryId).Select(cates => cates.SupCategoryId).Single();
            // Climbs one parent per pass until it reaches a category that is its own parent, and
            // returns that category. Example: the product is in C, C's parent is B, B's parent is
            // A and A's parent is A. The pair starts as C/B, one pass gives B/A and the next gives
            // A/A, so A is returned.
            while (categoryId != supCategoryId)
            {
                // Loads the parent category through the SupCategory link, which gives both its id
                // and its own parent's id in one query.
                Category tempCateg = m_CosmeticDC.Categories.Where(cates => cates.CategoryId == supCategoryId).Select(cates => cates.SupCategory).Single();
                categoryId = tempCateg.CategoryId;
                supCategoryId = tempCateg.SupCategoryId;
            }
            return categoryId;
        }
    }
}
