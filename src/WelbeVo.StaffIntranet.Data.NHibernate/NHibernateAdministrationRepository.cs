/*
 * NHibernate version of the administration repository, working through the shared session from
 * NHibernateSessionManager.Instance. Reads use the session directly. StartSessionFor, Update and
 * Delete each wrap their single write in a begin and commit pair.
 */
using System;
using NHibernate.Criterion;
using WelbeVo.StaffIntranet.Core;

namespace WelbeVo.StaffIntranet.Data.NHibernate
{
    public class NHibernateAdministrationRepository : IAdministrationRepository
    {
        public Administrator FindAdministratorUsing(string username)
        {
            if (username == null) return null;

            // Filters on the component path Credentials.Username with exact equality. UniqueResult
            // gives null when no row matches and throws when more than one does.
            return NHibernateSessionManager.Instance.GetSession()
                .CreateCriteria<Administrator>()
                .Add(Restrictions.Eq("Credentials.Username", username))
                .UniqueResult<Administrator>();
        }

        public LoginSession StartSessionFor(Administrator administrator)
        {
            // The id is a new random Guid made here, not by the database, and LastActivity is in
            // local time.
            LoginSession session = new LoginSession(Guid.NewGuid());
            session.Administrator = administrator;
            session.LastActivity = DateTime.Now;

            NHibernateSessionManager.Instance.BeginTransaction();
            NHibernateSessionManager.Instance.GetSession().Save(session);
            NHibernateSessionManager.Instance.CommitTransaction();
            return session;
        }

        public LoginSession FindLoginSessionBy(Guid id)
        {
            // Get returns null for an id that has no stored session.
            return NHibernateSessionManager.Instance.GetSession().Get<LoginSession>(id);
        }

        public void Update(LoginSession session)
        {
            NHibernateSessionManager.Instance.BeginTransaction();
            NHibernateSessionManager.Instance.GetSession().Update(session);
            NHibernateSessionManager.Instance.CommitTransaction();
        }

        public void Delete(LoginSession session)
        {
            NHibernateSessionManager.Instance.BeginTransaction();
            NHibernateSessionManager.Instance.GetSession().Delete(session);
            NHibernateSessionManager.Instance.CommitTransaction();
        }
    }
}
