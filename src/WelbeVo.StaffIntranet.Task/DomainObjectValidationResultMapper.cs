/*
 * Turns a domain validation result into a NotificationDTO, adding one error per result item, keyed
 * by the item's ValidationId and carrying its message.
 */
using WelbeVo.StaffIntranet.DTO;
using WelbeVo.StaffIntranet.Core;

namespace WelbeVo.StaffIntranet.Task {
    public class DomainObjectValidationResultMapper {
        public DomainObjectValidationResultMapper() {
        }

        public NotificationDTO MapFrom(DomainObjectValidationResult result) {
            NotificationDTO notification = new NotificationDTO();
            foreach (ValidationResultItem item in result.Results) {
                notification.AddError(item.ValidationId, item.Message);
            }
            return notification;
        }
    }
}
