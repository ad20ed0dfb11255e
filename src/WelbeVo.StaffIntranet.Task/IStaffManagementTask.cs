/*
 * Contract for saving staff details, with validation problems passed back through an out
 * NotificationDTO.
 */
using WelbeVo.StaffIntranet.Core;
using WelbeVo.StaffIntranet.DTO;

namespace WelbeVo.StaffIntranet.Task {
    public interface IStaffManagementTask {
        int SaveChangesUsing(StaffDTO staffDetails, out NotificationDTO notification);
    }
}
