/*
 * Specifies how StaffManagementPresenter handles the view's StaffSaved event. The staff details
 * carried by the event go to IStaffManagementTask.SaveChangesUsing, and the id and notification it
 * returns go back to the view through ResultsOfSave. Each test first records the view's event
 * subscription and captures an event raiser for it. It then sets what the management task returns.
 * In playback it builds the presenter and fires the event as the view would, so the constructor's
 * subscription is made after it has been recorded.
 */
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
    public class When_StaffManagementPresenter_is_saving_staff : Specification
    {
        /// <summary>
        /// Mocks are recreated by Before_each_spec; the event raiser is set while each test is
        /// recording.
        /// </summary>
        IStaffManagementView mockView;
        IStaffManagementTask mockManagementTask;
        IStaffViewingTask mockViewingTask;
        /// <summary>
        /// Captured from the recorded StaffSaved subscription; raising it invokes whatever handler
        /// the presenter attached.
        /// </summary>
        IEventRaiser staffSavedEventRaiser;

        [Test]
        public void Should_pass_staff_details_to_management_task()
        {
            var staffDetails = createGoodStaffDetails();
            var eventArgs = new StaffSavedEventArgs(staffDetails);

            // Only fills the out argument position while recording the expected call.
            NotificationDTO notification;

            using (Record)
            {
                // Adding null records that a handler will be attached. The constraint on the next
                // line widens this to any non-null handler, and GetEventRaiser hands back the
                // means to fire it.
                mockView.StaffSaved += null;
                staffSavedEventRaiser = LastCall.Constraints(Is.NotNull()).GetEventRaiser();

                // Expect.Call makes the save a required call with these exact details; the
                // returned 1 is not checked by this test.
                Expect.Call(mockManagementTask.SaveChangesUsing(staffDetails, out notification)).Return(1);
            }

            using (PlayBack)
            {
                var presenter = createSUT();
                staffSavedEventRaiser.Raise(mockView, eventArgs);
            }
        }

        [Test]
        public void Should_return_correct_id_to_view_in_results_of_save()
        {
            var staffDetails = createGoodStaffDetails();
            var eventArgs = new StaffSavedEventArgs(staffDetails);

            NotificationDTO notification;

            using (Record)
            {
                mockView.StaffSaved += null;
                staffSavedEventRaiser = LastCall.Constraints(Is.NotNull()).GetEventRaiser();

                // SetupResult with IgnoreArguments stubs the save for any input, so this test only
                // checks that the returned id 777 reaches the view.
                SetupResult.For(mockManagementTask.SaveChangesUsing(null, out notification)).IgnoreArguments().Return(777);

                // No OutRef is set on the stub, so the notification the view is expected to
                // receive is null.
                mockView.ResultsOfSave(777, null);
            }

            using (PlayBack)
            {
                var presenter = createSUT();
                staffSavedEventRaiser.Raise(mockView, eventArgs);
            }
        }

        [Test]
        public void Should_return_notification_from_management_task_with_results_of_save()
        {
            var staffDetails = createBadStaffDetails();
            var eventArgs = new StaffSavedEventArgs(staffDetails);

            // A mocked NotificationDTO gives a distinct instance that the view must receive
            // unchanged.
            var notification = CreateMock<NotificationDTO>();

            using (Record)
            {
                mockView.StaffSaved += null;
                staffSavedEventRaiser = LastCall.Constraints(Is.NotNull()).GetEventRaiser();

                // OutRef makes the stubbed save hand back this notification through its out
                // parameter, along with the id 777.
                SetupResult.For(mockManagementTask.SaveChangesUsing(staffDetails, out notification)).OutRef(notification).Return(777);

                // Expected with that same instance, so the presenter must pass on exactly what the
                // task returned.
                mockView.ResultsOfSave(777, notification);
            }

            using (PlayBack)
            {
                var presenter = createSUT();
                staffSavedEventRaiser.Raise(mockView, eventArgs);
            }
        }

        /// <summary>
        /// Filled-in details with a three-byte photo marked for update.
        /// </summary>
        static StaffDTO createGoodStaffDetails()
        {
            var staffPhoto = new StaffPhotoDTO();
            staffPhoto.Data = new byte[] {1, 2, 3};
            staffPhoto.SaveOption = PhotoSaveOption.Update;

            return new StaffDTO()
            {
                FirstName = "joe",
                LastName = "bloggs",
                MiddleName = "jeff",
                EmailAddress = "joe@foo.com",
                TelephoneNumber = "0114 458444",
                Extension = "8444",
                Photo = staffPhoto
            };
        }

        /// <summary>
        /// Every text field is empty and the photo option is Leave. The test using it checks only
        /// that the task's notification is passed through, not how the details are judged.
        /// </summary>
        static StaffDTO createBadStaffDetails()
        {
            var staffPhoto = new StaffPhotoDTO();
            staffPhoto.Data = new byte[] { 1, 2, 3 };
            staffPhoto.SaveOption = PhotoSaveOption.Leave;

            return new StaffDTO()
            {
                FirstName = "",
                LastName = "",
                MiddleName = "",
                EmailAddress = "",
                TelephoneNumber = "",
                Extension = "",
                Photo = staffPhoto
            };
        }

        /// <summary>
        /// Runs before each test so recorded expectations do not carry over from one test to the
        /// next.
        /// </summary>
        public override void Before_each_spec()
        {
            mockManagementTask = CreateMock<IStaffManagementTask>();
            mockView = CreateMock<IStaffManagementView>();
            mockViewingTask = CreateMock<IStaffViewingTask>();
        }

        /// <summary>
        /// Builds the presenter with the field mocks; its constructor is where the view's events
        /// get subscribed.
        /// </summary>
        StaffManagementPresenter createSUT()
        {
            return new StaffManagementPresenter(mockManagementTask, mockViewingTask, mockView);
        }
    }
}
