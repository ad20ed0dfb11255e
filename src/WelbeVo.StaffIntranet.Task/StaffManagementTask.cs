/*
 * Validates staff details coming from the UI and stores them only when valid. The DTO is mapped to
 * a Staff domain object, and its own validation is merged with photo validation when a new photo
 * is uploaded. The combined result is always turned into a notification for the caller.
 * Dependencies come from IoC unless passed to the constructors, which reject null.
 */
using System;
using WelbeVo.StaffIntranet.Core;
using WelbeVo.StaffIntranet.DTO;
using WelbeVo.StaffIntranet.Task.Infrastructure.Service;
using WelbeVo.StaffIntranet.Task.Mappers;

namespace WelbeVo.StaffIntranet.Task {
    public class StaffManagementTask : AbstractTask, IStaffManagementTask {
        private IStaffRepository staffRepository;
        private IPhotoValidator photoValidator;

        public StaffManagementTask() {
            staffRepository = IoC.Resolve<IStaffRepository>();
            photoValidator = IoC.Resolve<IPhotoValidator>();
        }

        public StaffManagementTask(IStaffRepository staffRepository) {
            if (staffRepository == null)
                throw new ArgumentNullException("staffRepository", "staff repository cannot be null");
            this.staffRepository = staffRepository;
            photoValidator = IoC.Resolve<IPhotoValidator>();
        }

        public StaffManagementTask(IStaffRepository staffRepository, IPhotoValidator photoValidator) {
            if (staffRepository == null)
                throw new ArgumentNullException("staffRepository", "staff repository cannot be null");
            if (photoValidator == null)
                throw new ArgumentNullException("photoValidator", "photo validator cannot be null");
            this.staffRepository = staffRepository;
            this.photoValidator = photoValidator;
        }

        #region IStaffManagementTask Members

        /// <summary>
        /// Returns the id from the repository update when valid, or the incoming id unchanged when
        /// not. A new staff member that fails validation therefore gets 0 back and nothing is
        /// stored; the notification is set in both cases.
        /// </summary>
        public int SaveChangesUsing(StaffDTO staffDetails, out NotificationDTO notification) {
            Staff staff = new StaffDTOMapper().MapFrom(staffDetails);
            DomainObjectValidationResult result = staff.Validate();
            // Photo bytes are checked only for Update; Leave and Clear carry no new data to check.
            if (staffDetails.Photo.SaveOption == PhotoSaveOption.Update)
                result.Merge(photoValidator.ValidateAgainst(staffDetails.Photo.Data).Results);

            notification = new DomainObjectValidationResultMapper().MapFrom(result);
            if (!result.IsValid) return staffDetails.Id;

            return staffRepository.Update(staff, SavingOptionFor(staffDetails.Photo.SaveOption));
        }

        #endregion

        /// <summary>
        /// Leave and Clear map by name, and Update or any other value maps to Update.
        /// </summary>
        private static StaffPhotoSavingOptions SavingOptionFor(PhotoSaveOption saveOption) {
            switch (saveOption) {
                case PhotoSaveOption.Leave:
                    return StaffPhotoSavingOptions.Leave;
                case PhotoSaveOption.Clear:
                    return StaffPhotoSavingOptions.Clear;
                default:
                    return StaffPhotoSavingOptions.Update;
            }
        }
    }
}
