/*
 * Holds one instance of each task, created once by the static constructor and shared by every
 * presenter built through its default constructor.
 */
namespace WelbeVo.StaffIntranet.Presenters
{
    using WelbeVo.StaffIntranet.Task;

    public class Tasks
    {
        public static readonly IStaffManagementTask StaffManagementTask;
        public static readonly IStaffViewingTask StaffViewingTask;
        public static readonly IAuthenticationTask AuthenticationTask;

        static Tasks()
        {
            StaffManagementTask = new StaffManagementTask();
            StaffViewingTask = new StaffViewingTask();
            AuthenticationTask = new AuthenticationTask();
        }
    }
}
