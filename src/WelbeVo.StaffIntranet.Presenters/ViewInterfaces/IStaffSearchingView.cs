/*
 * Contract for the search page: it raises Initialize with a session id, receives locations, and is
 * told whether editing is allowed.
 */
namespace WelbeVo.StaffIntranet.Presenters
{
    using System.Collections.Generic;
    using WelbeVo.StaffIntranet.DTO;
    
    public interface IStaffSearchingView : IInitializationView<StaffSearchingInitializeEventArgs>
    {
        void DisplayAvailable(IList<LocationDTO> locations);
        bool CanEditStaff { set; }
    }
}
