/*
 * Specifies how StaffManagementPresenter is constructed. Each of its three dependencies is
 * rejected with ArgumentNullException when null, and a valid presenter subscribes to both the
 * view's Initialize and StaffSaved events. The null tests rely on the ExpectedException attribute,
 * so they pass only if the constructor throws. The binding tests record a subscription with any
 * non-null handler, then construct the presenter during playback, which is where the subscription
 * has to occur.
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
    [TestFixture, Category("StaffManagementPresenter spec")]
    public class When_creating_StaffManagementPresenter : Specification
    {
        [Test]
        [ExpectedException(typeof(ArgumentNullException))]
        public void Should_throw_exception_if_management_task_is_null()
        {
            var mockView = CreateMock<IStaffManagementView>();
            var viewingTask = CreateMock<IStaffViewingTask>();
            // Only the management task is null; the other two arguments are valid mocks, so only
            // this argument can cause the throw.
            var presenter = new StaffManagementPresenter(null, viewingTask, mockView);
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Should_throw_exception_if_viewing_task_is_null()
        {
            var mockView = CreateMock<IStaffManagementView>();
            var managementTask = CreateMock<IStaffManagementTask>();
            var presenter = new StaffManagementPresenter(managementTask, null, mockView);
        }

        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Should_throw_exception_if_view_is_null()
        {
            var managementTask = CreateMock<IStaffManagementTask>();
            var viewingTask = CreateMock<IStaffViewingTask>();
            // Only the constructor call matters; it must throw before anything is assigned.
            var p = new StaffManagementPresenter(managementTask, viewingTask, null);
        }

        [Test]
        public void Should_bind_to_initialize_event()
        {
            var mockView = CreateMock<IStaffManagementView>();
            var managementTask = CreateMock<IStaffManagementTask>();
            var viewingTask = CreateMock<IStaffViewingTask>();

            using (Record)
            {
                // Is.NotNull accepts whatever handler the presenter attaches while ruling out a
                // null one.
                mockView.Initialize += null;
                LastCall.Constraints(Is.NotNull());
            }

            using (PlayBack)
            {
                // Construction is the only action, so the subscription recorded above has to
                // happen inside the constructor.
                var presenter = new StaffManagementPresenter(managementTask, viewingTask, mockView);
            }
        }

        [Test]
        public void Should_bind_to_staff_saved_event()
        {
            var mockView = CreateMock<IStaffManagementView>();
            var managementTask = CreateMock<IStaffManagementTask>();
            var viewingTask = CreateMock<IStaffViewingTask>();

            using (Record)
            {
                // The matching check for StaffSaved; together with the test above it covers both
                // events the constructor binds.
                mockView.StaffSaved += null;
                LastCall.Constraints(Is.NotNull());
            }

            using (PlayBack)
            {
                var presenter = new StaffManagementPresenter(managementTask, viewingTask, mockView);
            }
        }

        public override void Before_each_spec()
        {
            //in here since we have nothing to set up before each spec
        }
    }
}
