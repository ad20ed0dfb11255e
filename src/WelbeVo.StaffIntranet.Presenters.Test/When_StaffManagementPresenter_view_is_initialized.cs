/*
 * Specifies what StaffManagementPresenter does when the view raises Initialize with a
 * StaffManagementInitializeEventArgs carrying an optional staff id. With an id, the presenter asks
 * IStaffViewingTask.RetrieveStaffDetailsFor for that staff and passes a found StaffDTO to
 * ShowDetailsOf. With a null id, no retrieval is recorded. The locations tests expect the output
 * of RetrieveAvailableLocations to reach DisplayAvailable. Each test records the Initialize
 * subscription to get an event raiser and records the task and view calls. In playback it
 * constructs the presenter and raises the event with the view as sender.
 */
using System.Collections.Generic;
using WelbeVo.BDD;
using WelbeVo.StaffIntranet.DTO;
using WelbeVo.StaffIntranet.Presenters;
using WelbeVo.StaffIntranet.Task;
using NUnit.Framework;
using Rhino.Mocks;
using Rhino.Mocks.Constraints;
using Is = Rhino.Mocks.Constraints.Is;
using Rhino.Mocks.Interfaces;

namespace WelbeVo.StaffIntranet.Presenter.Test
{
    [TestFixture]
    [Category("StaffManagementPresenter spec")]
    public class When_StaffManagementPresenter_view_is_initialized : Specification
    {
        IStaffManagementView mockView;
        IStaffManagementTask mockManagementTask;
        IStaffViewingTask mockViewingTask;
        /// <summary>
        /// Captured from the recorded Initialize subscription; raising it runs the presenter's
        /// handler.
        /// </summary>
        IEventRaiser initializeEventRaiser;

        [Test]
        public void Should_leverage_staff_viewing_task_to_bring_back_staff_if_id_available()
        {
            // 777 is an arbitrary id that the recorded retrieval call must match exactly.
            var eventArgs = new StaffManagementInitializeEventArgs(777);

            using (Record)
            {
                mockView.Initialize += null;
                initializeEventRaiser = LastCall.Constraints(Is.NotNull()).GetEventRaiser();

                // Returning null keeps this test to the single question of whether the task is
                // asked for id 777.
                Expect.Call(mockViewingTask.RetrieveStaffDetailsFor(777)).Return(null);
            }

            using (PlayBack)
            {
                var presenter = createSUT();
                initializeEventRaiser.Raise(mockView, eventArgs);
            }
        }

        [Test]
        public void Should_populate_view_with_staff_details_if_id_available()
        {
            var eventArgs = new StaffManagementInitializeEventArgs(777);
            var staff = new StaffDTO();

            using (Record)
            {
                mockView.Initialize += null;
                initializeEventRaiser = LastCall.Constraints(Is.NotNull()).GetEventRaiser();

                // The same StaffDTO instance is expected at ShowDetailsOf, so the presenter must
                // pass on what the task returned.
                Expect.Call(mockViewingTask.RetrieveStaffDetailsFor(777)).Return(staff);
                mockView.ShowDetailsOf(staff);
            }

            using (PlayBack)
            {
                var presenter = createSUT();
                initializeEventRaiser.Raise(mockView, eventArgs);
            }
        }

        [Test]
        public void Should_not_populate_view_with_staff_details_if_staff_cannot_be_found()
        {
            var eventArgs = new StaffManagementInitializeEventArgs(777);
            // A separate view from CreateStrictMockOf, whose recorded calls list what it may
            // receive; ShowDetailsOf is absent from them.
            var strictView = CreateStrictMockOf<IStaffManagementView>();

            using (Record)
            {
                strictView.Initialize += null;
                initializeEventRaiser = LastCall.Constraints(Is.NotNull()).GetEventRaiser();

                // The constructor also subscribes to StaffSaved, so that subscription has to be
                // recorded on this view too.
                strictView.StaffSaved += null;
                LastCall.Constraints(Is.NotNull());

                Expect.Call(mockViewingTask.RetrieveStaffDetailsFor(777)).Return(null);
                // DisplayAvailable is accepted with any argument because locations are not the
                // concern of this test.
                strictView.DisplayAvailable(null);
                LastCall.IgnoreArguments();
            }

            using (PlayBack)
            {
                var presenter = createSUT(strictView);
                initializeEventRaiser.Raise(strictView, eventArgs);
            }
        }

        [Test]
        public void Should_leverage_viewing_task_to_bring_back_locations()
        {
            var eventArgs = new StaffManagementInitializeEventArgs(777);

            using (Record)
            {
                mockView.Initialize += null;
                initializeEventRaiser = LastCall.Constraints(Is.NotNull()).GetEventRaiser();

                // Null is enough here, since the test checks only that the locations are
                // requested.
                Expect.Call(mockViewingTask.RetrieveAvailableLocations()).Return(null);
            }

            using (PlayBack)
            {
                var presenter = createSUT();
                initializeEventRaiser.Raise(mockView, eventArgs);
            }
        }

        [Test]
        public void Should_populate_view_with_available_locations()
        {
            var eventArgs = new StaffManagementInitializeEventArgs(777);
            IList<LocationDTO> locations = new List<LocationDTO>();

            using (Record)
            {
                mockView.Initialize += null;
                initializeEventRaiser = LastCall.Constraints(Is.NotNull()).GetEventRaiser();

                Expect.Call(mockViewingTask.RetrieveAvailableLocations()).Return(locations);

                // The very list instance returned by the task is expected at the view.
                mockView.DisplayAvailable(locations);
            }

            using (PlayBack)
            {
                var presenter = createSUT();
                initializeEventRaiser.Raise(mockView, eventArgs);
            }
        }

        [Test]
        public void Should_not_leverage_staff_viewing_task_to_bring_back_staff_if_id_is_null()
        {
            // A null id. Only the subscription is recorded, so a RetrieveStaffDetailsFor call is
            // not among the expected calls.
            var eventArgs = new StaffManagementInitializeEventArgs(null);

            using (Record)
            {
                mockView.Initialize += null;
                initializeEventRaiser = LastCall.Constraints(Is.NotNull()).GetEventRaiser();
            }

            using (PlayBack)
            {
                var presenter = createSUT();
                initializeEventRaiser.Raise(mockView, eventArgs);
            }
        }

        StaffManagementPresenter createSUT()
        {
            return new StaffManagementPresenter(mockManagementTask, mockViewingTask, mockView);
        }

        /// <summary>
        /// Overload for tests that need a view other than the shared mock field.
        /// </summary>
        StaffManagementPresenter createSUT(IStaffManagementView view)
        {
            return new StaffManagementPresenter(mockManagementTask, mockViewingTask, view);
        }

        public override void Before_each_spec()
        {
            mockManagementTask = CreateMock<IStaffManagementTask>();
            mockView = CreateMock<IStaffManagementView>();
            mockViewingTask = CreateMock<IStaffViewingTask>();
        }
    }
}
