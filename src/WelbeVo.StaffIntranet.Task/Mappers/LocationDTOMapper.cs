/*
 * Copies a Location's Id and Value into a new LocationDTO, and returns null for a null location.
 */
using WelbeVo.StaffIntranet.DTO;
using WelbeVo.StaffIntranet.Core;

namespace WelbeVo.StaffIntranet.Task.Mappers {
    public class LocationDTOMapper {
        public LocationDTO MapFrom(Location location) {
            if (location == null) return null;

            LocationDTO dto = new LocationDTO();
            dto.Id = location.Id;
            dto.Value = location.Value;
            return dto;
        }
    }
}
