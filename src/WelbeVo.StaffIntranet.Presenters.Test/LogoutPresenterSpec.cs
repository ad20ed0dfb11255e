/*
 * Specifies LogoutPresenter, which is built from an authentication task and a logout view, and
 * construction must reject either one when null. Logout(sessionId) passes the id to the task's
 * InvalidateSessionFor and turns the returned SessionInvalidationResult into a NotificationDTO
 * handed to the view's Display. NotFound becomes an error keyed user_not_logged_in, and
 * Invalidated becomes an info keyed user_logged_out. A delegate captures the Display argument so
 * the test can inspect the notification after the call.
 */
using System;
using WelbeVo.StaffIntranet.Presenters;
using WelbeVo.StaffIntranet.Task;
using WelbeVo.StaffIntranet.DTO;
using WelbeVo.StaffIntranet.Core;
using Rhino.Mocks;
using NUnit.Framework;
using WelbeVo.BDD;

namespace WelbeVo.StaffIntranet.Presenters.Test
{
    #region LogoutPresenter spec

    [TestFixture, Category("LogoutPresenter spec")]
    public class When_creating_LogoutPresenter : Specification
    {
        /// <summary>
        /// The view is a real mock, so only the null task can cause the expected
        /// ArgumentNullException.
        /// </summary>
        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Should_throw_exception_if_task_is_null()
        {
            // Arrange
            var mockView = CreateMock<ILogoutView>();
           
            // Act
            var sut = createSUT(null, mockView);

            // Assert
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Should_throw_exception_if_view_is_null()
        {
            // Arrange
            var mockTask = CreateMock<IAuthenticationTask>();

            // Act
            var sut = createSUT(mockTask, null);

            // Assert
        }

        public override void Before_each_spec()
        {
        }

        private LogoutPresenter createSUT(IAuthenticationTask task, ILogoutView view)
        {
            return new LogoutPresenter(task, view);
        }
    }

    [TestFixture, Category("LogoutPresenter spec")]
    public class When_logging_out : Specification
    {
        [Test]
        public void Should_ask_task_to_logout_using_correct_session_id()
        {
            // Arrange
            var sessionId = Guid.NewGuid();
            var mockTask = CreateMock<IAuthenticationTask>();
            var mockView = CreateMock<ILogoutView>();

            LogoutPresenter sut;

            using (Record)
            {
                // Expect.Call, unlike SetupResult, makes the call required, so this test proves
                // Logout forwards the exact sessionId it was given; the return value only lets the
                // presenter carry on.
                Expect.Call(mockTask.InvalidateSessionFor(sessionId))
                    .Return(SessionInvalidationResult.Invalidated);
            }

            // Act
            using (PlayBack)
            {
                sut = createSUT(mockTask, mockView);
                sut.Logout(sessionId);
            }
        }

        [Test]
        public void Should_tell_view_user_not_logged_in_if_session_not_found()
        {
            // Arrange
            var sessionId = Guid.Empty;
            var mockTask = CreateMock<IAuthenticationTask>();
            var mockView = CreateMock<ILogoutView>();

            // The spy starts as NotificationDTO.Empty and is replaced only when the presenter
            // calls Display, so the assertions below read whatever notification the view received.
            NotificationDTO notificationTestSpy = NotificationDTO.Empty;

            LogoutPresenter sut;

            using (Record)
            {
                // SetupResult supplies a canned NotFound without requiring the call, and it still
                // matches only the same sessionId that Logout receives below.
                SetupResult.For(mockTask.InvalidateSessionFor(sessionId))
                    .Return(SessionInvalidationResult.NotFound);

                // Records a Display call with any argument and, through Do, copies the
                // notification into the spy instead of doing nothing.
                mockView.Display(null);
                LastCall.IgnoreArguments()
                    .Do(new Action<NotificationDTO>(delegate(NotificationDTO notification) { notificationTestSpy = notification; }));
            }

            // Act
            using (PlayBack)
            {
                sut = createSUT(mockTask, mockView);
                sut.Logout(sessionId);

                // GetError looks the error up by key, so this test fixes both the key
                // user_not_logged_in and its message text.
                Assert.IsTrue(notificationTestSpy.HasErrors);
                Assert.AreEqual("Not logged in", 
                    notificationTestSpy.GetError("user_not_logged_in").Message);
            }
        }

        [Test]
        public void Should_tell_view_user_logged_out_if_successfully_invalidated_session()
        {
            // Arrange
            var sessionId = Guid.Empty;
            var mockTask = CreateMock<IAuthenticationTask>();
            var mockView = CreateMock<ILogoutView>();

            NotificationDTO notificationTestSpy = NotificationDTO.Empty;

            LogoutPresenter sut;

            using (Record)
            {
                SetupResult.For(mockTask.InvalidateSessionFor(sessionId))
                    .Return(SessionInvalidationResult.Invalidated);

                mockView.Display(null);
                LastCall.IgnoreArguments()
                    .Do(new Action<NotificationDTO>(delegate(NotificationDTO notification) { notificationTestSpy = notification; }));
            }

            // Act
            using (PlayBack)
            {
                sut = createSUT(mockTask, mockView);
                sut.Logout(sessionId);

                // The successful path reports through infos rather than errors, under the key
                // user_logged_out.
                Assert.IsTrue(notificationTestSpy.HasInfos);
                Assert.AreEqual("Successfully logged out",
                    notificationTestSpy.GetInfo("user_logged_out").Message);
            }
        }

        public override void Before_each_spec()
        {
        }

        private LogoutPresenter createSUT(IAuthenticationTask task, ILogoutView view)
        {
            return new LogoutPresenter(task, view);
        }
    }

    #endregion
}
