/*
 * Pairs a location id with its text, such as the "London" the specs expect.
 */
namespace WelbeVo.StaffIntranet.DTO
{
    public class LocationDTO
    {
        public int Id { get; set; }
        public string Value { get; set; }
    }
}
