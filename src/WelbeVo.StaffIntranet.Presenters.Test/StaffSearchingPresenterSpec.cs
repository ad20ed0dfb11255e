/*
 * Specifies StaffSearchingPresenter, which is built from a staff viewing task, an authentication
 * task and a searching view, none of which may be null. The constructor subscribes to the view's
 * Initialize event. When that event fires, the presenter passes the viewing task's locations to
 * the view's DisplayAvailable. It also sets the view's CanEditStaff to the result of
 * CheckSessionAgainst for the session id in the event arguments. SearchForStaffUsing forwards its
 * arguments, including the out count, to the viewing task's SearchStaffUsing and returns its list.
 * Event tests capture a raiser while recording the subscription and fire it during playback.
 */
using System;
using System.Collections.Generic;
using WelbeVo.StaffIntranet.Presenters;
using WelbeVo.StaffIntranet.Task;
using WelbeVo.StaffIntranet.DTO;
using WelbeVo.StaffIntranet.Core;
using Rhino.Mocks;
using Rhino.Mocks.Interfaces;
using NUnit.Framework;
using WelbeVo.BDD;

namespace WelbeVo.StaffIntranet.Presenter.Test
{
    [TestFixture, Category("StaffSearchingPresenter spec")]
    public class When_creating_StaffSearchingPresenter : Specification
    {
        MockRepository mocks = new MockRepository();
        
        IStaffViewingTask mockViewingTask;
        /// <summary>
        /// Before_each_spec fills these fields, and the null-argument tests take mockAuthTask from
        /// here for the argument that is not under test.
        /// </summary>
        IAuthenticationTask mockAuthTask;
        IStaffSearchingView mockView;

        /// <summary>
        /// Only the viewing task is null here, so the ArgumentNullException must come from that
        /// check.
        /// </summary>
        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Should_throw_exception_if_viewing_task_is_null()
        {
            // Arrange
            IStaffSearchingView mockView = CreateMock<IStaffSearchingView>();

            // Act
            StaffSearchingPresenter sut = new StaffSearchingPresenter(null, mockAuthTask, mockView);

            // Assert
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Should_throw_exception_if_view_is_null()
        {
            // Arrange
            IStaffViewingTask mockTask = CreateMock<IStaffViewingTask>();

            // Act
            StaffSearchingPresenter sut = 
                new StaffSearchingPresenter(mockTask, mockAuthTask, null);

            // Assert
        }

        /// <summary>
        /// The auth task is checked like the other two dependencies, so a null one must also throw
        /// ArgumentNullException.
        /// </summary>
        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Should_throw_exception_if_auth_task_is_null()
        {
            // Arrange
            IStaffSearchingView mockView = CreateMock<IStaffSearchingView>();
            IStaffViewingTask mockTask = CreateMock<IStaffViewingTask>();

            // Act
            StaffSearchingPresenter sut =
                new StaffSearchingPresenter(mockTask, null, mockView);

            // Assert
        }

        [Test]
        public void Should_bind_to_initialize_view_event()
        {
            // Arrange
            IStaffSearchingView mockView = CreateMock<IStaffSearchingView>();
            IStaffViewingTask mockTask = CreateMock<IStaffViewingTask>();

            StaffSearchingPresenter sut;
            using (Record)
            {
                // Records that the constructor attaches a non-null handler to Initialize, and the
                // expectation is not met if the constructor never subscribes.
                mockView.Initialize += null;
                LastCall.Constraints(Rhino.Mocks.Constraints.Is.NotNull());
            }

            // Act
            using (PlayBack)
                sut = new StaffSearchingPresenter(mockTask, mockAuthTask, mockView);

            // Assert
        }

        public override void Before_each_spec()
        {
            mockViewingTask = CreateMock<IStaffViewingTask>();
            mockAuthTask = CreateMock<IAuthenticationTask>();
            mockView = CreateMock<IStaffSearchingView>();
        }
    }

    [TestFixture, Category("StaffSearchingPresenter spec")]
    public class When_view_is_initialized : Specification
    {
        MockRepository mocks = new MockRepository();

        IStaffViewingTask mockViewingTask;
        IAuthenticationTask mockAuthTask;
        IStaffSearchingView mockView;
        /// <summary>
        /// The raiser is captured while recording the Initialize subscription, and raising it
        /// during playback invokes the handler the presenter attached, in place of the view firing
        /// the event.
        /// </summary>
        IEventRaiser viewInitializedEventRaiser;

        /// <summary>
        /// Builds the presenter from the mocks that Before_each_spec assigns, so it must be called
        /// after that setup has run.
        /// </summary>
        StaffSearchingPresenter createSUT()
        {
            return new StaffSearchingPresenter(mockViewingTask, mockAuthTask, mockView);
        }

        [Test]
        public void Should_leverage_task_to_bring_back_location_lookup()
        {
            // Arrange
            var stubInitializeEventArgs = new StaffSearchingInitializeEventArgs(Guid.Empty);
            StaffSearchingPresenter sut;

            using (Record)
            {
                mockView.Initialize += null;
                LastCall.Constraints(Rhino.Mocks.Constraints.Is.NotNull());
                // Keeps a raiser for the Initialize event, which reaches the presenter's handler
                // only after the presenter has been constructed and has subscribed during
                // playback.
                viewInitializedEventRaiser = LastCall.GetEventRaiser();

                // Expect.Call makes the location lookup required during initialization, and the
                // null return value is not what is being tested.
                Expect.Call(mockViewingTask.RetrieveAvailableLocations())
                    .Return(null);
            }

            // Act
            using (PlayBack)
            {
                sut = createSUT();
                viewInitializedEventRaiser.Raise(mockView, stubInitializeEventArgs);
            }

            // Assert
        }

        [Test]
        public void Should_return_populated_locations_for_lookup_to_view()
        {
            // Arrange
            var stubInitializeEventArgs = new StaffSearchingInitializeEventArgs(Guid.Empty);
            // Two locations with distinct ids and names give the view a list that can be matched
            // below.
            var locations = new List<LocationDTO>();

            LocationDTO offshore = new LocationDTO();
            offshore.Id = 1;
            offshore.Value = "Isle of Man";
            locations.Add(offshore);

            LocationDTO onshore = new LocationDTO();
            onshore.Id = 2;
            onshore.Value = "Jersey";
            locations.Add(onshore);

            StaffSearchingPresenter sut;

            using (Record)
            {
                mockView.Initialize += null;
                LastCall.Constraints(Rhino.Mocks.Constraints.Is.NotNull());
                viewInitializedEventRaiser = LastCall.GetEventRaiser();

                SetupResult.For(mockViewingTask.RetrieveAvailableLocations()).Return(locations);

                // The call is recorded with the same list instance, so the presenter must hand the
                // task's own list to DisplayAvailable, since List equality is by reference.
                mockView.DisplayAvailable(locations);
            }

            // Act
            using (PlayBack)
            {
                sut = createSUT();
                viewInitializedEventRaiser.Raise(mockView, stubInitializeEventArgs);
            }
        }

        [Test]
        public void Should_check_session_id_against_authentication_task()
        {
            // Arrange
            var sessionId = Guid.NewGuid();
            // A fresh GUID makes the expectation below match only if the presenter forwards the
            // event's own session id.
            var stubInitializeEventArgs = new StaffSearchingInitializeEventArgs(sessionId);

            StaffSearchingPresenter sut;

            using (Record)
            {
                mockView.Initialize += null;
                // IgnoreArguments accepts any handler the presenter subscribes, and GetEventRaiser
                // is chained on that same recorded call.
                viewInitializedEventRaiser = LastCall.IgnoreArguments().GetEventRaiser();

                // Returning false only lets initialization carry on, and the point is that
                // CheckSessionAgainst receives sessionId.
                Expect.Call(mockAuthTask.CheckSessionAgainst(sessionId)).Return(false);
            }

            // Act
            using (PlayBack)
            {
                // Assert
                sut = new StaffSearchingPresenter(mockViewingTask, mockAuthTask, mockView);
                viewInitializedEventRaiser.Raise(mockView, stubInitializeEventArgs);
            }
        }

        [Test]
        public void Should_set_can_edit_staff_to_false_if_invalid_session()
        {
            // Arrange
            var stubInitializeEventArgs = new StaffSearchingInitializeEventArgs(Guid.Empty);
            StaffSearchingPresenter sut;

            using (Record)
            {
                mockView.Initialize += null;
                viewInitializedEventRaiser = LastCall.IgnoreArguments().GetEventRaiser();

                // IgnoreArguments frees the session id, so the test turns only on the returned
                // false.
                Expect.Call(mockAuthTask.CheckSessionAgainst(Guid.Empty)).IgnoreArguments().Return(false);
                // Recording the property set expects the presenter to assign exactly false to
                // CanEditStaff when the session check fails.
                mockView.CanEditStaff = false;
            }

            // Act
            using (PlayBack)
            {
                // Assert
                sut = new StaffSearchingPresenter(mockViewingTask, mockAuthTask, mockView);
                viewInitializedEventRaiser.Raise(mockView, stubInitializeEventArgs);
            }
        }

        [Test]
        public void Should_set_can_edit_staff_to_true_if_session_is_valid()
        {
            // Arrange
            var stubInitializeEventArgs = new StaffSearchingInitializeEventArgs(Guid.Empty);
            StaffSearchingPresenter sut;

            using (Record)
            {
                mockView.Initialize += null;
                viewInitializedEventRaiser = LastCall.IgnoreArguments().GetEventRaiser();

                Expect.Call(mockAuthTask.CheckSessionAgainst(Guid.Empty)).IgnoreArguments().Return(true);
                // This mirrors the invalid-session case: a true check result must be copied into
                // CanEditStaff as true.
                mockView.CanEditStaff = true;
            }

            // Act
            using (PlayBack)
            {
                // Assert
                sut = new StaffSearchingPresenter(mockViewingTask, mockAuthTask, mockView);
                viewInitializedEventRaiser.Raise(mockView, stubInitializeEventArgs);
            }
        }

        /// <summary>
        /// Assigns new mocks to the three fields that createSUT and the tests read; nothing here
        /// records expectations, so each test records its own.
        /// </summary>
        public override void Before_each_spec()
        {
            mockViewingTask = CreateMock<IStaffViewingTask>();
            mockAuthTask = CreateMock<IAuthenticationTask>();
            mockView = CreateMock<IStaffSearchingView>();
        }
    }

    [TestFixture, Category("StaffSearchingPresenter spec")]
    public class When_searching_with_StaffSearchingPresenter : Specification
    {
        MockRepository mocks = new MockRepository();

        IStaffViewingTask mockViewingTask;
        IStaffSearchingView mockView;
        IAuthenticationTask mockAuthTask;

        StaffSearchingPresenter sut;

        /// <summary>
        /// The content of the results list does not matter here, and only the forwarding of the
        /// call is checked.
        /// </summary>
        [Test]
        public void Should_leverage_task_when_search_performed()
        {
            // Arrange
            int resultsCount = 0;
            var results = new List<StaffDTO>();

            using (Record)
            {
                // Expected exactly once with these exact arguments, so the presenter must forward
                // the names, the three integers and the out count unchanged and must not call the
                // task twice.
                Expect.Call(
                        mockViewingTask.SearchStaffUsing("Bloggs", "Joe", 1, 1, 10, out resultsCount)
                    ).Repeat.Once().Return(results);
            }

            // Act
            using (PlayBack)
            {
                sut = new StaffSearchingPresenter(mockViewingTask, mockAuthTask, mockView);
                sut.SearchForStaffUsing("Bloggs", "Joe", 1, 1, 10, out resultsCount);
            }
        }

        [Test]
        public void Should_return_task_results()
        {
            // Arrange
            int resultsCount = 0;

            StaffDTO expected = new StaffDTO();
            expected.Id = 1;
            expected.LastName = "Bloggs";
            expected.MiddleName = "M";
            expected.FirstName = "Joe";
            expected.EmailAddress = "joe@mail.example";
            expected.TelephoneNumber = "0112 454544";
            expected.Extension = "4544";
            expected.LocationId = 1;

            var expectedResults = new List<StaffDTO>();
            expectedResults.Add(expected);

            using (Record)
            {
                // IgnoreArguments lets the stub answer the empty strings and zeros used below, and
                // OutRef(1) sets the out count to 1 for the caller.
                SetupResult.For(
                        mockViewingTask.SearchStaffUsing(null, null, 0, 0, 0, out resultsCount)
                    ).IgnoreArguments().OutRef(1).Return(expectedResults);
            }

            // Act
            using (PlayBack)
            {
                sut = new StaffSearchingPresenter(mockViewingTask, mockAuthTask, mockView);
                var actualResults = sut.SearchForStaffUsing(string.Empty, string.Empty, 0, 0, 0, out resultsCount);

                // NUnit compares the two lists element by element, and the field checks then pin
                // down the single returned StaffDTO.
                Assert.AreEqual(actualResults, expectedResults);
                Assert.AreEqual(expected.Id, actualResults[0].Id);
                Assert.AreEqual(expected.LastName, actualResults[0].LastName);
                Assert.AreEqual(expected.FirstName, actualResults[0].FirstName);
                Assert.AreEqual(expected.MiddleName, actualResults[0].MiddleName);
                Assert.AreEqual(expected.TelephoneNumber, actualResults[0].TelephoneNumber);
                Assert.AreEqual(expected.Extension, actualResults[0].Extension);
                Assert.AreEqual(expected.LocationId, actualResults[0].LocationId);
            }
        }

        public override void Before_each_spec()
        {
            // Only the mocks are prepared here, and each test builds its own presenter into sut.
            mockAuthTask = CreateMock<IAuthenticationTask>();
            mockViewingTask = CreateMock<IStaffViewingTask>();
            mockView = CreateMock<IStaffSearchingView>();
        }
    }
}
