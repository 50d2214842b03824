/*
 * Carries one row that pairs a user's identity fields with one of their orders: user name, email,
 * nickname, order number and order state. Each is a string that is stored and returned unchanged,
 * with no checks.
 */
namespace Cosmetic.Logic
{
    public class EntityUserOrderList
    {
        private string userName;
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }
        private string email;
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }
        private string nickname;
        public string NickName
        {
            get
            {
                return nickname;
            }
            set
            {
                nickname = value;
            }
        }
        /// <summary>
        /// OrderNum is a string, so order numbers sort and compare as text rather than numerically;
        /// null is kept as null.
        /// </summary>
        private string orderNum;
        public string OrderNum
        {
            get
            {
                return orderNum;
            }
            set
            {
                orderNum = value;
            }
        }
        /// <summary>
        /// OrderState is free text: any value, including null or empty, is accepted.
        /// </summary>
        private string orderstate;
        public string OrderState
        {
            get
            {
                return orderstate;
            }
            set
            {
                orderstate = value;
            }
        }
    }
}
