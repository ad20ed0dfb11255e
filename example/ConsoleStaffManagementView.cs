/*
 * Console view for creating or editing one staff member. Open raises Initialize with an optional
 * staff id, and Save raises StaffSaved with the edited StaffDTO. The subscribed presenter replies
 * through ShowDetailsOf, DisplayAvailable and ResultsOfSave, each of which prints to the console.
 */
using System;
using System.Collections.Generic;
using WelbeVo.StaffIntranet.DTO;
using WelbeVo.StaffIntranet.Presenters;

namespace StaffIntranet.Example
{
    public class ConsoleStaffManagementView : IStaffManagementView
    {
        public event EventHandler<StaffManagementInitializeEventArgs> Initialize;
        public event EventHandler<StaffSavedEventArgs> StaffSaved;

        /// <summary>
        /// As with Save, raising this with no subscriber throws, so the presenter must attach
        /// before Open or Save is called.
        /// </summary>
        public void Open(Nullable<int> staffId)
        {
            Initialize(this, new StaffManagementInitializeEventArgs(staffId));
        }

        public void Save(StaffDTO details)
        {
            StaffSaved(this, new StaffSavedEventArgs(details));
        }

        public void ShowDetailsOf(StaffDTO staffToManage)
        {
            Program.Print(staffToManage);
        }

        public void DisplayAvailable(IList<LocationDTO> locations)
        {
            Program.Print(locations);
        }

        public void ResultsOfSave(int staffId, NotificationDTO notification)
        {
            Console.WriteLine("staff id: {0}", staffId);
            Program.Print(notification);
        }
    }
}
