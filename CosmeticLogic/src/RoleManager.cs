/*
 * Maps users to roles, where each role is a Category row stored under the Role top category from
 * CategoryManager and named after an ERole member. UserRole rows link a user id to such a role
 * category id. Role lookups go through GetRoleCategoryByName, which runs CheckRoleCategory to
 * create missing role categories and then retries, so role checks and user listings also work on a
 * database that starts without them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;

namespace Cosmetic.Logic
{
    public class RoleManager : LogicBase
    {
        /// <summary>
        /// Finds the Role top category and inserts the role categories that CheckRoleCategory
        /// creates.
        /// </summary>
        CategoryManager m_CategoryManager = new CategoryManager();

        public void Insert(UserRole aUserRole)
        {
            m_CosmeticDC.UserRoles.InsertOnSubmit(aUserRole);
            m_CosmeticDC.SubmitChanges();
            return;
        }

        public void Delete(UserRole aUserRole)
        {
            m_CosmeticDC.UserRoles.DeleteOnSubmit(aUserRole);
            m_CosmeticDC.SubmitChanges();
            return;
        }

        /// <summary>
        /// Each member name is stored as a role category name, and a new member gets its category
        /// the next time CheckRoleCategory runs.
        /// </summary>
        public enum ERole
        {
            Admin = 0,
            Blog = 1,
            Product = 2
        }
        public Category GetRoleCategoryByName(ERole aRoleCategory)
        {
            List<Category> TheRoleCategoryList;

            Category theRoleTopCategory = m_CategoryManager.GetTopCategryByName(CategoryManager.ETopCategory.Role);
            TheRoleCategoryList = m_CosmeticDC.Categories.Where(theCategory => theCategory.SupCategoryId == theRoleTopCategory.CategoryId && theCategory.Name == aRoleCategory.ToString()).ToList();

            if (TheRoleCategoryList.Count == 0)
            {
                // When the role category is absent, all role categories are created and the lookup
                // runs again, which then finds the newly inserted row.
                CheckRoleCategory();
                return GetRoleCategoryByName(aRoleCategory);
            }
            else
                return TheRoleCategoryList[0];
        }

        public void CheckRoleCategory()
        {
            Category theRoleTopCategory = m_CategoryManager.GetTopCategryByName(CategoryManager.ETopCategory.Role);
            Type theRoleType = typeof(ERole);
            string[] theRoleEnumNames = System.Enum.GetNames(theRoleType);
            foreach (string s in theRoleEnumNames)
            {
                // Enum.GetNames yields Admin, Blog and Product, and each is parsed back so that
                // its ToString matches the stored Name.
                ERole theRoleEnum = (ERole)System.Enum.Parse(typeof(ERole), s);

                List<Category> TheRoleCategoryList = m_CosmeticDC.Categories.Where(theCategory => theCategory.SupCategoryId == theRoleTopCategory.CategoryId && theCategory.Name == theRoleEnum.ToString()).ToList();

                // Only missing roles get a new category, so repeated calls leave existing ones
                // untouched.
                if (TheRoleCategoryList.Count == 0)
                {
                    Category theRoleCategory = new Category();
                    theRoleCategory.Name = s;
                    theRoleCategory.CategoryId = Guid.NewGuid();
                    theRoleCategory.SupCategoryId = theRoleTopCategory.CategoryId;
                    theRoleCategory.CreateTime = DateTime.Now;
                    m_CategoryManager.Insert(theRoleCategory);
                }
            }
        }

        public bool CheckUserRole(User aUser, ERole aRole)
        {
            return CheckUserRole(aUser.UserId, aRole);
        }

        public bool CheckUserRole(Guid aUserId, ERole aRole)
        {
            Category theRoleCategory = GetRoleCategoryByName(aRole);

            // True when at least one link exists, also for a user linked twice to the same role.
            return m_CosmeticDC.UserRoles.Where(theUserRole => theUserRole.UserId == aUserId && theUserRole.RoleCategoryId == theRoleCategory.CategoryId).Count() >= 1;
        }

        public UserRole GetUserRoleById(Guid aUserRoleId)
        {
            List<UserRole> TheUserRoleList = m_CosmeticDC.UserRoles.Where(theUserRole => theUserRole.UserRoleId == aUserRoleId).ToList();
            // Exactly one match is required, so both zero matches and two rows sharing the id give
            // null.
            if (TheUserRoleList.Count == 1)
                return TheUserRoleList[0];
            else
                return null;
        }

        public List<User> GetUserByRole(ERole aRole)
        {
            Category theRoleCategory = GetRoleCategoryByName(aRole);
            // A user linked twice to the same role appears twice in the result, because the join
            // yields one row per matching UserRole.
            return (from theUser in m_CosmeticDC.Users
                    join theUserRole in m_CosmeticDC.UserRoles
                    on theUser.UserId equals theUserRole.UserId
                    where theUserRole.RoleCategoryId == theRoleCategory.CategoryId
                    select theUser).ToList();
        }

        public List<UserRole> GetUserRoleByRole(ERole aRole)
        {
            Category theRoleCategory = GetRoleCategoryByName(aRole);
            return m_CosmeticDC.UserRoles.Where(theUserRole => theUserRole.RoleCategoryId == theRoleCategory.CategoryId).ToList();
        }


        public List<Category> GetAll()
        {
            Category theRoleTopCategory = m_CategoryManager.GetTopCategryByName(CategoryManager.ETopCategory.Role);
            // Keeps direct children of the Role top category and skips any child that has the top
            // category's own name.
            return m_CosmeticDC.Categories.Where(theCategory => theCategory.SupCategoryId == theRoleTopCategory.CategoryId && theCategory.Name != theRoleTopCategory.Name).ToList();
        }
    }
}
