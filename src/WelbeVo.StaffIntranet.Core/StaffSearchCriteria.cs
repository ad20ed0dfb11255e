/*
 * Search filters; in the NHibernate search, an empty name or a LocationId of 0 applies no filter.
 */
namespace WelbeVo.StaffIntranet.Core
{
    public class StaffSearchCriteria
    {
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public int LocationId { get; set; }
    }
}
