/*
 * Prepares the staff search screen and runs searches for it. When the view raises Initialize, the
 * presenter first checks the supplied session id with the authentication task and sets the view's
 * edit permission. It then sends the list of available locations. Searches do not go through an
 * event: the page calls SearchForStaffUsing directly, and the presenter passes every argument
 * straight to the viewing task.
 */
namespace WelbeVo.StaffIntranet.Presenters
{
    using System;
    using System.Collections.Generic;
    using WelbeVo.StaffIntranet.Core;
    using WelbeVo.StaffIntranet.DTO;
    using WelbeVo.StaffIntranet.Task;

    public class StaffSearchingPresenter
    {
        private IStaffViewingTask viewingTask;
        private IAuthenticationTask authenticationTask;

        private IStaffSearchingView view;

        public StaffSearchingPresenter(IStaffSearchingView view)
            : this(Tasks.StaffViewingTask, Tasks.AuthenticationTask, view)
        {
        }

        public StaffSearchingPresenter(IStaffViewingTask viewingTask, IAuthenticationTask authenticationTask, IStaffSearchingView view)
        {
            if (viewingTask == null) throw new ArgumentNullException("viewingTask", "viewing task cannot be null");
            if (authenticationTask == null) throw new ArgumentNullException("authenticationTask", "authentication task cannot be null");
            if (view == null) throw new ArgumentNullException("view", "view cannot be null");

            this.viewingTask = viewingTask;
            this.authenticationTask = authenticationTask;
            
            this.view = view;
            BindToViewEvents();
        }

        private void BindToViewEvents()
        {
            this.view.Initialize += new EventHandler<StaffSearchingInitializeEventArgs>(HandleViewInitialization);
        }

        private void HandleViewInitialization(object sender, StaffSearchingInitializeEventArgs e)
        {
            CheckIfStaffCanBeEdited(e);
            SendLocationsToView();
        }

        private void SendLocationsToView()
        {
            IList<LocationDTO> availableLocations = viewingTask.RetrieveAvailableLocations();
            view.DisplayAvailable(availableLocations);
        }

        private void CheckIfStaffCanBeEdited(StaffSearchingInitializeEventArgs e)
        {
            // The result of the session check becomes the edit permission as is; no other rule
            // applies.
            bool staffCanBeEdited = authenticationTask.CheckSessionAgainst(e.SessionId);
            view.CanEditStaff = staffCanBeEdited;
        }

        /// <summary>
        /// Returns the page the task selects from StartRowIndex and MaximumRowSize, and Total
        /// receives the count the task reports; no filtering or checks happen here.
        /// </summary>
        public IList<StaffDTO> SearchForStaffUsing(string LastName, string FirstName, int LocationId, int StartRowIndex, int MaximumRowSize, out int Total)
        {
            return viewingTask.SearchStaffUsing(LastName, FirstName, LocationId, StartRowIndex, MaximumRowSize, out Total);
        }
    }
}
