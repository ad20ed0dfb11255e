/*
 * Integration specs for searching, viewing, photo retrieval and saving of staff against the
 * NHibernate database loaded with staff, location, administrator and loginsession data. Each
 * presenter gets a mocked view whose recorded Do callbacks capture what it shows. The asserted
 * counts and names depend on that stored data: four locations, four staff, staff 4 named Fisco,
 * staff 3 named Black. The save helper raises StaffSaved and captures the id and notification from
 * ResultsOfSave, which the photo and validation specs then check against the repository.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using NUnit.Framework;
using Rhino.Mocks;
using Rhino.Mocks.Interfaces;
using WelbeVo.StaffIntranet.Core;
using WelbeVo.StaffIntranet.DTO;
using WelbeVo.StaffIntranet.Presenters;
using WelbeVo.StaffIntranet.UI.Binding;

namespace WelbeVo.StaffIntranet.Data.NHibernate.Test
{
    [TestFixture, Category("Staff intranet spec")]
    public class When_staff_are_searched_viewed_and_saved : AbstractNHibernateSpec
    {
        [Test]
        public void Should_open_search_screen_with_edit_rights_and_locations()
        {
            IList<LocationDTO> locations = null;
            IStaffSearchingView view = CreateMock<IStaffSearchingView>();
            IEventRaiser initialize;

            using (Record)
            {
                view.Initialize += null;
                initialize = LastCall.IgnoreArguments().GetEventRaiser();
                // Setting the property while recording expects the presenter to set it to true. If
                // it is set otherwise or not at all, VerifyAll reports the expectation as unmet.
                view.CanEditStaff = true;
                view.DisplayAvailable(null);
                LastCall.IgnoreArguments().Do(new Action<IList<LocationDTO>>(delegate(IList<LocationDTO> shown) { locations = shown; }));
            }

            using (PlayBack)
            {
                new StaffSearchingPresenter(view);
                // The same session id the login specs treat as valid.
                initialize.Raise(view, new StaffSearchingInitializeEventArgs(new Guid("E613AC98-9B86-4d06-88CE-55B6B304BEA9")));
            }

            Assert.AreEqual(4, locations.Count);
            Assert.AreEqual("London", locations[3].Value);
        }

        [Test]
        public void Should_search_staff_a_page_at_a_time()
        {
            StaffSearchingPresenter presenter = new StaffSearchingPresenter(CreateMock<IStaffSearchingView>());
            StaffSearchingBindingProxy proxy = new StaffSearchingBindingProxy();

            // The first-name pattern "%j%" matches three stored staff, and start row 2 with at
            // most one row gives a page holding only Doe.
            IList<StaffDTO> page = proxy.RetrieveStaffForBinding(null, "%j%", 0, presenter, 2, 1);

            Assert.AreEqual(1, page.Count);
            Assert.AreEqual("Doe", page[0].LastName);
            Assert.AreEqual(3, proxy.StaffCount(null, "%j%", 0, presenter));
        }

        [Test]
        public void Should_show_details_of_selected_staff()
        {
            StaffDTO details = null;
            IStaffDetailsView view = CreateMock<IStaffDetailsView>();
            IEventRaiser staffSelected;

            using (Record)
            {
                view.StaffSelected += null;
                staffSelected = LastCall.IgnoreArguments().GetEventRaiser();
                view.ShowDetailsOf(null);
                LastCall.IgnoreArguments().Do(new Action<StaffDTO>(delegate(StaffDTO shown) { details = shown; }));
            }

            using (PlayBack)
            {
                new StaffViewingPresenter(view);
                // Selecting id 4 must show that staff member's stored details.
                staffSelected.Raise(view, new StaffSelectedEventArgs(4));
            }

            Assert.AreEqual("Fisco", details.LastName);
            Assert.AreEqual(2, details.LocationId);
        }

        [Test]
        public void Should_fetch_photo_of_staff()
        {
            // Staff 1's stored photo is the bytes 1, 2, 3; NUnit compares arrays element by
            // element.
            Assert.AreEqual(new byte[] { 1, 2, 3 }, new StaffPhotoPresenter().RetrievePhotoFor(1));
        }

        [Test]
        public void Should_open_management_screen_with_locations_and_staff()
        {
            IList<LocationDTO> locations = null;
            StaffDTO details = null;
            IStaffManagementView view = CreateMock<IStaffManagementView>();
            IEventRaiser initialize;

            using (Record)
            {
                view.Initialize += null;
                initialize = LastCall.IgnoreArguments().GetEventRaiser();
                view.DisplayAvailable(null);
                LastCall.IgnoreArguments().Do(new Action<IList<LocationDTO>>(delegate(IList<LocationDTO> shown) { locations = shown; }));
                view.ShowDetailsOf(null);
                LastCall.IgnoreArguments().Do(new Action<StaffDTO>(delegate(StaffDTO shown) { details = shown; }));
            }

            using (PlayBack)
            {
                new StaffManagementPresenter(view);
                // Opening for id 3 must show that staff member and also supply all four locations.
                initialize.Raise(view, new StaffManagementInitializeEventArgs(3));
            }

            Assert.AreEqual(4, locations.Count);
            Assert.AreEqual("Black", details.LastName);
        }

        [Test]
        public void Should_save_new_staff_with_photo()
        {
            int staffId;
            StaffDTO details = createNewStaffDetails();

            // details.Id stays 0 as a new staff member, and the returned id is then used to read
            // the photo back.
            NotificationDTO notification = save(details, out staffId);

            Assert.IsFalse(notification.HasErrors);
            // The photo read back by the returned id must equal the JPEG bytes that were sent.
            Assert.AreEqual(details.Photo.Data, new StaffPhotoPresenter().RetrievePhotoFor(staffId));
        }

        [Test]
        public void Should_refuse_staff_without_first_name_and_store_nothing()
        {
            int staffId;
            int total;
            StaffDTO details = createNewStaffDetails();
            // An empty first name fails Staff validation, and SaveChangesUsing then returns before
            // the repository is updated.
            details.FirstName = string.Empty;

            NotificationDTO notification = save(details, out staffId);

            Assert.AreEqual("firstname cannot be null or left empty", notification.GetError("firstname").Message);
            // A paged search with empty criteria reports a total of 4, the stored staff only, so
            // nothing was inserted.
            new NHibernateStaffRepository().WithPagingFindBy(new StaffSearchCriteria(), 1, 10, out total);
            Assert.AreEqual(4, total);
        }

        /// <summary>
        /// Drives a save the way the view would, by raising StaffSaved. The id and notification
        /// reach the test only through the ResultsOfSave callback, so staffId stays 0 and the
        /// notification null if the presenter never calls it.
        /// </summary>
        private NotificationDTO save(StaffDTO details, out int staffId)
        {
            int savedId = 0;
            NotificationDTO notification = null;
            IStaffManagementView view = CreateMock<IStaffManagementView>();
            IEventRaiser staffSaved;

            using (Record)
            {
                view.StaffSaved += null;
                staffSaved = LastCall.IgnoreArguments().GetEventRaiser();
                view.ResultsOfSave(0, null);
                LastCall.IgnoreArguments().Do(new Action<int, NotificationDTO>(delegate(int id, NotificationDTO result) { savedId = id; notification = result; }));
            }

            using (PlayBack)
            {
                new StaffManagementPresenter(view);
                staffSaved.Raise(view, new StaffSavedEventArgs(details));
            }

            staffId = savedId;
            return notification;
        }

        /// <summary>
        /// Builds new staff at location 2 with a blank 200 by 200 JPEG as photo data; the middle
        /// name is left unset.
        /// </summary>
        private static StaffDTO createNewStaffDetails()
        {
            StaffDTO details = new StaffDTO();
            details.LastName = "Miller";
            details.FirstName = "Jeremy";
            details.EmailAddress = "jeremy@foo.com";
            details.TelephoneNumber = "0121 549851";
            details.Extension = "9851";
            details.LocationId = 2;

            // ToArray copies the encoded bytes before the bitmap and stream are disposed.
            using (Bitmap bitmap = new Bitmap(200, 200))
            using (MemoryStream image = new MemoryStream())
            {
                bitmap.Save(image, ImageFormat.Jpeg);
                details.Photo.Data = image.ToArray();
            }
            return details;
        }

        protected override string[] DataClasses
        {
            get { return new string[] { "staff", "location", "administrator", "loginsession" }; }
        }
    }
}
