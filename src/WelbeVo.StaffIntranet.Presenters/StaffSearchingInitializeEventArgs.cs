/*
 * Start-up data for the staff search view: the session id used to decide whether editing is
 * allowed.
 */
namespace WelbeVo.StaffIntranet.Presenters
{
    using System;

    public class StaffSearchingInitializeEventArgs : EventArgs
    {
        public readonly Guid SessionId = Guid.Empty;

        public StaffSearchingInitializeEventArgs(Guid SessionId)
        {
            this.SessionId = SessionId;
        }
    }
}
