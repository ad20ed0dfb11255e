/*
 * Shows a staff member's details when the view reports a selection. The constructor subscribes to
 * the view's StaffSelected event. Each selection looks up the chosen id through the viewing task,
 * then displays the details, or an error message when no staff member is found.
 */
namespace WelbeVo.StaffIntranet.Presenters
{
    using System;
    using WelbeVo.StaffIntranet.DTO;
    using WelbeVo.StaffIntranet.Task;

    public class StaffViewingPresenter
    {
        private IStaffViewingTask task;
        private IStaffDetailsView view;

        /// <summary>
        /// Defaults to the viewing task shared through Tasks.
        /// </summary>
        public StaffViewingPresenter(IStaffDetailsView view)
            : this(Tasks.StaffViewingTask, view)
        {
        }

        public StaffViewingPresenter(IStaffViewingTask task, IStaffDetailsView view)
        {
            if (task == null) throw new ArgumentNullException("task", "task cannot be null");
            if (view == null) throw new ArgumentNullException("view", "view cannot be null");

            this.task = task;
            this.view = view;

            BindViewEvents();
        }

        private void BindViewEvents()
        {
            this.view.StaffSelected += new StaffSelectedEventDelegate(StaffSelectedHandler);
        }

        private void StaffSelectedHandler(object sender, StaffSelectedEventArgs e)
        {
            StaffDTO staffSelected = task.RetrieveStaffDetailsFor(e.StaffIdSelected);
            if (staffSelected == null) view.DisplayError("no staff could be found for selected id");
            else view.ShowDetailsOf(staffSelected);
        }
    }
}
