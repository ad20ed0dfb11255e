/*
 * Serves a staff member's photo bytes by id, looked up through the staff viewing task; it binds to
 * no view.
 */
namespace WelbeVo.StaffIntranet.Presenters
{
    using System;
    using WelbeVo.StaffIntranet.Task;

    public class StaffPhotoPresenter
    {
        private IStaffViewingTask task;

        public StaffPhotoPresenter() 
            : this(Tasks.StaffViewingTask)
        {
        }

        public StaffPhotoPresenter(IStaffViewingTask task)
        {
            if (task == null) throw new ArgumentNullException("task", "task cannot be null");

            this.task = task;
        }

        public byte[] RetrievePhotoFor(int Id)
        {
            var staff = task.RetrieveStaffDetailsFor(Id);
            // An unknown id yields an empty array rather than null.
            if (staff == null) return new byte[0];
            else return staff.Photo.Data;

        }
    }
}
