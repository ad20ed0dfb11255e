/*
 * Contract for the staff editing page. It raises Initialize with an optional staff id and
 * StaffSaved with edited details, and it receives locations, existing details and the save result.
 */
namespace WelbeVo.StaffIntranet.Presenters
{
    using System;
    using System.Collections.Generic;
    using WelbeVo.StaffIntranet.DTO;

    public interface IStaffManagementView : IInitializationView<StaffManagementInitializeEventArgs>
    {
        void ShowDetailsOf(StaffDTO staffToManage);

        void DisplayAvailable(IList<LocationDTO> locations);

        event EventHandler<StaffSavedEventArgs> StaffSaved;

        void ResultsOfSave(int staffId, NotificationDTO notification);
    }
}
