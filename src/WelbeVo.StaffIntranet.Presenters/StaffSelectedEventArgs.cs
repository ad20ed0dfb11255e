/*
 * Carries the id of the staff member picked in a details view to its presenter.
 */
namespace WelbeVo.StaffIntranet.Presenters
{
    using System;

    public class StaffSelectedEventArgs : EventArgs
    {
        public readonly int StaffIdSelected;

        public StaffSelectedEventArgs(int IdSelected)
        {
            StaffIdSelected = IdSelected;
        }
    }
}
