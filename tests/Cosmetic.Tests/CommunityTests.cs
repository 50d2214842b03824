/*
 * Integration tests for the community managers: blogs with their comments and monthly archive,
 * forums with admins, topics filtered by state and their posts, and article and help classes with
 * their entries. Each test instance appends its own random tag to names, and creates categories on
 * the fly under the Blog, Topic and TopicState top categories. Rows are written through one
 * manager and usually read back through another. Dates are placed relative to today, or pushed
 * into the future, so that order-based queries return this test's rows first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cosmetic.DataEntity;
using Cosmetic.Logic;
using Xunit;
using TopicState = Cosmetic.Logic.ForumManager.ETopicState;

namespace Cosmetic.Tests
{
    [Collection("shop")]
    public class CommunityTests
    {
        /// <summary>
        /// Eight hex characters from a new GUID. xUnit creates one instance per test, so each test
        /// gets its own tag.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Used here with fresh names, so each call yields a new child of the given top category.
        /// </summary>
        private static Category SubCategory(string name, CategoryManager.ETopCategory top)
        {
            return new CategoryManager().GetSecondCategoryByName(name, top);
        }

        private static Blog NewBlog(Guid categoryId, Category blogCategory, DateTime createTime)
        {
            Blog blog = new Blog { BlogId = Guid.NewGuid(), CategoryId = categoryId, BlogCategoryId = blogCategory.CategoryId, CreateTime = createTime };
            new BlogManager().InsertBlog(blog);
            return blog;
        }

        private static List<Guid> Ids(IEnumerable<Blog> blogs)
        {
            return blogs.Select(b => b.BlogId).ToList();
        }

        [Fact]
        public void H1_Blog_PostsByDateCategoryAndArchive_CommentsNewestFirst()
        {
            Category blogs = SubCategory("H1blog" + tag, CategoryManager.ETopCategory.Blog);
            Category other = SubCategory("H1other" + tag, CategoryManager.ETopCategory.Blog);
            Guid skin = SubCategory("H1skin" + tag, CategoryManager.ETopCategory.Topic).CategoryId;
            Guid hair = SubCategory("H1hair" + tag, CategoryManager.ETopCategory.Topic).CategoryId;
            // The first day of the current month. On the 17th, for example, AddDays(1 − 17) moves
            // back 16 days to the 1st.
            DateTime month = DateTime.Today.AddDays(1 - DateTime.Today.Day);
            // The 4th day of the month two months back. morning and evening fall on it, and later
            // falls in the month after.
            DateTime day = month.AddMonths(-2).AddDays(3);
            Blog morning = NewBlog(skin, blogs, day.AddHours(9));
            Blog evening = NewBlog(hair, blogs, day.AddHours(20));
            Blog later = NewBlog(skin, blogs, month.AddMonths(-1).AddDays(5).AddHours(12));
            Blog elsewhere = NewBlog(skin, other, day.AddHours(12));

            BlogManager manager = new BlogManager();
            // A single date matches the whole calendar day, whatever its hour, with the newest
            // posts first.
            Assert.Equal(new[] { evening.BlogId, morning.BlogId }, Ids(manager.GetBlogByDate(day.AddHours(15), blogs)));
            // The range includes both ends and covers all three posts in blogs.
            Assert.Equal(new[] { later.BlogId, evening.BlogId, morning.BlogId }, Ids(manager.GetBlogByDate(day, month, blogs)));
            Assert.Equal(new[] { evening.BlogId, morning.BlogId }, Ids(manager.GetBlogByDate(day, day, blogs)));
            Assert.Equal(new[] { later.BlogId, morning.BlogId }, Ids(manager.GetBlogByCategory(skin, blogs)));
            // Without a blog category, the topic query also returns elsewhere.
            Assert.Equal(new[] { later.BlogId, elsewhere.BlogId, morning.BlogId }, Ids(manager.GetBlogByCategory(skin)));
            Assert.Equal(new[] { later.BlogId, evening.BlogId, morning.BlogId }, Ids(manager.GetBlogByBlogCategory(blogs)));
            Assert.Equal(later.CreateTime, manager.GetBlogById(later.BlogId).CreateTime);
            // GetAllBlog is unfiltered, so only the four posts in this test's topics are counted.
            Assert.Equal(4, manager.GetAllBlog().Count(b => b.CategoryId == skin || b.CategoryId == hair));

            // One entry per month, from the current month back to the month of the oldest post.
            // Empty months appear with 0. Each value is the first day of its month.
            Dictionary<string, DateTime> archive = manager.GetBlogArchies(blogs);
            // Builds an archive key from the year, month and post count, in the same format as the
            // keys from GetBlogArchies.
            Func<DateTime, int, string> key = (d, n) => string.Format("{0}年 {1}月 ({2})", d.Year, d.Month, n);
            Assert.Equal(new[] { key(month, 0), key(month.AddMonths(-1), 1), key(day, 2) }, archive.Keys.ToArray());
            Assert.Equal(new[] { month, month.AddMonths(-1), month.AddMonths(-2) }, archive.Values.ToArray());

            // The comments are dated tomorrow, so they are the two newest in the database when
            // GetBlogCommentByCount(2) takes the latest comments across all blogs.
            DateTime soon = DateTime.Now.AddDays(1);
            BlogComment first = new BlogComment { BlogCommentId = Guid.NewGuid(), BlogId = morning.BlogId, CreateTime = soon };
            BlogComment second = new BlogComment { BlogCommentId = Guid.NewGuid(), BlogId = morning.BlogId, CreateTime = soon.AddHours(1) };
            new BlogManager().InsertBlogComment(first);
            new BlogManager().InsertBlogComment(second);
            Assert.Equal(new[] { second.BlogCommentId, first.BlogCommentId }, manager.GetBlogCommentByBlog(morning.BlogId).Select(c => c.BlogCommentId));
            Assert.Equal(new[] { second.BlogCommentId, first.BlogCommentId }, manager.GetBlogCommentByCount(2).Select(c => c.BlogCommentId));
            Assert.Equal(morning.BlogId, manager.GetBlogCommentById(first.BlogCommentId).BlogId);

            BlogManager deleter = new BlogManager();
            deleter.DeleteBlogComment(deleter.GetBlogCommentById(first.BlogCommentId));
            // Deletes a comment and a blog, each through the instance that loaded it.
            deleter.DeleteBlog(deleter.GetBlogById(elsewhere.BlogId));
            Assert.Null(new BlogManager().GetBlogCommentById(first.BlogCommentId));
            Assert.Null(new BlogManager().GetBlogById(elsewhere.BlogId));
            Assert.Equal(new[] { second.BlogCommentId }, new BlogManager().GetBlogCommentByBlog(morning.BlogId).Select(c => c.BlogCommentId));
        }

        [Fact]
        public void H1_Blog_EmptyArchive_UnknownIds_NoComments()
        {
            BlogManager manager = new BlogManager();
            // A blog category with no posts gives an empty archive, not a run of empty months.
            Assert.Empty(manager.GetBlogArchies(SubCategory("H1empty" + tag, CategoryManager.ETopCategory.Blog)));
            Assert.Null(manager.GetBlogById(Guid.NewGuid()));
            Assert.Null(manager.GetBlogCommentById(Guid.NewGuid()));
            // Asking for zero comments returns an empty result.
            Assert.Empty(manager.GetBlogCommentByCount(0));
            Assert.Empty(manager.GetBlogCommentByBlog(Guid.NewGuid()));
        }

        [Fact]
        public void H2_Forum_ForumsAdminsTopicsByStateAndPosts()
        {
            ForumManager manager = new ForumManager();
            int before = manager.GetAllForum().Count;
            Forum late = new Forum { ForumId = Guid.NewGuid(), Title = "H2late" + tag, Index = 100000 };
            Forum early = new Forum { ForumId = Guid.NewGuid(), Title = "H2early" + tag };
            manager.InsertForum(late);
            manager.InsertForum(early);
            // early was inserted without an Index and receives the new forum total: with 5 forums
            // beforehand, it gets 7.
            Assert.Equal(before + 2, early.Index);
            List<Guid> order = new ForumManager().GetAllForum().Select(f => f.ForumId).ToList();
            // GetAllForum orders forums by Index, so early comes before late and its Index of
            // 100000.
            Assert.True(order.IndexOf(early.ForumId) >= 0 && order.IndexOf(early.ForumId) < order.IndexOf(late.ForumId));

            User user = new User { UserId = Guid.NewGuid() };
            // The user row is inserted directly with only its id, so admin and topic rows have a
            // user to point to.
            Db.Sql("INSERT INTO [User] (UserId) VALUES (@p0)", user.UserId);
            manager.SetFourmAdmin(early.ForumId, user.UserId);
            // One hour before midnight. The topics are then spaced a minute apart to fix their
            // order.
            DateTime time = DateTime.Today.AddHours(-1);
            Func<TopicState, int, User, Topic> topic = (state, minutes, loaded) =>
            {
                // The page sets the poster's UserId, or the User loaded by another manager.
                Topic t = new Topic { TopicId = Guid.NewGuid(), ForumId = late.ForumId, UserId = user.UserId, Title = "H2" + state + tag,
                    TopicStateCategoryId = manager.GetTopicStateByName(state).CategoryId, CreateTime = time.AddMinutes(minutes), LastUpdateTime = time.AddMinutes(minutes) };
                // closed gets a User entity loaded by another manager; the test expects
                // InsertTopic to accept it.
                if (loaded != null) t.User = loaded;
                // InsertTopic also creates the opening post from the given text, as checked at the
                // first post below.
                new ForumManager().InsertTopic(t, "opening " + state);
                return t;
            };
            Topic normal = topic(TopicState.Normal, 0, null), digest = topic(TopicState.Digest, 1, null),
                closed = topic(TopicState.Close, 2, new ForumManager().GetForumAdmin(early.ForumId).Single());

            ForumManager reader = new ForumManager();
            // Topics come back newest first: closed (+2 min), digest (+1), normal (+0).
            Assert.Equal(new[] { closed.TopicId, digest.TopicId, normal.TopicId }, reader.GetTopicByForum(late.ForumId).Select(t => t.TopicId));
            // Filtering by Normal also returns the digest topic. Digest and Close return only
            // their own topics.
            Assert.Equal(new[] { digest.TopicId, normal.TopicId }, reader.GetTopicByForum(late.ForumId, TopicState.Normal).Select(t => t.TopicId));
            Assert.Equal(new[] { digest.TopicId }, reader.GetTopicByForum(late.ForumId, TopicState.Digest).Select(t => t.TopicId));
            Assert.Equal(new[] { closed.TopicId }, reader.GetTopicByForum(late.ForumId, TopicState.Close).Select(t => t.TopicId));
            Assert.Empty(reader.GetTopicByForum(late.ForumId, TopicState.BoardTop));
            // The Forum overload finds nothing for early, which has no topics.
            Assert.Empty(reader.GetTopicByForum(early));
            List<Guid> digests = reader.GetTopicByState(TopicState.Digest).Select(t => t.TopicId).ToList();
            Assert.Contains(digest.TopicId, digests);
            Assert.DoesNotContain(normal.TopicId, digests);

            Post opening = reader.GetTopicById(normal.TopicId).Posts.Single();
            // The opening post takes its title, user and creation time from the topic, and its
            // content from the text passed to InsertTopic.
            Assert.Equal(new object[] { "opening Normal", normal.Title, user.UserId, normal.CreateTime },
                new object[] { opening.Content, opening.Title, opening.UserId, opening.CreateTime });
            Post reply = new Post { PostId = Guid.NewGuid(), TopicId = normal.TopicId, UserId = user.UserId, Title = "re", Content = "reply",
                CreateTime = DateTime.Now, LastUpdateTime = DateTime.Now };
            new ForumManager().InsertPost(reply);
            Assert.Equal("reply", new ForumManager().GetPostById(reply.PostId).Content);
            Assert.Equal(2, new ForumManager().GetAllPost().Count(p => p.TopicId == normal.TopicId));

            manager.SetFourmAdmin(late.ForumId, user.UserId);
            // Setting the same admin a second time, even through another manager, leaves a single
            // admin entry.
            new ForumManager().SetFourmAdmin(late.ForumId, user.UserId);
            Assert.True(new ForumManager().CheckForumAdmin(late.ForumId, user.UserId));
            Assert.Equal(new[] { user.UserId }, new ForumManager().GetForumAdmin(late.ForumId).Select(u => u.UserId));
            // Removal goes by the ForumAdminId row id, not by the user.
            new ForumManager().RemoveFourmAdmin(new ForumManager().GetForumById(late.ForumId).ForumAdmins.Single().ForumAdminId);
            Assert.False(new ForumManager().CheckForumAdmin(late.ForumId, user.UserId));

            ForumManager deleter = new ForumManager();
            deleter.DeletePost(deleter.GetPostById(reply.PostId));
            deleter.DeleteTopic(deleter.GetTopicById(closed.TopicId));
            Assert.Equal(new[] { digest.TopicId, normal.TopicId }, new ForumManager().GetTopicByForum(late.ForumId).Select(t => t.TopicId));
            // Deleting closed also removes its opening post. The two opening posts of normal and
            // digest remain, since the reply was deleted.
            Assert.Equal(2, new ForumManager().GetAllPost().Count(p => p.TopicId == normal.TopicId || p.TopicId == digest.TopicId));
            // The admin is added again so that the checks below show DeleteForum also removes the
            // admin rows.
            new ForumManager().SetFourmAdmin(late.ForumId, user.UserId);
            // Deleting the forum removes its topics, their posts and its admins.
            new ForumManager().DeleteForum(late.ForumId);
            ForumManager after = new ForumManager();
            Assert.DoesNotContain(after.GetAllForum(), f => f.ForumId == late.ForumId);
            Assert.Empty(after.GetTopicByForum(late.ForumId));
            Assert.DoesNotContain(after.GetAllPost(), p => p.TopicId == normal.TopicId || p.TopicId == digest.TopicId);
            Assert.False(after.CheckForumAdmin(late.ForumId, user.UserId));
        }

        [Fact]
        public void H2_Forum_DuplicateTitle_UnknownIds_StateCategories()
        {
            ForumManager manager = new ForumManager();
            Forum forum = new Forum { ForumId = Guid.NewGuid(), Title = "H2dup" + tag };
            manager.InsertForum(forum);
            int count = new ForumManager().GetAllForum().Count;
            Guid duplicateId = Guid.NewGuid();
            // A second forum with an existing title is not stored. The forum count stays the same,
            // and its id cannot be found.
            new ForumManager().InsertForum(new Forum { ForumId = duplicateId, Title = "H2dup" + tag });
            Assert.True(new ForumManager().ForumExist("H2dup" + tag));
            Assert.False(new ForumManager().ForumExist("H2none" + tag));
            Assert.Equal(count, new ForumManager().GetAllForum().Count);

            Assert.Throws<InvalidOperationException>(() => new ForumManager().GetForumById(duplicateId));
            // Each lookup or update on an unknown id throws InvalidOperationException.
            // CheckForumAdmin returns false instead.
            Assert.Throws<InvalidOperationException>(() => new ForumManager().DeleteForum(Guid.NewGuid()));
            Assert.Throws<InvalidOperationException>(() => new ForumManager().GetTopicById(Guid.NewGuid()));
            Assert.Throws<InvalidOperationException>(() => new ForumManager().GetPostById(Guid.NewGuid()));
            Assert.Throws<InvalidOperationException>(() => new ForumManager().SetFourmAdmin(Guid.NewGuid(), Guid.NewGuid()));
            Assert.False(new ForumManager().CheckForumAdmin(forum.ForumId, Guid.NewGuid()));
            // Removing an unknown admin id does not throw.
            new ForumManager().RemoveFourmAdmin(Guid.NewGuid());

            Category topicState = new CategoryManager().GetTopCategryByName(CategoryManager.ETopCategory.TopicState);
            manager.CheckTopicStateCategory();
            // A second call adds nothing: the states below match the enum names exactly, with no
            // duplicates.
            manager.CheckTopicStateCategory();
            List<Category> states = new CategoryManager().GetSubCateogoriesBySupCategory(topicState.CategoryId);
            Assert.Equal(Enum.GetNames(typeof(TopicState)).OrderBy(n => n), states.Select(c => c.Name).OrderBy(n => n));
            Category close = manager.GetTopicStateByName(TopicState.Close);
            Assert.Equal(new object[] { "Close", topicState.CategoryId }, new object[] { close.Name, close.SupCategoryId });
        }

        [Fact]
        public void H3_HelpAndArticles_ClassesWithTheirArticles()
        {
            articleclassManger classes = new articleclassManger();
            articleclass news = new articleclass { name = "H3news" + tag };
            classes.Insert(news);
            helpclass delivery = new helpclass { classname = "H3delivery" + tag };
            classes.Inserts(delivery);
            // Insert fills in the database-generated ids of both class kinds.
            Assert.True(news.id > 0 && delivery.id > 0);

            articleManger articles = new articleManger();
            // The articles are dated a year ahead, so they are the newest ones and lead the lists
            // that are not filtered by class.
            DateTime start = DateTime.Now.AddYears(1);
            List<article> written = Enumerable.Range(0, 7).Select(i => new article { classid = news.id, tilte = "H3a" + i + tag, contents = "text " + i,
                createTime = start.AddMinutes(i), count = i }).ToList();
            written.ForEach(a => new articleManger().Insert(a));
            // Article ids in reverse creation order, newest first, which is the order every list
            // below is checked against.
            int[] newest = written.Select(a => a.id).Reverse().ToArray();
            Assert.Equal(newest, articles.GetAlls(news.id).Cast<article>().Select(a => a.id));
            // GetAlls01 returns the first six; GetALL1 returns the first five across all classes.
            Assert.Equal(newest.Take(6), articles.GetAlls01(news.id).Cast<article>().Select(a => a.id));
            Assert.Equal(newest.Take(5), articles.GetALL1().Cast<article>().Select(a => a.id));
            Assert.Equal(newest, articles.getall1().Take(7).Select(a => a.id));
            // GetAll returns joined rows of an unnamed type. Repo.Field reads them by member name,
            // and the class name picks out this test's rows.
            object[] joined = articles.GetAll().Cast<object>().Where(r => Equals(Repo.Field(r, "name"), news.name)).ToArray();
            Assert.Equal(newest, joined.Select(r => (int)Repo.Field(r, "id")));
            Assert.Equal(new object[] { "text 6", 6 }, new[] { Repo.Field(joined[0], "contents"), Repo.Field(joined[0], "count") });
            Assert.Equal("H3a3" + tag, articles.GetProductById(written[3].id).tilte);
            DataRow row = articleManger.GetProductInfoByIds(written[3].id).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { news.id, "text 3", "H3a3" + tag, 3 }, new[] { row["classid"], row["contents"], row["tilte"], row["count"] });
            // The stored time may differ slightly, so the comparison allows 10 ms.
            Assert.Equal(written[3].createTime, (DateTime)row["createTime"], TimeSpan.FromMilliseconds(10));

            help first = new help { classid = delivery.id, title = "H3h1" + tag, contents = "by post" };
            help second = new help { classid = delivery.id, title = "H3h2" + tag, contents = "by courier" };
            articles.inserts(first);
            new articleManger().inserts(second);
            Assert.Equal(new[] { first.id, second.id }, articles.GetSubCateogoriesBySupCategory(delivery).Select(h => h.id).OrderBy(i => i));
            Assert.Equal("by courier", new articleManger().GetProductByIdhelp(second.id).contents);
            // GetAllhelp rows carry the help class's classname under the member "name".
            object helpRow = new articleManger().GetAllhelp().Cast<object>().Single(r => (int)Repo.Field(r, "id") == first.id);
            Assert.Equal(new object[] { delivery.classname, first.title, "by post" }, new[] { Repo.Field(helpRow, "name"), Repo.Field(helpRow, "title"), Repo.Field(helpRow, "contents") });

            Assert.Contains(classes.GetAll(), c => c.id == news.id && c.name == news.name);
            Assert.Contains(classes.getallhelpclass(), c => c.id == delivery.id && c.classname == delivery.classname);
            Assert.Equal(news.name, new articleclassManger().GetProductById(news.id).name);
            Assert.Equal(delivery.classname, new articleclassManger().GetProductByIdclass(delivery.id).classname);
            Assert.Equal(news.name, articleclassManger.GetProductInfoByIds(news.id).Rows[0]["name"]);
            Assert.Equal(delivery.classname, articleclassManger.GetProductInfoByIds0(delivery.id).Rows[0]["classname"]);

            articleManger deleter = new articleManger();
            deleter.deletes(deleter.GetProductByIdhelp(first.id));
            // Deleting the newest article drops the first id from GetAlls.
            deleter.Delete(deleter.GetProductById(written[6].id));
            Assert.Equal(new[] { second.id }, new articleManger().GetSubCateogoriesBySupCategory(delivery.id).Select(h => h.id));
            Assert.Equal(newest.Skip(1), new articleManger().GetAlls(news.id).Cast<article>().Select(a => a.id));
            articleclassManger classDeleter = new articleclassManger();
            // The two class kinds are deleted through their own methods, Deltes and Delete.
            classDeleter.Deltes(classDeleter.GetProductByIdclass(delivery.id));
            classDeleter.Delete(classDeleter.GetProductById(news.id));
            Assert.DoesNotContain(new articleclassManger().GetAll(), c => c.id == news.id);
            Assert.DoesNotContain(new articleclassManger().getallhelpclass(), c => c.id == delivery.id);
        }

        [Fact]
        public void H3_HelpAndArticles_UnknownIds_Orphans_NullClass()
        {
            articleManger articles = new articleManger();
            articleclassManger classes = new articleclassManger();
            Assert.Throws<InvalidOperationException>(() => articles.GetProductById(-1));
            Assert.Throws<InvalidOperationException>(() => articles.GetProductByIdhelp(-1));
            Assert.Throws<InvalidOperationException>(() => classes.GetProductById(-1));
            // Unknown ids, and a null class id, throw here, while the static table queries below
            // return zero rows.
            Assert.Throws<InvalidOperationException>(() => classes.GetProductByIdclass(null));
            Assert.Equal(0, articleManger.GetProductInfoByIds(-1).Rows.Count);
            Assert.Equal(0, articleclassManger.GetProductInfoByIds(-1).Rows.Count);
            Assert.Equal(0, articleclassManger.GetProductInfoByIds0(-1).Rows.Count);
            // A null helpclass gives null rather than an empty list.
            Assert.Null(articles.GetSubCateogoriesBySupCategory((helpclass)null));

            // Both rows point to class −5, which does not exist.
            article orphan = new article { classid = -5, tilte = "H3orphan" + tag, createTime = DateTime.Now, count = 0 };
            help lost = new help { classid = -5, title = "H3lost" + tag };
            articles.Insert(orphan);
            articles.inserts(lost);
            // GetAlls filters by class id only, so the orphan article is still found.
            Assert.Contains(new articleManger().GetAlls(-5).Cast<article>(), a => a.id == orphan.id);
            // The joined lists leave out rows whose class does not exist.
            Assert.DoesNotContain(new articleManger().GetAll().Cast<object>(), r => (int)Repo.Field(r, "id") == orphan.id);
            Assert.DoesNotContain(new articleManger().GetAllhelp().Cast<object>(), r => (int)Repo.Field(r, "id") == lost.id);
        }
    }
}
