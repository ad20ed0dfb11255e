/*
 * Photo bytes plus the option that says how a save should treat them.
 */
namespace WelbeVo.StaffIntranet.DTO
{
    public class StaffPhotoDTO
    {
        public byte[] Data { get; set; }
        public PhotoSaveOption SaveOption { get; set; }
    }
}
