/*
 * Specs for PhotoSaveOption.Update: SaveChangesUsing must send the photo to the validator. A
 * result with no errors must lead to Update with StaffPhotoSavingOptions.Update, while any error
 * must stop Update from being called. Before_each_spec calls the base so the mocks exist for
 * createSUT.
 */
using WelbeVo.BDD;
using WelbeVo.StaffIntranet.Core;
using WelbeVo.StaffIntranet.DTO;
using NUnit.Framework;
using Rhino.Mocks;

namespace WelbeVo.StaffIntranet.Task.Test
{
    [TestFixture]
    [Category("StaffManagementTask spec")]
    public class When_saving_staff_photo_with_update_option_set_using_staff_management_task : StaffManagementTaskSpec
    {
        [Test]
        public void Should_validate_passed_photo()
        {
            // arrange
            StaffDTO newStaff = createGoodStaffDetails();
            newStaff.Photo.SaveOption = PhotoSaveOption.Update;

            using (Record)
            {
                // Expect makes the validator call required, and the Empty result means no photo
                // errors.
                Expect.Call(mockPhotoValidator.ValidateAgainst(null)).IgnoreArguments().Return(
                    DomainObjectValidationResult.Empty);
            }
            // action
            using(PlayBack)
            {
                IStaffManagementTask sut = createSUT();
                NotificationDTO errors;
                sut.SaveChangesUsing(newStaff, out errors);
            }
        }

        [Test]
        public void Should_save_photo_over_existing_photo_if_validation_passes()
        {
            // arrange
            StaffDTO newStaff = createGoodStaffDetails();
            newStaff.Photo.SaveOption = PhotoSaveOption.Update;

            using (Record)
            {
                // SetupResult only stubs the validator here; this spec's expectation is on Update.
                SetupResult.For(mockPhotoValidator.ValidateAgainst(null)).IgnoreArguments().Return(
                    DomainObjectValidationResult.Empty);
                // IgnoreArguments means the Update option is not itself checked; only the call is.
                Expect.Call(mockStaffRepository.Update(null, StaffPhotoSavingOptions.Update)).IgnoreArguments().Return(0);
            }
            // action
            using (PlayBack)
            {
                IStaffManagementTask sut = createSUT();
                NotificationDTO errors;
                sut.SaveChangesUsing(newStaff, out errors);
            }
        }

        [Test]
        public void Should_not_save_photo_over_existing_if_validation_fails()
        {
            // arrange
            StaffDTO newStaff = createGoodStaffDetails();
            newStaff.Photo.SaveOption = PhotoSaveOption.Update;
            DomainObjectValidationResult validationResult 
                = new DomainObjectValidationResult();
            // One registered error is enough to block the save.
            validationResult.Register(new ValidationResultItem("errid", "msg"));
            using (Record)
            {
                SetupResult.For(mockPhotoValidator.ValidateAgainst(null)).IgnoreArguments().Return(validationResult);
                // Any Update call fails the spec.
                Expect.Call(mockStaffRepository.Update(null, StaffPhotoSavingOptions.Update)).IgnoreArguments().Repeat.Never();
            }
            // action
            using (PlayBack)
            {
                IStaffManagementTask sut = createSUT();
                NotificationDTO errors;
                sut.SaveChangesUsing(newStaff, out errors);
            }
        }

        public override void Before_each_spec()
        {
            // Without the base call the mock fields stay null, and the constructor specs expect
            // null arguments to throw.
            base.Before_each_spec();
        }
    }
}
