/*
 * Contract for a paged staff search by name and location with a total count as an out value, for
 * one staff member's details by id, and for the location list.
 */
using System.Collections.Generic;
using WelbeVo.StaffIntranet.Core;
using WelbeVo.StaffIntranet.DTO;

namespace WelbeVo.StaffIntranet.Task {
    public interface IStaffViewingTask {
        IList<StaffDTO> SearchStaffUsing(string lastName, string firstName, int locationid,int StartRowIndex, int MaximumRowSize, out int total );
        StaffDTO RetrieveStaffDetailsFor(int id);
        IList<LocationDTO> RetrieveAvailableLocations();
    }
}
