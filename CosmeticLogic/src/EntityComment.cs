/*
 * Carries one comment with its product's name and picture as five string properties over private
 * fields, with no checks, so each value is exactly what the filler wrote.
 */
namespace Cosmetic.Logic
{
    /// <summary>
    /// One comment of a user with its product's name and picture, as ProductManager.GetAllCommentByUserId fills it.
    /// </summary>
    public class EntityComment
    {
        /// <summary>
        /// Every field stays null until set, so an unfilled property reads as null, not as an empty
        /// string.
        /// </summary>
        private string productId;
        public string ProductId
        {
            get
            {
                return productId;
            }
            set
            {
                productId = value;
            }
        }

        /// <summary>
        /// CreateTime is text rather than a DateTime, so it sorts and compares as a string, not by
        /// date, and its format is whatever the filler wrote.
        /// </summary>
        private string createTime;
        public string CreateTime
        {
            get
            {
                return createTime;
            }
            set
            {
                createTime = value;
            }
        }

        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        private string pictureUrl;
        public string PictureUrl
        {
            get
            {
                return pictureUrl;
            }
            set
            {
                pictureUrl = value;
            }
        }

        private string content;
        public string Content
        {
            get
            {
                return content;
            }
            set
            {
                content = value;
            }
        }
    }
}
