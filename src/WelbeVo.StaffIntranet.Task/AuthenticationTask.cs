/*
 * Checks administrator credentials and starts, checks and ends login sessions through the
 * administration repository. AuthenticateAgainst looks the administrator up by username, lets the
 * Administrator check the credentials, and on success asks the repository to start a session whose
 * Id becomes the token. CheckSessionAgainst accepts a session only if its last activity was at
 * most 30 minutes ago, and it refreshes that time on each successful check. InvalidateSessionFor
 * deletes the session.
 */
using System;
using WelbeVo.StaffIntranet.Core;
using WelbeVo.StaffIntranet.Task.Infrastructure.Service;

namespace WelbeVo.StaffIntranet.Task
{
    public class AuthenticationTask : AbstractTask, IAuthenticationTask
    {
        /// <summary>
        /// Idle limit in minutes: a session last active exactly 30 minutes ago still passes,
        /// because the check is strictly greater than.
        /// </summary>
        const int LOGIN_SESSION_TIMEOUT_MINUTES = 30;

        private IAdministrationRepository administrationRepository = null;

        public AuthenticationTask(IAdministrationRepository administrationRepository) {
            if (administrationRepository == null)
                throw new ArgumentNullException("administratorRepository", "administratorRepository cannot be null");
            this.administrationRepository = administrationRepository;
        }

        /// <summary>
        /// The base constructor runs first and has already initialized IoC, so this Resolve call
        /// can succeed.
        /// </summary>
        public AuthenticationTask() {
            administrationRepository = IoC.Resolve<IAdministrationRepository>();
        }

        #region IAuthenticationTask Members

        /// <summary>
        /// Returns false with an empty token for an unknown username or wrong credentials. Failures
        /// in lookup or checking are logged and rethrown unchanged, while failures starting the
        /// session are logged and wrapped in ProblemStartingLoginSession.
        /// </summary>
        public bool AuthenticateAgainst(Credentials credentials, out Guid authenticationToken) {
            authenticationToken = Guid.Empty;
            Administrator administrator = null;
            try {
                administrator = this.FindAdministrator(credentials);
                if (administrator == null) return false;                
                bool isAuthenticated = administrator.AuthenticateAgainst(credentials);
                if (!isAuthenticated) return false;               
            }
            catch (Exception ex) {
                Log(ex);
                throw;
            }
            
            try {
                LoginSession session = administrationRepository.StartSessionFor(administrator);
                authenticationToken = session.Id;
                return true;
            }
            catch (Exception ex) {
                Log(ex);
                throw new ProblemStartingLoginSession(ex);
            }
        }

        private Administrator FindAdministrator(Credentials credentials) {           
            return administrationRepository.FindAdministratorUsing(credentials.Username);
        }

        public bool CheckSessionAgainst(Guid sessionId) {
            LoginSession foundSession = administrationRepository.FindLoginSessionBy(sessionId);
            if (foundSession != null) {
                // Example: last activity at 10:00 and now 10:31 gives 31 minutes, which is over
                // the limit, so false is returned without refreshing the session.
                TimeSpan timeDiff = DateTime.Now.Subtract(foundSession.LastActivity);
                if (timeDiff.TotalMinutes > LOGIN_SESSION_TIMEOUT_MINUTES) return false;
                // Refreshing LastActivity here makes the timeout count from the latest successful
                // check, not from login.
                this.UpdateLastActivityForSession(foundSession);
                return true;
            }
            else 
                return false;
        }

        private void UpdateLastActivityForSession(LoginSession foundSession) {
            foundSession.LastActivity = DateTime.Now;
            administrationRepository.Update(foundSession);
        }

        /// <summary>
        /// Returns NotFound rather than throwing when no session has this id. Repository errors are
        /// logged and rethrown.
        /// </summary>
        public SessionInvalidationResult InvalidateSessionFor(Guid id) {
            try {
                LoginSession session = administrationRepository.FindLoginSessionBy(id);
                if (session == null) return SessionInvalidationResult.NotFound;               
                administrationRepository.Delete(session);
                return SessionInvalidationResult.Invalidated;
            }
            catch (Exception ex) {
                Log(ex);
                throw;
            }
        }

        #endregion
    }
}
