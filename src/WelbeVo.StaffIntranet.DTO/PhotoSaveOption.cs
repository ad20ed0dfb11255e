/*
 * DTO-side counterpart of StaffPhotoSavingOptions, with the same three members in the same order.
 */
namespace WelbeVo.StaffIntranet.DTO
{
    public enum PhotoSaveOption
    {
        Update,
        Leave,
        Clear
    }
}
