/*
 * Drives the staff management screen. On initialization it sends the location list to the view
 * and, when a staff id is supplied, that staff member's details. On save it hands the edited
 * details to the management task and returns the resulting id and notification to the view. Both
 * flows run through view events subscribed in the constructor, so the presenter has no public
 * methods. Default construction uses the shared task instances from Tasks.
 */
namespace WelbeVo.StaffIntranet.Presenters
{
    using System;
    using WelbeVo.StaffIntranet.DTO;
    using WelbeVo.StaffIntranet.Task;

    public class StaffManagementPresenter
    {
        private IStaffManagementView view;
        private IStaffViewingTask viewingTask;
        private IStaffManagementTask managementTask;

        public StaffManagementPresenter(IStaffManagementTask managementTask, IStaffViewingTask viewingTask, IStaffManagementView view)
        {
            if (managementTask == null) throw new ArgumentNullException("managementTask", "managementTask cannot be null");
            if (viewingTask == null) throw new ArgumentNullException("viewingTask", "viewingTask cannot be null");
            if (view == null) throw new ArgumentNullException("view", "view cannot be null");

            this.view = view;
            this.viewingTask = viewingTask;
            this.managementTask = managementTask;
            BindToViewEvents();
        }

        public StaffManagementPresenter(IStaffManagementView view)
            : this(Tasks.StaffManagementTask, Tasks.StaffViewingTask, view)
        {
        }

        private void BindToViewEvents()
        {
            this.view.Initialize += new EventHandler<StaffManagementInitializeEventArgs>(HandleViewInitialization);
            this.view.StaffSaved += new EventHandler<StaffSavedEventArgs>(HandleStaffSavedEvent);
        }

        private void HandleStaffSavedEvent(object sender, StaffSavedEventArgs e)
        {
            NotificationDTO notification = null;
            // The task returns the staff id and fills the notification through the out parameter;
            // both go to the view unchanged.
            int staffId = managementTask.SaveChangesUsing(e.Details, out notification);
            view.ResultsOfSave(staffId, notification);
        }

        private void HandleViewInitialization(object sender, StaffManagementInitializeEventArgs e)
        {
            // load all locations
            var locations = viewingTask.RetrieveAvailableLocations();
            view.DisplayAvailable(locations);

            // load staff if id is not null
            if (e.StaffId.HasValue)
            {
                var staffToManage = viewingTask.RetrieveStaffDetailsFor(e.StaffId.Value);
                // A null lookup result is skipped without any message, so the view shows only the
                // locations.
                if (staffToManage != null) view.ShowDetailsOf(staffToManage);
            }
        }
    }
}
