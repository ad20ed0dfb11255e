/*
 * Console staff-details view: Select raises StaffSelected with a staff id, and the subscribed
 * presenter answers through ShowDetailsOf, which prints the StaffDTO, or through DisplayError.
 */
using System;
using WelbeVo.StaffIntranet.DTO;
using WelbeVo.StaffIntranet.Presenters;

namespace StaffIntranet.Example
{
    public class ConsoleStaffDetailsView : IStaffDetailsView
    {
        public event StaffSelectedEventDelegate StaffSelected;

        public void Select(int staffId)
        {
            // With no subscriber the event is null and this throws, so the presenter must attach
            // first.
            StaffSelected(this, new StaffSelectedEventArgs(staffId));
        }

        public void ShowDetailsOf(StaffDTO staffSelected)
        {
            Program.Print(staffSelected);
        }

        public void DisplayError(string message)
        {
            Console.WriteLine(message);
        }
    }
}
