/*
 * NHibernate staff repository on the shared session. A search builds the same criteria twice, once
 * for the row count and once for the page. Update saves or merges inside a transaction, writes the
 * photo with a separate HQL update, then evicts the entity.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using WelbeVo.StaffIntranet.Core;

namespace WelbeVo.StaffIntranet.Data.NHibernate
{
    public class NHibernateStaffRepository : IStaffRepository
    {
        public Staff FindBy(int id)
        {
            return Session.Get<Staff>(id);
        }

        public IList<Staff> WithPagingFindBy(StaffSearchCriteria criteria, int startRowIndex, int maximumRows, out int total)
        {
            if (criteria == null)
                throw new ArgumentNullException("criteria", "criteria cannot be null");

            // Each query gets a fresh criteria, because the row-count projection would otherwise
            // turn the page query into a count.
            total = CriteriaFrom(criteria).SetProjection(Projections.RowCount()).UniqueResult<int>();
            // startRowIndex is 1-based: 11 becomes offset 10, so startRowIndex 11 with maximumRows
            // 10 returns rows 11 to 20 in Id order.
            return CriteriaFrom(criteria)
                .AddOrder(Order.Asc("Id"))
                .SetFirstResult(startRowIndex - 1)
                .SetMaxResults(maximumRows)
                .List<Staff>();
        }

        public int Update(Staff staff, StaffPhotoSavingOptions options)
        {
            NHibernateSessionManager.Instance.BeginTransaction();
            // Swaps the incoming location for a proxy loaded by id, so only the reference is
            // stored.
            if (staff.Location != null)
                staff.Location = Session.Load<Location>(staff.Location.Id);

            // An id with no stored row, such as 0, is saved as new; otherwise the incoming state
            // is merged onto the stored entity.
            Staff stored = Session.Get<Staff>(staff.Id);
            if (stored == null)
            {
                Session.Save(staff);
                stored = staff;
            }
            else
                stored = Session.Merge(staff);

            // The photo column is written by its own query, so Leave keeps the stored bytes and
            // Clear writes null.
            if (options != StaffPhotoSavingOptions.Leave)
                Session.CreateQuery("update Staff set Photo = :photo where Id = :id")
                    .SetParameter("photo", options == StaffPhotoSavingOptions.Clear ? null : staff.Photo, NHibernateUtil.BinaryBlob)
                    .SetParameter("id", stored.Id)
                    .ExecuteUpdate();

            NHibernateSessionManager.Instance.CommitTransaction();
            // Detaches the entity after commit, so a later read in the same session loads it
            // again.
            Session.Evict(stored);
            return stored.Id;
        }

        private static ICriteria CriteriaFrom(StaffSearchCriteria criteria)
        {
            ICriteria result = Session.CreateCriteria<Staff>();
            if (!string.IsNullOrEmpty(criteria.LastName))
                result.Add(Restrictions.InsensitiveLike("LastName", criteria.LastName, MatchMode.Exact));
            if (!string.IsNullOrEmpty(criteria.FirstName))
                result.Add(Restrictions.InsensitiveLike("FirstName", criteria.FirstName, MatchMode.Exact));
            // A LocationId of 0 means any location. Names match the whole value
            // case-insensitively, because MatchMode.Exact adds no wildcards.
            if (criteria.LocationId != 0)
                result.Add(Restrictions.Eq("Location.Id", criteria.LocationId));
            return result;
        }

        private static ISession Session
        {
            get { return NHibernateSessionManager.Instance.GetSession(); }
        }
    }
}
