/*
 * Specs for StaffManagementTask.SaveChangesUsing with the base class's mocks. With valid details
 * and the photo left as it is, the task calls the repository's Update and returns that call's
 * result as the id, and the Staff it passes carries the DTO's fields and no photo. With empty
 * details it reports a notification for each required field, each reading "<field> cannot be null
 * or left empty". Errors from the photo validator are merged into the same notification.
 */
using System;
using WelbeVo.BDD;
using WelbeVo.StaffIntranet.Core;
using WelbeVo.StaffIntranet.DTO;
using NUnit.Framework;
using Rhino.Mocks;
using Rhino.Mocks.Constraints;

namespace WelbeVo.StaffIntranet.Task.Test
{
    [TestFixture]
    [Category("StaffManagementTask spec")]
    public class When_saving_a_staff_member_with_StaffManagementTask : StaffManagementTaskSpec
    {
        [Test]
        public void Should_leverage_repository_if_validated_ok()
        {
            // arrange
            StaffDTO newStaff = createGoodStaffDetailsWithNoPhotoUpdate();
            using (Record)
            {
                // IgnoreArguments means the Leave here is only a placeholder; the spec checks just
                // that Update is called.
                Expect.Call(mockStaffRepository.Update(null, StaffPhotoSavingOptions.Leave)).IgnoreArguments().Return(0);
            }

            // assert & action
            using (PlayBack)
            {
                IStaffManagementTask sut = createSUT();
                NotificationDTO errors;
                sut.SaveChangesUsing(newStaff, out errors);
            }
        }

        [Test]
        public void Should_return_id_from_staff_repository_on_save()
        {
            // arrange
            StaffDTO newStaff = createGoodStaffDetailsWithNoPhotoUpdate();
            using (Record)
            {
                // A distinctive value, so the assertion below shows the id is passed through from
                // Update unchanged.
                Expect.Call(mockStaffRepository.Update(null, StaffPhotoSavingOptions.Leave)).IgnoreArguments().Return(777);
            }

            // assert & action  
            using (PlayBack)
            {
                IStaffManagementTask sut = createSUT();
                NotificationDTO errors;
                Assert.AreEqual(777, sut.SaveChangesUsing(newStaff, out errors));
            }
        }

        [Test]
        public void Should_return_correct_notification_results_from_validating_staff_domain_object()
        {
            // Four required fields fail here; the middle name and email address are not asserted.
            StaffDTO newStaff = createBadStaffDetails();

            // Nothing is recorded, so this spec rests only on the returned notification.
            IStaffManagementTask sut = createSUT();
            NotificationDTO errors;
            sut.SaveChangesUsing(newStaff, out errors);

            // Errors are keyed by the lower-case field name, for example "firstname".
            Assert.IsTrue(errors.ErrorExists("firstname"));
            Assert.IsTrue(errors.ErrorExists("lastname"));
            Assert.IsTrue(errors.ErrorExists("telephonenumber"));
            Assert.IsTrue(errors.ErrorExists("extension"));
            Assert.AreEqual("firstname cannot be null or left empty",
                errors.GetError("firstname").Message);
            Assert.AreEqual("lastname cannot be null or left empty",
                errors.GetError("lastname").Message);
            Assert.AreEqual("telephonenumber cannot be null or left empty",
                errors.GetError("telephonenumber").Message);
            Assert.AreEqual("extension cannot be null or left empty",
                errors.GetError("extension").Message);
        }

        [Test]
        public void Should_create_correct_staff_domain_object_from_dto()
        {
            // arrange
            StaffDTO newStaff = createGoodStaffDetailsWithNoPhotoUpdate();
            // Filled in by the Do delegate during playback so the asserts can inspect the Staff
            // built from the DTO.
            Staff staffTestSpy = null; // want to see what staff object is used to call
            // assert
            using (Record)
            {
                // Do runs the delegate in place of a fixed Return: it stores the Staff it receives
                // and returns 0.
                Expect.Call(mockStaffRepository.Update(null, StaffPhotoSavingOptions.Leave)).IgnoreArguments().Do(
                    new UpdateWithOptionsDelegate(
                        delegate(Staff staff, StaffPhotoSavingOptions options) { staffTestSpy = staff; return 0; })
                        ); // we are specificaly telling the repository to leave the photo in record and playback! important!
            }
            // action
            using (PlayBack)
            {
                IStaffManagementTask sut = createSUT();
                NotificationDTO errors;
                sut.SaveChangesUsing(newStaff, out errors);

                Assert.AreEqual(newStaff.FirstName, staffTestSpy.FirstName);
                Assert.AreEqual(newStaff.MiddleName, staffTestSpy.MiddleName);
                Assert.AreEqual(newStaff.LastName, staffTestSpy.LastName);
                Assert.AreEqual(newStaff.EmailAddress, staffTestSpy.EmailAddress);
                Assert.AreEqual(newStaff.TelephoneNumber, staffTestSpy.TelephoneNumber);
                Assert.AreEqual(newStaff.Extension, staffTestSpy.Extension);
                // The DTO had Leave with empty data, so the Staff built from it carries no photo.
                Assert.IsNull(staffTestSpy.Photo);
            }
        }

        [Test]
        public void Should_merge_results_of_photo_validation_with_staff_validation()
        {
            // arrange
             StaffDTO staffDto = createGoodStaffDetails();
             // Holds one error, and the validator returns it for any photo.
             DomainObjectValidationResult resultsOfValidation = new DomainObjectValidationResult();
             resultsOfValidation.Register(new ValidationResultItem("badPhoto", "bad photo"));
             using (Record)
             {
                 // SetupResult stubs the validator without requiring any call count.
                 SetupResult.For(mockPhotoValidator.ValidateAgainst(null)).IgnoreArguments().Return(resultsOfValidation);
             }
            // action & assert
             using (PlayBack)
             {
                 IStaffManagementTask sut = createSUT();
                 NotificationDTO errors;
                 sut.SaveChangesUsing(staffDto, out errors);
                 
                 // Exactly one error shows that the valid staff fields add none and that the photo
                 // error was carried into the notification.
                 Assert.AreEqual(1, errors.Errors.Count);
                 Assert.AreEqual("badPhoto", errors.GetError("badPhoto").Id);
                 Assert.AreEqual("bad photo", errors.GetError("badPhoto").Message);
             }
        }
    }
}
