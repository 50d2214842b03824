/*
 * Reads and writes Activity rows through the m_CosmeticDC data context inherited from LogicBase.
 * Insert and Delete queue one change and submit it at once. Each query method builds a LINQ query
 * over Activities and turns it into a list. The state filters compare today's date with each row's
 * EndDate, and the category filters keep only rows whose Other is the empty string. GetAd instead
 * selects rows by an exact Other value given as a page name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmetic.DataEntity;

namespace Cosmetic.Logic
{
    public class ActivityManager : LogicBase
    {
        /// <summary>
        /// Progress and Close split rows on EndDate: Progress covers rows ending today or later,
        /// and Close covers rows that ended before today. All applies no date filter.
        /// </summary>
        public enum EState
        {
            All,
            Progress,
            Close,
        }


        public void Insert(Activity anActivity)
        {
           m_CosmeticDC.Activities.InsertOnSubmit(anActivity);
           // SubmitChanges commits every change pending on the shared context, not only this
           // insert, so any earlier queued edits are saved here too.
           m_CosmeticDC.SubmitChanges();
        }

        public void Delete(Activity anActivity)
        {
            // The activity must be tracked by m_CosmeticDC, for example one returned by GetById;
            // LINQ to SQL rejects a delete of an entity the context is not tracking.
            m_CosmeticDC.Activities.DeleteOnSubmit(anActivity);
            m_CosmeticDC.SubmitChanges();
        }

        public Activity GetById(Guid aActivityId)
        {
            // Loads every matching row into a list and returns the first, or null when no activity
            // has this id.
            List<Activity> aList = (from theActivity in m_CosmeticDC.Activities
                                    where theActivity.ActivityId == aActivityId
                                    select theActivity).ToList<Activity>();
            if (aList.Count == 0)
                return null;
            return aList[0];
        }

        public List<Activity> GetByState(EState aState)
        {
            switch (aState)
            {
                case EState.Progress:
                        // Both sides are cut to the date, so the time of day is ignored. With
                        // today the 10th, a row ending on the 10th at 23:00 is still in progress,
                        // and it moves to Close on the 11th.
                        return (from theActivity in m_CosmeticDC.Activities
                                where DateTime.Today.Date <= theActivity.EndDate.Date
                                orderby theActivity.StartDate descending
                                select theActivity).ToList<Activity>();
                case EState.Close:
                        return (from theActivity in m_CosmeticDC.Activities
                                where DateTime.Today.Date > theActivity.EndDate.Date
                                orderby theActivity.StartDate descending
                                select theActivity).ToList<Activity>();
                case EState.All:
                // Values outside the enum fall through to the unfiltered list rather than failing.
                default:
                        // Every branch sorts by StartDate descending, so the newest activities
                        // come first.
                        return (from theActivity in m_CosmeticDC.Activities
                                orderby theActivity.StartDate descending
                                select theActivity).ToList<Activity>();

            }
        }
        /// <summary>
        /// Same date logic as the state-only overload, plus an exact CategoryName match and an
        /// empty Other. This keeps the rows that GetAd selects by a non-empty Other value out of
        /// these lists.
        /// </summary>
        public List<Activity> GetByState(EState aState,string CategoryName)
        {
            switch (aState)
            {
                case EState.Progress:
                        return (from theActivity in m_CosmeticDC.Activities
                                where DateTime.Today.Date <= theActivity.EndDate.Date && theActivity.CategoryName == CategoryName && theActivity.Other == ""
                                orderby theActivity.StartDate descending
                                select theActivity).ToList<Activity>();
                case EState.Close:
                        return (from theActivity in m_CosmeticDC.Activities
                                where DateTime.Today.Date > theActivity.EndDate.Date && theActivity.CategoryName == CategoryName && theActivity.Other == ""
                                orderby theActivity.StartDate descending
                                select theActivity).ToList<Activity>();
                case EState.All:
                default:
                        // All and any unlisted state return every row of the category with an
                        // empty Other, whatever its dates.
                        return (from theActivity in m_CosmeticDC.Activities
                                where theActivity.CategoryName == CategoryName && theActivity.Other == ""
                                orderby theActivity.StartDate descending
                                select theActivity).ToList<Activity>();

            }
        }

        /// <summary>
        /// Returns the same rows as GetByState(EState, string), so the two must be changed
        /// together.
        /// </summary>
        public List<Activity> GetByState_CategoryName(EState aState,string CategoryName)
        {
            switch (aState)
            {
                case EState.Progress:
                    return (from theActivity in m_CosmeticDC.Activities
                                where DateTime.Today.Date <= theActivity.EndDate.Date && theActivity.CategoryName == CategoryName && theActivity.Other==""
                                orderby theActivity.StartDate descending
                                select theActivity).ToList<Activity>();
                case EState.Close:
                    return (from theActivity in m_CosmeticDC.Activities
                                where DateTime.Today.Date > theActivity.EndDate.Date && theActivity.CategoryName == CategoryName && theActivity.Other == ""
                                orderby theActivity.StartDate descending
                                select theActivity).ToList<Activity>();
                case EState.All:
                default:
                    return (from theActivity in m_CosmeticDC.Activities
                            where theActivity.CategoryName == CategoryName && theActivity.Other == ""
                                orderby theActivity.StartDate descending
                                select theActivity).ToList<Activity>();

            }
        }

        /// <summary>
        /// Matches the page name exactly against Other. No order is applied, so callers get rows in
        /// whatever order the database returns.
        /// </summary>
        public List<Activity> GetAd(string CategoryName, string pageName)
        {
            // Both CategoryName and Other must match exactly, so a row with the right page in
            // another category is not returned.
            return (from act in m_CosmeticDC.Activities
                         where ( act.CategoryName == CategoryName && act.Other == pageName)
                    select act).ToList<Activity>();
        }

        public List<Activity> GetAd(string pageName)
        {
            // Ignores the category, so rows of any category whose Other equals pageName are
            // returned, also in no set order.
            return (from act in m_CosmeticDC.Activities
                    where (act.Other == pageName)
                    select act).ToList<Activity>();
        }
    }
}
