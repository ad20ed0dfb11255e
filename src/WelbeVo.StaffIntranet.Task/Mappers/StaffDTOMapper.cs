/*
 * Converts between the Staff domain object and StaffDTO in both directions. It copies names,
 * contact fields and the location id field by field, and handles the photo separately in each
 * direction.
 */
using WelbeVo.StaffIntranet.DTO;
using WelbeVo.StaffIntranet.Core;
using System.Diagnostics.CodeAnalysis;

namespace WelbeVo.StaffIntranet.Task.Mappers
{
    public class StaffDTOMapper
    {
        public StaffDTO MapFrom(Staff staff) {
            if (staff == null) return null;

            StaffDTO staffDTO = new StaffDTO();
            staffDTO.Id = staff.Id;
            staffDTO.LastName = staff.LastName;
            staffDTO.MiddleName = staff.MiddleName;
            staffDTO.FirstName = staff.FirstName;
            staffDTO.EmailAddress = staff.EmailAddress;
            staffDTO.TelephoneNumber = staff.TelephoneNumber;
            staffDTO.Extension = staff.Extension;
            // Precondition: staff.Location must not be null, because its Id is read directly.
            staffDTO.LocationId = staff.Location.Id;
            
            // Photo bytes are copied only when present. They are written into the DTO's existing
            // Photo object rather than a new one.
            if(staff.Photo != null)
                staffDTO.Photo.Data = staff.Photo;
            return staffDTO;
        }

        public Staff MapFrom(StaffDTO staffDTO) {
            if (staffDTO == null) return null;

            Staff staff = new Staff();
            staff.Id = staffDTO.Id;
            staff.LastName = staffDTO.LastName;
            staff.MiddleName = staffDTO.MiddleName;
            staff.FirstName = staffDTO.FirstName;
            staff.EmailAddress = staffDTO.EmailAddress;
            staff.TelephoneNumber = staffDTO.TelephoneNumber;
            staff.Extension = staffDTO.Extension;
            // The rebuilt Location carries just the id; its other properties keep their defaults.
            staff.Location = new Location();
            staff.Location.Id = staffDTO.LocationId;

            // The photo is copied only when the DTO asks for an update and carries data. With any
            // other save option or with null data, staff.Photo keeps its default.
            if(staffDTO.Photo.SaveOption == PhotoSaveOption.Update && staffDTO.Photo.Data != null)
                staff.Photo = staffDTO.Photo.Data;
            return staff;
        }
    }
}
