/*
 * Staff persistence contract: find by id, paged search that returns the total match count, and
 * save with a photo option.
 */
using System.Collections.Generic;

namespace WelbeVo.StaffIntranet.Core
{
    public interface IStaffRepository
    {
        Staff FindBy(int id);
        IList<Staff> WithPagingFindBy(StaffSearchCriteria criteria, int startRowIndex, int maximumRows, out int total);
        int Update(Staff staff, StaffPhotoSavingOptions options);
    }
}
