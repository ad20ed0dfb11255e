using System;
using WelbeVo.StaffIntranet.Task;

namespace WelbeVo.StaffIntranet.Security
{
    /// <summary>
    /// Provides a class for Security to authenticate UserLogins
    /// </summary>
    public class LoginSessionChecker
    {
        /// <summary>
        /// Creates a new instance of <see cref="LoginSessionChecker"/>.
        /// </summary>
        public LoginSessionChecker() : this(new AuthenticationTask())
        { }

        /// <summary>
        /// Creates a new instance of <see cref="LoginSessionChecker"/> with a specific 
        /// implementation of <see cref="IAuthenticationTask"/>.
        /// </summary>
        /// <param name="task">The implementation of <see cref="IAuthenticationTask"/></param>
        public LoginSessionChecker(IAuthenticationTask task)
        {
            // Rejecting null here means CheckUsing never dereferences a null task. The
            // parameterless constructor always supplies an AuthenticationTask.
            if (task == null)
                throw new ArgumentNullException("task", "task cannot be null");

            this.task = task;
        }

        /// <summary>
        /// Validates a LoginSession
        /// </summary>
        /// <param name="SessionId">The SessionId/LoginSession to validate</param>
        /// <returns>The result of checking the session with the <see cref="IAuthenticationTask"/>.</returns>
        public bool CheckUsing(Guid SessionId)
        {
            // SessionId is passed through unchecked, Guid.Empty included, so the result rests
            // wholly on the task.
            return task.CheckSessionAgainst(SessionId);
        }

        /// <summary>
        /// Only the constructor assigns this, so it is non-null once construction succeeds.
        /// </summary>
        private IAuthenticationTask task = null;
    }
}
