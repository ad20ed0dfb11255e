/*
 * Base for the StaffManagementTask specs. Before_each_spec creates fresh mocks of the staff
 * repository and the photo validator, and createSUT builds the task over those two fields, so a
 * spec must have run that setup before it calls createSUT. The three factories give staff DTOs for
 * the main cases: valid details with real JPEG bytes, valid details with the photo left as it is,
 * and all text fields empty with the photo set to Clear. The delegates let a spec use Rhino Mocks'
 * Do to run its own body in place of a repository call.
 */
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using WelbeVo.StaffIntranet.Core;
using WelbeVo.StaffIntranet.DTO;
using NUnit.Framework;
using Rhino.Mocks;

namespace WelbeVo.StaffIntranet.Task.Test
{
    public class StaffManagementTaskSpec : AbstractTaskSpec
    {
        protected delegate int UpdateDelegate(Staff staff);
        /// <summary>
        /// Has the same shape as Update(staff, options), so Do can run it and capture the Staff the
        /// task passes.
        /// </summary>
        protected delegate int UpdateWithOptionsDelegate(Staff staff, StaffPhotoSavingOptions options);
        /// <summary>
        /// Assigned anew in Before_each_spec and read by createSUT.
        /// </summary>
        protected IStaffRepository mockStaffRepository;
        protected IPhotoValidator mockPhotoValidator;

        protected static StaffDTO createGoodStaffDetails()
        {
            StaffDTO dto = new StaffDTO();
            dto.FirstName = "joe";
            dto.LastName = "bloggs";
            dto.MiddleName = "jeff";
            dto.EmailAddress = "joe@foo.com";
            dto.TelephoneNumber = "0114 458444";
            dto.Extension = "8444";
            // A blank 200x200 bitmap saved as JPEG gives photo data that is a real encoded image,
            // not arbitrary bytes.
            using (Image image = new Bitmap(200, 200))
            using (MemoryStream newStream = new MemoryStream())
            {
                image.Save(newStream, ImageFormat.Jpeg);
                newStream.Seek(0, SeekOrigin.Begin);
                dto.Photo.Data = newStream.ToArray();
            }
            return dto;
        }

        protected static StaffDTO createGoodStaffDetailsWithNoPhotoUpdate()
        {
            StaffDTO dto = new StaffDTO();
            dto.FirstName = "joe";
            dto.LastName = "bloggs";
            dto.MiddleName = "jeff";
            dto.EmailAddress = "joe@foo.com";
            dto.TelephoneNumber = "0114 458444";
            dto.Extension = "8444";

            // Leave with empty data gives a valid DTO whose photo the task neither checks nor
            // changes.
            dto.Photo.SaveOption = PhotoSaveOption.Leave;
            dto.Photo.Data = new byte[] { };
            return dto;
        }

        protected static StaffDTO createBadStaffDetails()
        {
            StaffDTO dto = new StaffDTO();
            dto.FirstName = "";
            dto.LastName = "";
            dto.MiddleName = "";
            dto.EmailAddress = "";
            dto.TelephoneNumber = "";
            dto.Extension = "";

            // Clear keeps the photo out of validation, so the empty text fields alone produce the
            // errors.
            dto.Photo.SaveOption = PhotoSaveOption.Clear;
            dto.Photo.Data = new byte[] { };
            return dto;
        }

        protected IStaffManagementTask createSUT()
        {
            return new StaffManagementTask(mockStaffRepository, mockPhotoValidator);
        }

        /// <summary>
        /// Fresh mocks for each spec keep expectations recorded in one spec out of the next; a
        /// subclass that overrides this must call base or both fields stay null.
        /// </summary>
        public override void Before_each_spec()
        {
            mockStaffRepository = CreateMock<IStaffRepository>();
            mockPhotoValidator = CreateMock<IPhotoValidator>();
        }
    }
}
