/*
 * Specs for StaffViewingTask's search and location lookup, built on Rhino Mocks record and
 * playback: calls made on the mocked repositories inside a Record block become expectations, and
 * the PlayBack block then drives the task and must meet them. The search specs check that
 * SearchStaffUsing calls WithPagingFindBy, builds a StaffSearchCriteria from its name and location
 * arguments, and maps each returned Staff to a StaffDTO. The location specs check that
 * RetrieveAvailableLocations calls RetrieveLocations and copies Id and Value into LocationDTOs.
 * Two specs make a repository throw and expect an error on an ILog obtained through IoC.
 */
using System.Collections.Generic;
using System;
using WelbeVo.BDD;
using NUnit.Framework;
using WelbeVo.StaffIntranet.Core;
using Rhino.Mocks;
using WelbeVo.StaffIntranet.Task.Infrastructure.Service;
using WelbeVo.StaffIntranet.Task.Infrastructure.Logging;
using WelbeVo.StaffIntranet.DTO;

namespace WelbeVo.StaffIntranet.Task.Test.specs {
   [Category("StaffViewingTask spec")]
   [TestFixture]
   public class When_searching_StaffViewingTask : AbstractTaskSpec {
      public override void Before_each_spec() {
      }

      private IStaffViewingTask createSUT(IStaffRepository staffRepository, ILookupRepository lookupRepository) {
         return new StaffViewingTask(staffRepository, lookupRepository);
      }

      #region specs

      [Test]
      public void Should_leverage_staff_repository_for_returning_staff_on_SearchStaffUsing() {
         IStaffRepository providedStaffRepository = CreateMock<IStaffRepository>();
         ILookupRepository providedLookupRepository = CreateMock<ILookupRepository>();
         IStaffViewingTask sut = createSUT(providedStaffRepository, providedLookupRepository);

         IList<Staff> staffResult = new List<Staff>();
         int total = 0;
         using (Record) {
            // The arguments here are only placeholders; IgnoreArguments lets any criteria, paging
            // values and out value match, so the spec checks only that the call is made, answering
            // with the empty list.
            Expect.Call(providedStaffRepository.WithPagingFindBy(null, 1, 10, out total)).IgnoreArguments().Return(staffResult);
         }
         using (PlayBack) {
            IEnumerable<StaffDTO> results = sut.SearchStaffUsing("lastName", "firstName", 1, 1, 10, out total);
            // The loop walks the results so that any work deferred inside the returned sequence
            // runs within PlayBack, where the expectation is checked.
            foreach(StaffDTO staff in results) {}
         }
      }

      [Test]
      public void Should_create_correct_search_criteria() {
         IStaffRepository providedStaffRepository = CreateMock<IStaffRepository>();
         ILookupRepository providedLookupRepository = CreateMock<ILookupRepository>();
         IList<Staff> staffResult = new List<Staff>();
         StaffSearchCriteria criteria = null;
         IStaffViewingTask sut = createSUT(providedStaffRepository, providedLookupRepository);
         int total = 0;
         using (Record) {
            // Do replaces the mocked call with the delegate, which captures the criteria the task
            // built so the asserts below can inspect it.
            Expect.Call(providedStaffRepository.WithPagingFindBy(null, 1, 10, out total)).IgnoreArguments()
               .Do(new staffPagingFindByDelegate(delegate(StaffSearchCriteria passedCriteria, int start, int max, out int passedTotal) {
                     criteria = passedCriteria;
                     // An out parameter must be assigned before the delegate returns; the empty
                     // list keeps the mapping step trivial.
                     passedTotal = 0;
                     return new List<Staff>();
                  }));
         }
         using (PlayBack) {
            IEnumerable<StaffDTO> results = sut.SearchStaffUsing("Bloggs", "Joe", 1, 1, 10, out total);
            foreach(StaffDTO staff in results) {}

            // Traced from the call above: "Bloggs", "Joe" and the third argument 1 must land in
            // LastName, FirstName and LocationId.
            Assert.AreEqual("Bloggs", criteria.LastName);
            Assert.AreEqual("Joe", criteria.FirstName);
            Assert.AreEqual(1, criteria.LocationId);
         }
      }

      /// <summary>
      /// Do needs a delegate whose signature matches WithPagingFindBy exactly, including the out
      /// total parameter, which the generic Func types cannot express, hence this named delegate
      /// type.
      /// </summary>
      delegate IList<Staff> staffPagingFindByDelegate(StaffSearchCriteria criteria, int startRow, int maxRows, out int total);

      [Test]
      public void Should_leverage_lookup_repository_for_returning_lookup_locations() {
         IStaffRepository providedStaffRepository = CreateMock<IStaffRepository>();
         ILookupRepository providedLookupRepository = CreateMock<ILookupRepository>();
         IStaffViewingTask sut = createSUT(providedStaffRepository, providedLookupRepository);

         IList<Location> lookupResults = new List<Location>();

         using (Record) {
            Expect.Call(providedLookupRepository.RetrieveLocations()).Return(lookupResults);
         }
         using (PlayBack) {
            // The returned list is ignored; the recorded expectation on RetrieveLocations is what
            // this spec checks.
            sut.RetrieveAvailableLocations();
         }
      }

      [Test]
      public void Should_return_populated_lookup_locations() {
         ILookupRepository providedLookupRepository = CreateMock<ILookupRepository>();
         IStaffRepository providedStaffRepository = CreateMock<IStaffRepository>();
         IStaffViewingTask sut = createSUT(providedStaffRepository, providedLookupRepository);

         IList<Location> lookupResults = new List<Location>();
         Location expectedLocation = new Location(1, "Isle of Man");
         lookupResults.Add(expectedLocation);

         using (Record) {
            Expect.Call(providedLookupRepository.RetrieveLocations()).Return(lookupResults);
         }

         using (PlayBack) {
            // One Location with Id 1 and Value "Isle of Man" goes in, so the first LocationDTO
            // must carry the same Id and Value.
            IList<LocationDTO> locations = sut.RetrieveAvailableLocations();
            Assert.AreEqual(expectedLocation.Id, locations[0].Id);
            Assert.AreEqual(expectedLocation.Value, locations[0].Value);
         }
      }

      [Test]
      public void Should_log_exception_when_searching_if_exception_is_raised() {
         int total = 0;
         IStaffRepository providedStaffRepository = CreateMock<IStaffRepository>();
         ILookupRepository providedLookupRepository = CreateMock<ILookupRepository>();
         IStaffViewingTask sut = createSUT(providedStaffRepository, providedLookupRepository);

         IServiceResolver stubbedResolver = CreateMock<IServiceResolver>();
         ILog stubbedLog = CreateMock<ILog>();
         using (Record) {
            // SetupResult allows Resolve<ILog>() any number of times without requiring it, always
            // answering with stubbedLog, while the repository call is set to throw whatever
            // arguments it gets.
            SetupResult.For(stubbedResolver.Resolve<ILog>()).Return(stubbedLog);
            SetupResult.For(providedStaffRepository.WithPagingFindBy(null, 1, 1, out total)).IgnoreArguments().Throw(new Exception());
            // Calling Error on the mock during Record, followed by LastCall.IgnoreArguments,
            // records an expectation that Error is called with any argument when the search fails.
            stubbedLog.Error(null);
            LastCall.IgnoreArguments();
         }
         using (PlayBack) {
            try {
               // The resolver is handed to IoC inside PlayBack and before the search, so the
               // task's log lookup reaches stubbedLog; the empty catch absorbs the exception
               // whether or not the task rethrows it, leaving the logging expectation as the test.
               IoC.InitializeWith(stubbedResolver);
               sut.SearchStaffUsing(String.Empty, String.Empty, 1, 1, 1, out total);
            } catch {}
         }
      }

      [Test]
      public void Should_return_populated_StaffDTO_on_SearchStaffUsing() {
         int total = 0;
         ILookupRepository providedLookupRepository = CreateMock<ILookupRepository>();
         IStaffRepository providedStaffRepository = CreateMock<IStaffRepository>();
         IStaffViewingTask sut = createSUT(providedStaffRepository, providedLookupRepository);
         IList<Staff> staffResult = new List<Staff>();
         Staff expectedStaff = new Staff();
         expectedStaff.LastName = "bloggs";
         expectedStaff.MiddleName = "M";
         expectedStaff.FirstName = "Joe";
         expectedStaff.EmailAddress = "joe@foo.example";
         expectedStaff.TelephoneNumber = "012125446";
         expectedStaff.Extension = "5446";
         expectedStaff.Location = new Location(1, "iom");
         staffResult.Add(expectedStaff);

         using (Record) {
            Expect.Call(providedStaffRepository.WithPagingFindBy(null, 1, 10, out total)).IgnoreArguments().Return(staffResult);
         }

         using (PlayBack) {
            IEnumerable<StaffDTO> results = sut.SearchStaffUsing("lastName", "firstName", 1, 1, 10, out total);
            // The sequence is collected into a list so the first DTO can be indexed and compared
            // field by field.
            IList<StaffDTO> staffs = ListFrom(results);

            Assert.AreEqual(expectedStaff.LastName, staffs[0].LastName);
            Assert.AreEqual(expectedStaff.FirstName, staffs[0].FirstName);
            Assert.AreEqual(expectedStaff.MiddleName, staffs[0].MiddleName);
            Assert.AreEqual(expectedStaff.EmailAddress, staffs[0].EmailAddress);
            Assert.AreEqual(expectedStaff.TelephoneNumber, staffs[0].TelephoneNumber);
            Assert.AreEqual(expectedStaff.Extension, staffs[0].Extension);
            // The DTO flattens Location to its Id, so the expected location 1 is compared with
            // LocationId.
            Assert.AreEqual(expectedStaff.Location.Id, staffs[0].LocationId);
         }
      }

      [Test]
      public void Should_log_exception_when_retrieving_locations_if_exception_is_raised() {
         IStaffRepository providedStaffRepository = CreateMock<IStaffRepository>();
         ILookupRepository providedLookupRepository = CreateMock<ILookupRepository>();
         IStaffViewingTask sut = createSUT(providedStaffRepository, providedLookupRepository);

         IServiceResolver stubbedResolver = CreateMock<IServiceResolver>();
         ILog stubbedLog = CreateMock<ILog>();
         using (Record) {
            SetupResult.For(stubbedResolver.Resolve<ILog>()).Return(stubbedLog);
            // As in the search spec, RetrieveLocations is stubbed to throw and the log mock must
            // receive an Error call, this time driven by RetrieveAvailableLocations.
            SetupResult.For(providedLookupRepository.RetrieveLocations()).IgnoreArguments().Throw(new Exception());
            stubbedLog.Error(null);
            LastCall.IgnoreArguments();
         }
         using (PlayBack) {
            try {
               IoC.InitializeWith(stubbedResolver);
               sut.RetrieveAvailableLocations();
            } catch {}
         }
      }
      #endregion
   }
}
