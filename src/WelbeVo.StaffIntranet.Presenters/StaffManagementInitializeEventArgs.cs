/*
 * Start-up data for the staff management view; a null StaffId means no existing staff member is
 * loaded.
 */
namespace WelbeVo.StaffIntranet.Presenters
{
    using System;

    public class StaffManagementInitializeEventArgs : EventArgs
    {
        public readonly Nullable<int> StaffId = null;

        public StaffManagementInitializeEventArgs(Nullable<int> staffId)
        {
            this.StaffId = staffId;
        }
    }
}
