/*
 * Carries the edited staff details from the management view's save event to the presenter.
 */
namespace WelbeVo.StaffIntranet.Presenters
{
    using System;
    using WelbeVo.StaffIntranet.DTO;
    
    public class StaffSavedEventArgs : EventArgs
    {
        public readonly StaffDTO Details;

        public StaffSavedEventArgs(StaffDTO details)
        {
            Details = details;
        }
    }
}
