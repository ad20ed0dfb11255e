/*
 * Tells IStaffRepository.Update whether to replace, keep or clear the stored photo.
 */
namespace WelbeVo.StaffIntranet.Core
{
    public enum StaffPhotoSavingOptions
    {
        Update,
        Leave,
        Clear
    }
}
