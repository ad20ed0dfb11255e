/*
 * Reads every Location from the shared NHibernate session, sorted by ascending Id, with no filter
 * or paging.
 */
using System.Collections.Generic;
using NHibernate.Criterion;
using WelbeVo.StaffIntranet.Core;

namespace WelbeVo.StaffIntranet.Data.NHibernate
{
    public class NHibernateLookupRepository : ILookupRepository
    {
        public IList<Location> RetrieveLocations()
        {
            return NHibernateSessionManager.Instance.GetSession()
                .CreateCriteria<Location>()
                .AddOrder(Order.Asc("Id"))
                .List<Location>();
        }
    }
}
