using NUnit.Framework;
using Rhino.Mocks;
using Rhino.Mocks.Interfaces;
using Is = Rhino.Mocks.Constraints.Is;
using WelbeVo.StaffIntranet.Presenters;
using WelbeVo.BDD;
using WelbeVo.StaffIntranet.DTO;
using WelbeVo.StaffIntranet.Task;

namespace WelbeVo.StaffIntranet.Presenter.Test
{
    [Category("StaffViewingPresenter spec")]
    [TestFixture]
    public class When_displaying_staff_with_StaffViewingPresenter : Specification
    {
        public override void Before_each_spec()
        {
            //Specifications declare local state and field variables at the spec level
            //as they are then injected into the SUT (sut). This then supports improved refactorablility

            mockTask = CreateMock<IStaffViewingTask>();
            mockView = CreateMock<IStaffDetailsView>();
        }

        //Specifications can be specified in sequence or parallel so long as they test one behaviour.
        //They key to BDD is that they aim to test behaviour - the language used for the specification
        //identifies that behaviour. Writing that introduced BDD highlights
        //the fact that TDD did not make it clear what, how, or when one should test
        //embracing BDD identifies that.
        //In the below specifications Given the task returns null; When the view raises the staff notifier
        //Then the presenter pushes the returned value as an error message to the view
        [Test]
        public void Should_return_error_message_to_view_if_no_staff_found()
        {

            var staffSelectedArgs = new StaffSelectedEventArgs(1);

            using (Record)
            {
                // Subscribing null in record mode records the expected subscription; the NotNull
                // constraint below lets the presenter's real handler match it, and GetEventRaiser
                // gives the spec a way to fire that handler.
                mockView.StaffSelected += null;
                LastCall.Constraints(Is.NotNull());
                staffSelectedEventRaiser = LastCall.GetEventRaiser();

                //Constraints allow one to simulate failures in the environment, which especially
                //when distributed should be expected as a matter of course.
                SetupResult.For(mockTask.RetrieveStaffDetailsFor(0)).
                                  IgnoreArguments().
                                  Return(null);
                // This is an expected call with no constraint, so the presenter must pass exactly
                // this message string or the expectation is not met.
                mockView.DisplayError("no staff could be found for selected id");
            }
            using (PlayBack)
            {
                //the SUT is wired at playback between the mock and the presenter.
                sut = new StaffViewingPresenter(mockTask, mockView);
                // The presenter is built during playback so that its subscription meets the
                // recorded expectation; raising then reaches its handler.
                staffSelectedEventRaiser.Raise(sut, staffSelectedArgs);
            }
        }

        /// <summary>
        /// Given the view raises an event, then the presenter returns details to view
        /// </summary>
        [Test]
        public void Should_return_staff_details_to_view()
        {
            var staffSelectedArgs = new StaffSelectedEventArgs(1);

            var returnedStaff = new StaffDTO()
                                    {
                                        Id = 1,
                                        LastName = "Bloggs",
                                        MiddleName = "M",
                                        FirstName = "Joe",
                                        EmailAddress = "joe@foo.example",
                                        TelephoneNumber = "0112 454544",
                                        Extension = "4544",
                                        LocationId = 1
                                    };

            // Photo is used without being created here, so StaffDTO must create it itself or this
            // line throws.
            returnedStaff.Photo.Data = new byte[] { } ;

            using (Record)
            {
                mockView.StaffSelected += null;
                LastCall.Constraints(Is.NotNull());
                staffSelectedEventRaiser = LastCall.GetEventRaiser();

                // IgnoreArguments makes the 0 a placeholder, so any id returns the stub;
                // SetupResult does not require the call to happen.
                SetupResult.For(mockTask.RetrieveStaffDetailsFor(0)).
                                  IgnoreArguments().
                                  Return(returnedStaff);
                mockView.ShowDetailsOf(returnedStaff);
                // Same requires the very instance the task returned, not an equal copy.
                LastCall.Constraints(Is.Same(returnedStaff));
            }

            using (PlayBack)
            {
                sut = new StaffViewingPresenter(mockTask,mockView);
                staffSelectedEventRaiser.Raise(sut, staffSelectedArgs);
            }
            
        }

        [Test]
        public void Should_leverage_task_when_staff_is_selected()
        {
            var staffSelectedArgs = new StaffSelectedEventArgs(1);

            using (Record)
            {
                mockView.StaffSelected += null;
                LastCall.Constraints(Is.NotNull());
                staffSelectedEventRaiser = LastCall.GetEventRaiser();
                // Unlike SetupResult, this expectation checks that the id from the event args (1)
                // reaches the task exactly once.
                Expect.Call(mockTask.RetrieveStaffDetailsFor(1)).Repeat.Once().Return(null);
            }
            using (PlayBack)
            {
                sut = new StaffViewingPresenter(mockTask, mockView);
                staffSelectedEventRaiser.Raise(sut, staffSelectedArgs);
            }
        }

        private MockRepository mocks = new MockRepository();
        private IStaffViewingTask mockTask;
        private IStaffDetailsView mockView;
        private StaffViewingPresenter sut;
        private IEventRaiser staffSelectedEventRaiser;
    }
}
