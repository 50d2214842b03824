/*
 * Provides blog and blog-comment storage and queries over the shared m_CosmeticDC context
 * inherited from LogicBase. Insert and delete calls stage one change and submit right away, so
 * they also commit any other pending changes on that context. Most list queries filter on the
 * Category value or a category id and return the newest blogs first. GetBlogArchies counts blogs
 * per calendar month to build archive labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;

namespace Cosmetic.Logic
{
    public class BlogManager : LogicBase
    {
        public void InsertBlog(Blog aBlog)
        {
            m_CosmeticDC.Blogs.InsertOnSubmit(aBlog);
            m_CosmeticDC.SubmitChanges();
        }

        public void DeleteBlog(Blog aBlog)
        {
            m_CosmeticDC.Blogs.DeleteOnSubmit(aBlog);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// Returns null when no blog has the id; otherwise returns the first match.
        /// </summary>
        public Blog GetBlogById(Guid aBlogId)
        {
            List<Blog> allBlogs = m_CosmeticDC.Blogs.Where(theBlog => theBlog.BlogId == aBlogId).ToList();

            if (allBlogs.Count == 0)
            {
                return null;
            }

            return allBlogs[0];
        }

        public List<Blog> GetAllBlog()
        {
            return m_CosmeticDC.Blogs.ToList();
        }

        /// <summary>
        /// Matches on the date part only, so any time of day on aDate selects that whole day.
        /// </summary>
        public List<Blog> GetBlogByDate(DateTime aDate, Category aCategory)
        {
            return m_CosmeticDC.Blogs.Where(theBlog => theBlog.CreateTime.Date.Equals(aDate.Date) &&
                theBlog.BlogCategory.Equals(aCategory)).OrderByDescending(theBlog => theBlog.CreateTime).ToList();
        }

        /// <summary>
        /// Both bounds are inclusive and are checked against each blog's date at midnight, so a
        /// start value with a time of day leaves out that day's blogs.
        /// </summary>
        public List<Blog> GetBlogByDate(DateTime aStartDate, DateTime anEndDate, Category aCategory)
        {
            return m_CosmeticDC.Blogs.Where(theBlog => aStartDate <= theBlog.CreateTime.Date
             && anEndDate >= theBlog.CreateTime.Date && theBlog.BlogCategory == aCategory).OrderByDescending(theBlog => theBlog.CreateTime).ToList();
        }
        public List<Blog> GetBlogByCategory(Guid aCategoryId, Category aCategory)
        {
            return m_CosmeticDC.Blogs.Where(theBlog => theBlog.CategoryId == aCategoryId && theBlog.BlogCategory == aCategory).OrderByDescending(theBlog => theBlog.CreateTime).ToList();
        }

        public List<Blog> GetBlogByCategory(Guid aCategoryId)
        {
            return m_CosmeticDC.Blogs.Where(theBlog => theBlog.CategoryId == aCategoryId).OrderByDescending(theBlog => theBlog.CreateTime).ToList();
        }

        public List<Blog> GetBlogByBlogCategory(Category aCategory)
        {
            return m_CosmeticDC.Blogs.Where(theBlog => theBlog.BlogCategory == aCategory).OrderByDescending(theBlog => theBlog.CreateTime).ToList();
        }

        /// <summary>
        /// Returns an empty dictionary when the category has no blogs.
        /// </summary>
        public Dictionary<string, DateTime> GetBlogArchies(Category aCategory)
        {
            IOrderedQueryable<Blog> allBlogs = m_CosmeticDC.Blogs.Where(theBlog => theBlog.BlogCategory == aCategory).OrderBy(theBlog => theBlog.CreateTime);

            Dictionary<string, DateTime> archivesKeyValues = new Dictionary<string, DateTime>();

            if (allBlogs.Count() > 0)
            {
                DateTime aStartDate = allBlogs.Min(theBlog => theBlog.CreateTime).Date;
                // Moves back to day 1 of the month: a blog on day 17 gives AddDays(-16).
                aStartDate = aStartDate.AddDays(-aStartDate.Day + 1);

                DateTime anEndDate = DateTime.Today.Date;
                anEndDate = anEndDate.AddDays(-anEndDate.Day + 1);

                // Walks back from the current month to the month of the earliest blog, so entries
                // come out newest first. Months with no blogs still get an entry with a count of
                // 0, and blogs dated after the current month are never counted.
                for (DateTime theDate = anEndDate; theDate >= aStartDate; theDate = theDate.AddMonths(-1))
                {
                    // Each key is unique because it holds a distinct year and month. The count
                    // covers the half-open range from the first of the month up to the first of
                    // the next month, and each month runs its own count query.
                    string key = string.Format("{0}年 {1}月 ({2})", theDate.Year, theDate.Month, 
                        allBlogs.Count(theBlog => theDate <= theBlog.CreateTime && theBlog.CreateTime < theDate.AddMonths(1)));

                    // The value is the first day of that month, for use as a lookup date.
                    archivesKeyValues.Add(key, theDate);
                }
            }

            return archivesKeyValues;
        }

        public void InsertBlogComment(BlogComment aBlogComment)
        {
            m_CosmeticDC.BlogComments.InsertOnSubmit(aBlogComment);
            m_CosmeticDC.SubmitChanges();
        }

        public void DeleteBlogComment(BlogComment aBlogComment)
        {
            m_CosmeticDC.BlogComments.DeleteOnSubmit(aBlogComment);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// Returns null when no comment has the id; otherwise returns the first match.
        /// </summary>
        public BlogComment GetBlogCommentById(Guid aBlogCommentId)
        {
            List<BlogComment> allBlogComments = m_CosmeticDC.BlogComments.Where(theBlogComment => theBlogComment.BlogCommentId == aBlogCommentId).ToList();

            if (allBlogComments.Count == 0)
            {
                return null;
            }

            return allBlogComments[0];
        }
        public List<BlogComment> GetBlogCommentByBlog(Guid aBlogId)
        {
            return m_CosmeticDC.BlogComments.Where(theBlogComment => theBlogComment.BlogId == aBlogId).OrderByDescending(theBlogComment => theBlogComment.CreateTime).ToList();
        }
        

        /// <summary>
        /// Returns the aCount most recent comments from all blogs, or fewer if there are fewer
        /// comments.
        /// </summary>
        public List<BlogComment> GetBlogCommentByCount(int aCount)
        {
            return m_CosmeticDC.BlogComments.OrderByDescending(theBlogComment => theBlogComment.CreateTime).Take(aCount).ToList();
        }
    }
}
