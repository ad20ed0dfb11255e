/*
 * Ends a login session when the page calls Logout with its id, then tells the logout view what
 * happened through a notification. It subscribes to no view events, so the view only receives
 * output.
 */
namespace WelbeVo.StaffIntranet.Presenters
{
    using System;
    using WelbeVo.StaffIntranet.DTO;
    using WelbeVo.StaffIntranet.Task;

    public class LogoutPresenter
    {
        private ILogoutView view;
        private IAuthenticationTask task;

        public LogoutPresenter(ILogoutView view)
            : this(Tasks.AuthenticationTask, view)
        {
        }

        public LogoutPresenter(IAuthenticationTask task, ILogoutView view)
        {
            if (task == null) throw new ArgumentNullException("task", "task cannot be null");
            if (view == null) throw new ArgumentNullException("view", "view cannot be null");

            this.task = task;
            this.view = view;


        }

        public void Logout(Guid id)
        {
            var notification = new NotificationDTO();
            // Invalidated adds an info entry and NotFound adds an error entry. Any other result
            // leaves the notification with no entries, and it is still displayed.
            switch (task.InvalidateSessionFor(id))
            {
                case SessionInvalidationResult.Invalidated:
                    notification.AddInfo("user_logged_out", "Successfully logged out");
                    break;

                case SessionInvalidationResult.NotFound:
                    notification.AddError("user_not_logged_in", "Not logged in");
                    break;
            }

            view.Display(notification);
        }
    }
}
