/*
 * Contract for a view that only displays the notification produced by logging out.
 */
namespace WelbeVo.StaffIntranet.Presenters
{
    using WelbeVo.StaffIntranet.DTO;

    public interface ILogoutView
    {
        void Display(NotificationDTO notification);
    }
}
