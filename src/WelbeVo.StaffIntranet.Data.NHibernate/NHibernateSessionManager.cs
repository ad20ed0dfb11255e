/*
 * Builds one NHibernate session factory for PostgreSQL, using the "staff-intranet-database"
 * connection string, and hands out a session and transaction per thread. Instance creates the
 * manager lazily under a lock. The session and transaction are ThreadStatic, so each thread gets
 * its own, and a transaction must be committed or rolled back on the thread that began it.
 */
using System;
using NHibernate;
using NHibernate.Dialect;
using NHibernate.Driver;
using NHConfiguration = NHibernate.Cfg.Configuration;
using NHEnvironment = NHibernate.Cfg.Environment;

namespace WelbeVo.StaffIntranet.Data.NHibernate
{
    public sealed class NHibernateSessionManager
    {
        private static readonly object locker = new object();
        private static NHibernateSessionManager instance;

        /// <summary>
        /// ThreadStatic fields start null on every thread, so a new thread never sees another
        /// thread's session.
        /// </summary>
        [ThreadStatic]
        private static ISession session;
        [ThreadStatic]
        private static ITransaction transaction;

        private readonly ISessionFactory sessionFactory;

        private NHibernateSessionManager()
        {
            NHConfiguration configuration = new NHConfiguration();
            configuration.SetProperty(NHEnvironment.Dialect, typeof(PostgreSQL83Dialect).AssemblyQualifiedName);
            configuration.SetProperty(NHEnvironment.ConnectionDriver, typeof(NpgsqlDriver).AssemblyQualifiedName);
            configuration.SetProperty(NHEnvironment.ConnectionStringName, "staff-intranet-database");
            // Mappings are loaded from this assembly's embedded mapping resources.
            configuration.AddAssembly(typeof(NHibernateSessionManager).Assembly);
            sessionFactory = configuration.BuildSessionFactory();
        }

        public static NHibernateSessionManager Instance
        {
            get
            {
                lock (locker)
                {
                    if (instance == null)
                        instance = new NHibernateSessionManager();
                    return instance;
                }
            }
        }

        public ISession GetSession()
        {
            // Outside a transaction, a cached session is closed and a new one opened on every
            // call, so nothing is served from an earlier session's cache. Inside a transaction the
            // same session is returned, so all the work shares it.
            if (session != null && transaction == null)
                session.Close();
            if (session == null || !session.IsOpen)
                session = sessionFactory.OpenSession();
            return session;
        }

        public void BeginTransaction()
        {
            // A second call while a transaction is open reuses it rather than nesting.
            if (transaction == null)
                transaction = GetSession().BeginTransaction();
        }

        public void CommitTransaction()
        {
            if (transaction != null && transaction.IsActive)
                transaction.Commit();
            // Cleared even when the transaction was no longer active, so the next GetSession
            // closes and reopens the session.
            transaction = null;
        }

        public void RollbackTransaction()
        {
            if (transaction != null && transaction.IsActive)
                transaction.Rollback();
            transaction = null;

            // Unlike commit, rollback also discards the session, so the next GetSession opens a
            // fresh one without state from the failed work.
            if (session != null)
                session.Close();
            session = null;
        }
    }
}
