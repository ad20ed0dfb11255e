/*
 * Specifies StaffPhotoPresenter, which is built from an IStaffViewingTask and returns photo bytes
 * for a staff id. RetrievePhotoFor asks the task for that id's staff details and returns their
 * Photo.Data. When the task returns null, it returns an empty byte array instead. Before_each_spec
 * assigns the mock task that the display tests use.
 */
using System;
using WelbeVo.StaffIntranet.Presenters;
using WelbeVo.StaffIntranet.Task;
using WelbeVo.StaffIntranet.DTO;
using WelbeVo.StaffIntranet.Core;
using Rhino.Mocks;
using NUnit.Framework;
using WelbeVo.BDD;

namespace WelbeVo.StaffIntranet.Presenter.Test
{
    [TestFixture, Category("StaffPhotoPresenter spec")]
    public class When_creating_StaffPhotoPresenter : Specification
    {
        /// <summary>
        /// Construction with a null task must throw ArgumentNullException, and the attribute is the
        /// whole assertion.
        /// </summary>
        [Test, ExpectedException(typeof(ArgumentNullException))]
        public void Should_throw_null_exception_if_task_is_null()
        {
            // Arrange
            IStaffViewingTask task = null;

            // Act
            StaffPhotoPresenter sut = new StaffPhotoPresenter(task);

            // Assert
        }

        public override void Before_each_spec()
        {
        }
    }

    [TestFixture, Category("StaffPhotoPresenter spec")]
    public class When_displaying_photo_with_StaffPhotoPresenter : Specification
    {
        MockRepository mocks = new MockRepository();

        private int id = 1;

        IStaffViewingTask mockTask;

        StaffPhotoPresenter sut;

        [Test]
        public void Should_leverage_task_when_asked_for_photo_data()
        {
            // Arrange
            byte[] expectedData = new byte[] { 1, 2, 3 };
            StaffDTO staffDetails = new StaffDTO();
            // This relies on new StaffDTO() already holding a Photo object, since only its Data is
            // assigned here.
            staffDetails.Photo.Data = expectedData;

            using (Record)
            {
                // The call is expected with the exact id, so the test fails unless the presenter
                // passes its argument through to the task.
                Expect.Call(mockTask.RetrieveStaffDetailsFor(this.id)).Return(staffDetails);
            }

            // Act
            using (PlayBack)
            {
                sut = new StaffPhotoPresenter(mockTask);
                sut.RetrievePhotoFor(this.id);
            }
        }

        [Test]
        public void Should_return_correct_data_when_asked_for_photo_data()
        {
            // Arrange
            byte[] expectedData = new byte[] { 1, 2, 3 };
            StaffDTO staffDetails = new StaffDTO();
            staffDetails.Photo.Data = expectedData;

            using (Record)
            {
                // IgnoreArguments lets the stub answer for any id, so the test checks only that
                // the returned bytes are the task's photo data.
                SetupResult.For(mockTask.RetrieveStaffDetailsFor(0))
                    .IgnoreArguments().Return(staffDetails);
            }

            // Act
            using (PlayBack)
            {
                sut = new StaffPhotoPresenter(mockTask);
                Assert.AreEqual(expectedData, sut.RetrievePhotoFor(this.id));
            }
        }

        [Test]
        public void Should_return_zero_byte_data_when_asked_for_photo_data_if_staff_does_not_exist()
        {
            // Arrange
            using (Record)
            {
                // A null result here stands for a staff id the task cannot find.
                SetupResult.For(mockTask.RetrieveStaffDetailsFor(0))
                    .IgnoreArguments().Return(null);
            }

            // Act
            using (PlayBack)
            {
                sut = new StaffPhotoPresenter(mockTask);
                // NUnit compares arrays element by element, so any zero-length array returned for
                // the missing staff member passes.
                Assert.AreEqual(new byte[0], sut.RetrievePhotoFor(this.id));
            }
        }

        public override void Before_each_spec()
        {
            mockTask = CreateMock<IStaffViewingTask>();
        }
    }
}
