/*
 * Contract for a view that reports a staff selection and shows either the details or an error.
 */
namespace WelbeVo.StaffIntranet.Presenters
{
    using WelbeVo.StaffIntranet.DTO;

    public interface IStaffDetailsView
    {
        event StaffSelectedEventDelegate StaffSelected;

        void ShowDetailsOf(StaffDTO staffSelected);

        void DisplayError(string message);
    }
}
