/*
 * Turns a view's login event into an authentication call and reports the outcome back to that
 * view. The constructor subscribes to the view's LoginPerformed event. Each time the event is
 * raised, the handler builds credentials from the event's username and password and asks the task
 * to authenticate them. It then either hands the view the session id or shows an error message.
 */
namespace WelbeVo.StaffIntranet.Presenters
{
    using System;
    using WelbeVo.StaffIntranet.Core;
    using WelbeVo.StaffIntranet.Task;

    public class AuthenticationPresenter
    {
        private IAuthenticationTask task;
        private IAuthenticationView view;

        /// <summary>
        /// Uses the task instance shared through Tasks, so every presenter built this way
        /// authenticates through the same object.
        /// </summary>
        public AuthenticationPresenter(IAuthenticationView view)
            : this(Tasks.AuthenticationTask, view)
        {
        }

        public AuthenticationPresenter(IAuthenticationTask task, IAuthenticationView view)
        {
            if (task == null) throw new ArgumentNullException("task", "task cannot be null");
            if (view == null) throw new ArgumentNullException("view", "view cannot be null");

            this.task = task;
            this.view = view;

            BindToViewEvents(view);
        }

        private void BindToViewEvents(IAuthenticationView view)
        {
            view.LoginPerformed += new LoginPerformedDelegate(HandleLoginEvent);
        }

        private void HandleLoginEvent(object sender, LoginPerformedEventArgs e)
        {
            Guid LoginSessionId = Guid.Empty;
            // The task fills LoginSessionId through the out parameter, and the value is passed on
            // only when authentication succeeds.
            bool authenticated = task.AuthenticateAgainst(new Credentials(e.Username, e.Password), out LoginSessionId);

            if (authenticated) view.CredentialsAuthenticated(LoginSessionId);
            else view.DisplayError("cannot authenticate, either the username or password must be incorrect");
        }
    }
}
