/*
 * Specifies the constructor of AuthenticationPresenter with NUnit and Rhino Mocks. It must reject
 * a null task or a null view with ArgumentNullException, and it must attach a handler to the
 * view's LoginPerformed event. Expectations are written inside a Record block and exercised inside
 * a PlayBack block. The mocks, Record and PlayBack are inherited from the Specification base.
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
    #region AuthenticationPresenter spec

    [TestFixture, Category("AuthenticationPresenter spec")]
    public class When_creating_AuthenticationPresenter : Specification
    {
        /// <summary>
        /// There is no assertion, because the ExpectedException attribute makes the test pass only
        /// if construction throws ArgumentNullException.
        /// </summary>
        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Should_throw_exception_if_task_is_null()
        {
            // Arrange
            var mockView = CreateMock<IAuthenticationView>();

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

        [Test]
        public void Should_bind_to_login_event()
        {
            // Arrange
            var mockTask = CreateMock<IAuthenticationTask>();
            var mockView = CreateMock<IAuthenticationView>();
            AuthenticationPresenter sut;

            using (Record)
            {
                // Adding null to the event records an expected subscription, and the NotNull
                // constraint below lets it match whatever handler the presenter attaches.
                mockView.LoginPerformed += null;
                LastCall.Constraints(Rhino.Mocks.Constraints.Is.NotNull());
            }

            // Act
            using (PlayBack)
                sut = new AuthenticationPresenter(mockTask, mockView);

            // Assert
        }

        public override void Before_each_spec()
        {
        }

        private AuthenticationPresenter createSUT(IAuthenticationTask task, IAuthenticationView view)
        {
            return new AuthenticationPresenter(task, view);
        }
    }

    #endregion
}
