/*
 * Specs for PhotoSaveOption.Clear: SaveChangesUsing must skip photo validation and, when the staff
 * details are valid, call Update with StaffPhotoSavingOptions.Clear.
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
    public class When_saving_staff_photo_with_clear_photo_option_set : StaffManagementTaskSpec
    {
        [Test]
        public void Should_not_validate_photo()
        {
            // arrange
            StaffDTO newStaff = createGoodStaffDetails();
            // The DTO still holds JPEG bytes, yet Clear must not send them to the validator.
            newStaff.Photo.SaveOption = PhotoSaveOption.Clear;

            using (Record)
            {
                // Any call to the validator fails this spec.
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
        public void Should_call_update_method_to_clear_photo_if_validation_succeeds()
        {
            // arrange
            StaffDTO newStaff = createGoodStaffDetails();
            newStaff.Photo.SaveOption = PhotoSaveOption.Clear;

            using (Record)
            {
                // Constraints accept any Staff but require the option to be exactly Clear.
                Expect.Call(
                    mockStaffRepository.Update(null, StaffPhotoSavingOptions.Clear)
                    ).Constraints(Is.Anything(),
                    Is.Equal(StaffPhotoSavingOptions.Clear)).Return(0);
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
