/*
 * Specs for PhotoSaveOption.Leave: SaveChangesUsing must not call the photo validator, must call
 * Update with StaffPhotoSavingOptions.Leave when the staff details are valid, and must not call
 * Update when they fail validation.
 */
using WelbeVo.BDD;
using WelbeVo.StaffIntranet.Core;
using WelbeVo.StaffIntranet.DTO;
using NUnit.Framework;
using Rhino.Mocks;
using Rhino.Mocks.Constraints;
using Is = Rhino.Mocks.Constraints.Is;

namespace WelbeVo.StaffIntranet.Task.Test
{
    [TestFixture]
    public class When_saving_photo_with_leave_option_set:StaffManagementTaskSpec
    {
        [Test]
        public void Should_not_validate_photo_passed()
        {
            // arrange
            StaffDTO newStaff = createGoodStaffDetails();
            // Overrides the option on a DTO that does carry JPEG bytes, showing that having photo
            // data alone does not bring on validation.
            newStaff.Photo.SaveOption = PhotoSaveOption.Leave;

            using (Record)
            {
                // Repeat.Never fails the spec if the validator is called at all.
                Expect.Call(mockPhotoValidator.ValidateAgainst(null)).IgnoreArguments().Repeat.Never();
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
        public void Should_call_update_method_to_leave_photo_as_is_if_passes_validation()
        {
            // arrange
            StaffDTO newStaff = createGoodStaffDetails();
            newStaff.Photo.SaveOption = PhotoSaveOption.Leave;

            using (Record)
            {
                // Constraints replace the recorded arguments: any Staff will do, but the option
                // must equal Leave, which checks how PhotoSaveOption maps to the repository
                // option.
                Expect.Call(mockStaffRepository.Update(null, StaffPhotoSavingOptions.Leave)).Constraints(
                    Is.Anything(), Is.Equal(StaffPhotoSavingOptions.Leave)
                    ).Return(0);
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
        public void Should_not_update_if_validation_fails()
        {
            // arrange
            StaffDTO newStaff = createBadStaffDetails();
            // Bad details with Leave, so the failure can come only from the staff fields.
            newStaff.Photo.SaveOption = PhotoSaveOption.Leave;

            using (Record)
            {
                Expect.Call(mockStaffRepository.Update(null, StaffPhotoSavingOptions.Leave)).IgnoreArguments().Repeat.Never();
            }
            // action
            using (PlayBack)
            {
                IStaffManagementTask sut = createSUT();
                NotificationDTO errors;
                sut.SaveChangesUsing(newStaff, out errors);
            }
        }
    }
}
