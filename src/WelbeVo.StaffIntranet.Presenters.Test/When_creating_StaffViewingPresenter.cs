/*
 * Specifies how StaffViewingPresenter is constructed. A null task or view must raise
 * ArgumentNullException, and a valid presenter must subscribe to the view's StaffSelected event
 * with a non-null handler. Before_each_spec provides the task and view mocks used by the binding
 * test.
 */
using System;
using WelbeVo.BDD;
using WelbeVo.StaffIntranet.DTO;
using WelbeVo.StaffIntranet.Presenters;
using WelbeVo.StaffIntranet.Task;
using NUnit.Framework;
using Rhino.Mocks;
using Rhino.Mocks.Constraints;
using Is = Rhino.Mocks.Constraints.Is;

namespace WelbeVo.StaffIntranet.Presenter.Test
{
    [TestFixture, Category("StaffViewingPresenter spec")]
    public class When_creating_StaffViewingPresenter : Specification
    {
        readonly MockRepository mocks = new MockRepository();
        IStaffViewingTask mockTask;
        IStaffDetailsView mockView;

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Should_throw_exception_if_task_is_null()
        {
            // A local mock, separate from the field of the same name, so only the null task can
            // cause the throw.
            var mockView = CreateMock<IStaffDetailsView>();
            var presenter = new StaffViewingPresenter(null, mockView);
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Should_throw_exception_if_view_is_null()
        {
            var mockTask = CreateMock<IStaffViewingTask>();
            var presenter = new StaffViewingPresenter(mockTask, null);
        }

        [Test]
        public void Should_bind_to_view_staff_selected_event()
        {
            using (Record)
            {
                // Records a subscription with any non-null handler; constructing the presenter
                // during playback has to make it.
                mockView.StaffSelected += null;
                LastCall.Constraints(Is.NotNull());
            }

            using (PlayBack)
            {
                var presenter = new StaffViewingPresenter(mockTask, mockView);
            }
        }

        /// <summary>
        /// Replaces the field mocks before every test so recordings from one test do not reach the
        /// next.
        /// </summary>
        public override void Before_each_spec()
        {
            mockTask = CreateMock<IStaffViewingTask>();
            mockView = CreateMock<IStaffDetailsView>();
        }
    }
}
