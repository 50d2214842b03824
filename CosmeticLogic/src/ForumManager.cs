/*
 * Manages forums, their administrators, topics and posts through the m_CosmeticDC data context
 * inherited from LogicBase, queuing inserts and deletes and then calling SubmitChanges to write
 * them. Deletes are cascaded by hand: a forum's posts, topics and admin rows are queued along with
 * the forum itself, and a topic's posts are committed before the topic. Topic states are not
 * stored as enum values but as child categories of the TopicState top category, matched by the
 * enum member's name. GetTopicStateByName creates missing state categories through
 * CheckTopicStateCategory on first use, and every state-filtered topic query goes through it.
 */
using Cosmetic.DataEntity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cosmetic.Logic
{
    /// <summary>
    /// 对论坛操作的逻辑
    /// </summary>
    public class ForumManager:LogicBase
    {
        /// <summary>
        /// Used only to find the TopicState top category and to insert missing topic state
        /// categories under it.
        /// </summary>
        private CategoryManager m_CategoryManager = new CategoryManager();
        #region Forum
        /// <summary>
        /// 插入论坛
        /// </summary>
        /// <param name="aForum"></param>
        public void InsertForum(Forum aForum)
        {
            // A forum whose title already exists is silently skipped: nothing is inserted and no
            // error is raised.
            if (this.ForumExist(aForum.Title)) return;
            // An Index of 0 means "not set", so the forum goes after the current ones, e.g. with 3
            // forums stored it gets Index 4.
            if (aForum.Index == 0) aForum.Index = this.GetAllForum().Count + 1;
            m_CosmeticDC.Forums.InsertOnSubmit(aForum);
            m_CosmeticDC.SubmitChanges();
        }


        /// <summary>
        /// 删除论坛
        /// </summary>
        /// <param name="aForum">要删除的论坛</param>
        public void DeleteForum(Forum aForum)
        {
            /// 查出数据Post
            List<Post> posts = (from thePost in m_CosmeticDC.Posts
                                join theTopic in m_CosmeticDC.Topics on thePost.TopicId equals theTopic.TopicId
                                where theTopic.ForumId == aForum.ForumId
                                select thePost).ToList();
            /// 删除查出的数据
            m_CosmeticDC.Posts.DeleteAllOnSubmit(posts);
            // The posts queued above are found through a join on Topics, so the forum's topics are
            // queued after their posts.
            m_CosmeticDC.Topics.DeleteAllOnSubmit(aForum.Topics);
            // Admin rows point at the forum, so they are removed in the same batch as the forum.
            m_CosmeticDC.ForumAdmins.DeleteAllOnSubmit(aForum.ForumAdmins);
            m_CosmeticDC.Forums.DeleteOnSubmit(aForum);
            // One SubmitChanges writes all queued posts, topics, admin rows and the forum
            // together.
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 通过Id删除
        /// </summary>
        /// <param name="aForumId"></param>
        public void DeleteForum(Guid aForumId)
        {
            // GetForumById throws when no forum has this id, so nothing is deleted in that case.
            this.DeleteForum(this.GetForumById(aForumId));
        }

        /// <summary>
        /// 根据ID获得论坛
        /// </summary>
        /// <param name="aForumId">论坛Id</param>
        /// <returns></returns>
        public Forum GetForumById(Guid aForumId)
        {
            // Single throws if no forum or more than one forum matches the id.
            return m_CosmeticDC.Forums.Single(theForum => theForum.ForumId == aForumId);
        }

        /// <summary>
        /// 获得所有论坛
        /// </summary>
        /// <returns></returns>
        public List<Forum> GetAllForum()
        {
            // Ordered by Index ascending, which is the order set by InsertForum.
            return (from theForum in m_CosmeticDC.Forums
                    orderby theForum.Index
                    select theForum).ToList();
        }

        /// <summary>
        /// 判断论坛名是否已经存在 
        /// </summary>
        /// <param name="aForumTitle"></param>
        /// <returns></returns>
        public bool ForumExist(string aForumTitle)
        {
            List<Forum> theTempForumLists = (from theForum in m_CosmeticDC.Forums where theForum.Title.Equals(aForumTitle) select theForum).ToList();
            // True when one or more forums have exactly this title.
            return ! (0 == theTempForumLists.Count);
        }
        #endregion
        #region ForumAdmin

        /// <summary>
        /// 查看某用户是不是某板块管理员
        /// </summary>
        /// <param name="aForumId"></param>
        /// <param name="aUserId"></param>
        /// <returns></returns>
        public bool CheckForumAdmin(Guid aForumId,Guid aUserId)
        {
            List<ForumAdmin> theTempForumAdmin = (from theForumAdmin in m_CosmeticDC.ForumAdmins
                           where theForumAdmin.UserId == aUserId && theForumAdmin.ForumId == aForumId
                           select theForumAdmin).ToList();
            // Only exactly one matching row counts as admin; zero rows, or two or more, give
            // false.
            return theTempForumAdmin.Count == 1;
        }

        /// <summary>
        /// 设置指定论坛的管理员
        /// </summary>
        /// <param name="aForumId"></param>
        /// <param name="UserId"></param>
        public void SetFourmAdmin(Guid aForumId, Guid aUserId)
        {
            /// 已经是该论坛管理员则不再设置
            if (this.CheckForumAdmin(aForumId,aUserId)) return;

            // Throws through Single if the forum does not exist.
            Forum theTempForum = this.GetForumById(aForumId);
            // Adding through the tracked forum's ForumAdmins collection lets SubmitChanges insert
            // the new row without a separate InsertOnSubmit.
            theTempForum.ForumAdmins.Add(new ForumAdmin()
            {
                ForumAdminId = Guid.NewGuid(),
                CreateTime = DateTime.Now,
                UserId = aUserId,
                ForumId = aForumId
            });
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 撤销管理员
        /// </summary>
        /// <param name="aForumAdminId"></param>
        public void RemoveFourmAdmin(Guid aForumAdminId)
        {
            List<ForumAdmin> theTempForumAdmin = (from theForumAdmin in m_CosmeticDC.ForumAdmins
                                                  where theForumAdmin.ForumAdminId == aForumAdminId
                                                  select theForumAdmin).ToList();
            // An unknown id (or more than one match) returns without deleting anything.
            if (theTempForumAdmin.Count != 1) return;
            m_CosmeticDC.ForumAdmins.DeleteOnSubmit(theTempForumAdmin[0]);
            m_CosmeticDC.SubmitChanges();
        }
        
        /// <summary>
        /// 获得指定论坛的所有管理员
        /// </summary>
        /// <param name="aForumId"></param>
        /// <returns></returns>
        public List<User> GetForumAdmin(Guid aForumId)
        {
            // Joins users to admin rows for the forum; a user with two admin rows for it appears
            // twice.
            return (from theUser in m_CosmeticDC.Users
                    join theForumAdmin in m_CosmeticDC.ForumAdmins on theUser.UserId equals theForumAdmin.UserId
                    where theForumAdmin.ForumId == aForumId
                    select theUser).ToList();
        }
        /// <summary>
        /// 获得论坛所有管理员
        /// </summary>
        /// <param name="aForum"></param>
        /// <returns></returns>
        public List<User> GetForumAdmin(Forum aForum)
        {
            return this.GetForumAdmin(aForum.ForumId);
        }
        #endregion
        #region Topic
        /// <summary>
        /// 插入主题
        /// </summary>
        /// <param name="aTopic"></param>
        public void InsertTopic(Topic aTopic)
        {
            m_CosmeticDC.Topics.InsertOnSubmit(aTopic);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 插入主题
        /// </summary>
        /// <param name="aTopic">主题</param>
        public void InsertTopic(Topic aTopic,string aContent)
        {
            // Builds the topic's first post by copying the topic's title, times, user and TopicId,
            // with the given text as content.
            Post theTempPost = new Post();
            theTempPost.Content = aContent;
            theTempPost.CreateTime = aTopic.CreateTime;
            theTempPost.LastUpdateTime = aTopic.LastUpdateTime;
            theTempPost.PostId = Guid.NewGuid();
            theTempPost.Title = aTopic.Title;
            // Copies TopicId as it is now, so the caller sets it before this call.
            theTempPost.TopicId = aTopic.TopicId;
            theTempPost.UserId = aTopic.UserId;
            // A User loaded by another manager is read again here, so that it is not inserted as new.
            if (aTopic.User != null) aTopic.User = m_CosmeticDC.Users.Single(theUser => theUser.UserId == aTopic.UserId);
            // Attaching the post to the topic's Posts collection makes the single SubmitChanges
            // below insert topic and post together.
            aTopic.Posts.Add(theTempPost);
            m_CosmeticDC.Topics.InsertOnSubmit(aTopic);            
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 删除主题
        /// </summary>
        /// <param name="aTopic">主题</param>
        public void DeleteTopic(Topic aTopic)
        {
            // Posts are deleted and committed first, then the topic in a second commit; they are
            // not one unit, so if the second commit fails the posts are already gone.
            m_CosmeticDC.Posts.DeleteAllOnSubmit(aTopic.Posts);
            m_CosmeticDC.SubmitChanges();
            m_CosmeticDC.Topics.DeleteOnSubmit(aTopic);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 获得某论坛的所有主题
        /// </summary>
        /// <param name="aForum">论坛</param>
        /// <returns></returns>
        public List<Topic> GetTopicByForum(Forum aForum)
        {
            return this.GetTopicByForum(aForum.ForumId);
        }

        /// <summary>
        /// 获得指定论坛的所有主题
        /// </summary>
        /// <param name="aForumId"></param>
        /// <returns></returns>
        public List<Topic> GetTopicByForum(Guid aForumId)
        {
            // Newest topics first, as in the other topic queries.
            return (from theTopic in m_CosmeticDC.Topics
                    where theTopic.ForumId == aForumId
                    orderby theTopic.CreateTime descending
                    select theTopic).ToList();
        }
        /// <summary>
        /// 获得指定论坛指定类型的主题
        /// </summary>
        public List<Topic> GetTopicByForum(Guid aForumId,ETopicState aTopicState)
        {
            // Digest, BoardTop, ForumTop and Close fall through to an exact-state query below;
            // Normal and any other value go to the default branch.
            switch (aTopicState)
            {
                case ForumManager.ETopicState.Digest:
                case ForumManager.ETopicState.BoardTop:
                case ForumManager.ETopicState.ForumTop:
                case ForumManager.ETopicState.Close:
                    break;
                default:
                    // The default view combines Normal and Digest topics, e.g. asking for Normal
                    // also returns Digest topics, while asking for Digest returns only Digest
                    // ones.
                    return (from theTopic in m_CosmeticDC.Topics
                            where (theTopic.TopicStateCategoryId == this.GetTopicStateByName(ETopicState.Normal).CategoryId
                                   || theTopic.TopicStateCategoryId == this.GetTopicStateByName(ETopicState.Digest).CategoryId)
                                   && theTopic.ForumId == aForumId
                            orderby theTopic.CreateTime descending
                            select theTopic).ToList();
            }
            // Exact-state filter for the four explicit states, limited to the given forum.
            return (from theTopic in m_CosmeticDC.Topics
                    where theTopic.TopicStateCategoryId == this.GetTopicStateByName(aTopicState).CategoryId
                          && theTopic.ForumId == aForumId
                    orderby theTopic.CreateTime descending
                    select theTopic).ToList();
        }
        /// <summary>
        /// 根据Id获得主题
        /// </summary>
        /// <param name="aTopicId">主题Id</param>
        /// <returns></returns>
        public Topic GetTopicById(Guid aTopicId)
        {
            // Single throws if no topic or more than one topic matches the id.
            return m_CosmeticDC.Topics.Single(theTopic => theTopic.TopicId == aTopicId);
        }

        /// <summary>
        /// 获得所有主题
        /// </summary>
        /// <returns></returns>
        public List<Topic> GetAllTopic()
        {
            return (from theTopic in m_CosmeticDC.Topics orderby theTopic.CreateTime descending
                    select theTopic).ToList();
        }
        
        /// <summary>
        /// 获得主题状态Category
        /// </summary>
        /// <param name="aTopicState"></param>
        /// <returns></returns>
        public Category GetTopicStateByName(ETopicState aTopicState)
        {
            Category theTopicStateTopCategory = m_CategoryManager.GetTopCategryByName(CategoryManager.ETopCategory.TopicState);
            // State categories are children of the TopicState top category whose Name equals the
            // enum member's name, e.g. "ForumTop".
            List<Category> theTempTopicState = (from theCategory in m_CosmeticDC.Categories
                                                where theCategory.SupCategoryId == theTopicStateTopCategory.CategoryId
                                                && theCategory.Name == aTopicState.ToString()
                                                select theCategory).ToList();
            /// 不存在时先补齐主题状态分类，再重新获取
            if (theTempTopicState.Count == 0)
            {
                // When the state category is missing, all missing state categories are inserted
                // and the lookup is run again.
                this.CheckTopicStateCategory();
                return this.GetTopicStateByName(aTopicState);
            }
            // If several categories share the name, the first one returned is used.
            return theTempTopicState[0];
        }
        /// <summary>
        /// 检查主题状态对应的分类是不是已经存在，不存在则需要插入
        /// </summary>
        public void CheckTopicStateCategory()
        {
            // Walks every ETopicState member name and inserts a category for each one not yet
            // under the TopicState top category, so existing ones are left alone.
            Category theTopicStateTopCategory = m_CategoryManager.GetTopCategryByName(CategoryManager.ETopCategory.TopicState);
            Type aEnumType = typeof(ETopicState);
            string[] theTopicStates = Enum.GetNames(aEnumType);
            foreach (string aTopicState in theTopicStates)
            {
                // Parsing and then calling ToString gives back the same member name, so the query
                // matches on the name as written in the enum.
                ETopicState theTopicStateCategoyEnum = (ETopicState)Enum.Parse(typeof(ETopicState), aTopicState);
                List<Category> theTempTopicState = (from theCategory in m_CosmeticDC.Categories
                                                    where theCategory.SupCategoryId == theTopicStateTopCategory.CategoryId
                                                    && theCategory.Name == theTopicStateCategoyEnum.ToString()
                                                    select theCategory).ToList();
                if (theTempTopicState.Count == 0)
                {
                    Category theNewCategroy = new Category();
                    // The stored Name is the enum member name, which is what GetTopicStateByName
                    // matches on; renaming an enum member makes its old category no longer match.
                    theNewCategroy.Name = aTopicState;
                    theNewCategroy.CategoryId = Guid.NewGuid();
                    theNewCategroy.SupCategoryId = theTopicStateTopCategory.CategoryId;
                    theNewCategroy.CreateTime = DateTime.Now;
                    // Each missing state is inserted by its own call to CategoryManager.Insert.
                    m_CategoryManager.Insert(theNewCategroy);
                }
            }
        }

        /// <summary>
        /// 获取某状态的所有主题
        /// </summary>
        /// <param name="aTopicState"></param>
        /// <returns></returns>
        public List<Topic> GetTopicByState(ETopicState aTopicState)
        {
            // Unlike GetTopicByForum, this covers topics from all forums, newest first.
            return (from theTopic in m_CosmeticDC.Topics
                    where theTopic.TopicStateCategoryId == this.GetTopicStateByName(aTopicState).CategoryId
                    orderby theTopic.CreateTime descending
                    select theTopic).ToList();
        }
        #endregion
        #region Post
        /// <summary>
        /// 插入贴子
        /// </summary>
        /// <param name="aPost"></param>
        public void InsertPost(Post aPost)
        {
            m_CosmeticDC.Posts.InsertOnSubmit(aPost);
            m_CosmeticDC.SubmitChanges();
        }
        /// <summary>
        /// 删除贴子
        /// </summary>
        /// <param name="aPost">贴子</param>
        public void DeletePost(Post aPost)
        {
            // Only this post is removed; its topic stays, even if this was its first post.
            m_CosmeticDC.Posts.DeleteOnSubmit(aPost);
            m_CosmeticDC.SubmitChanges();
        }

        /// <summary>
        /// 根据ID获得贴子
        /// </summary>
        /// <param name="aPostId">贴子ID</param>
        /// <returns></returns>
        public Post GetPostById(Guid aPostId)
        {
            // Single throws if no post or more than one post matches the id.
            return m_CosmeticDC.Posts.Single(thePost => thePost.PostId == aPostId);
        }

        /// <summary>
        /// 获得所有贴子
        /// </summary>
        /// <returns></returns>
        public List<Post> GetAllPost()
        {
            // Returns every post with no ordering applied.
            return (from thePost in m_CosmeticDC.Posts
                    select thePost).ToList();
        }
        #endregion
        /// <summary>
        /// 统一主题状态的枚举
        /// </summary>
        public enum ETopicState
        {
            /// <summary>
            /// 正常
            /// </summary>
            Normal,
            /// <summary>
            /// 精华
            /// </summary>
            Digest,
            /// <summary>
            /// 置顶
            /// </summary>
            BoardTop,
            /// <summary>
            /// 论坛置顶
            /// </summary>
            ForumTop,
            /// <summary>
            /// 关闭
            /// </summary>
            Close
        }
    }
}
