/*
 * Flat transfer form of Staff, carrying the location as a bare id and the photo as a
 * StaffPhotoDTO.
 */
namespace WelbeVo.StaffIntranet.DTO
{
    public class StaffDTO
    {
        public StaffDTO()
        {
            // Photo starts non-null, so callers can set its fields directly; its SaveOption
            // defaults to Update, the enum's first member.
            Photo = new StaffPhotoDTO();
        }

        public int Id { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public string FirstName { get; set; }
        public string EmailAddress { get; set; }
        public string TelephoneNumber { get; set; }
        public string Extension { get; set; }
        public int LocationId { get; set; }
        public StaffPhotoDTO Photo { get; set; }
    }
}
