/*
 * Console staff-search view: Open raises Initialize with the login session id. The presenter
 * answers by setting the write-only CanEditStaff flag, which is echoed, and by passing locations
 * to DisplayAvailable for printing.
 */
using System;
using System.Collections.Generic;
using WelbeVo.StaffIntranet.DTO;
using WelbeVo.StaffIntranet.Presenters;

namespace StaffIntranet.Example
{
    public class ConsoleStaffSearchingView : IStaffSearchingView
    {
        public event EventHandler<StaffSearchingInitializeEventArgs> Initialize;

        public void Open(Guid sessionId)
        {
            Initialize(this, new StaffSearchingInitializeEventArgs(sessionId));
        }

        public bool CanEditStaff
        {
            set { Console.WriteLine("can edit staff: {0}", value); }
        }

        public void DisplayAvailable(IList<LocationDTO> locations)
        {
            Program.Print(locations);
        }
    }
}
