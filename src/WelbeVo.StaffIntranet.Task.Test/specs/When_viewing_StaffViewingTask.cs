/*
 * Specs for StaffViewingTask.RetrieveStaffDetailsFor, using the same record and playback pattern
 * over a mocked IStaffRepository. They check that the task looks staff up through FindBy with the
 * given id, copies each Staff field into a StaffDTO, passes a null repository result through as a
 * null DTO, and writes an error to the ILog from IoC when FindBy throws. The lookup repository
 * mock gets no expectations here and is passed only to satisfy the constructor's null checks.
 */
using WelbeVo.BDD;
using NUnit.Framework;
using WelbeVo.StaffIntranet.Core;
using System;
using Rhino.Mocks;
using WelbeVo.StaffIntranet.Task.Infrastructure.Logging;
using WelbeVo.StaffIntranet.Task.Infrastructure.Service;

namespace WelbeVo.StaffIntranet.Task.Test.specs {
   [TestFixture]
   [Category("StaffViewingTask spec")]
   public class When_viewing_StaffViewingTask : AbstractTaskSpec {
      public override void Before_each_spec() {
      }

      private IStaffViewingTask createSUT(IStaffRepository staffRepository, ILookupRepository lookupRepository) {
         return new StaffViewingTask(staffRepository, lookupRepository);
      }

      #region specs

      [Test]
      public void Should_leverage_repository_for_returning_staff_with_id() {
         IStaffRepository providedStaffRepository = CreateMock<IStaffRepository>();
         ILookupRepository providedLookupRepository = CreateMock<ILookupRepository>();
         IStaffViewingTask sut = createSUT(providedStaffRepository, providedLookupRepository);
         using (Record) {
            // FindBy(1) returning null is enough for this spec, which passes when the task makes
            // that one call.
            Expect.Call(providedStaffRepository.FindBy(1)).Return(null);
         }
         using (PlayBack) {
            sut.RetrieveStaffDetailsFor(1);
         }
      }

      [Test]
      public void Should_return_populated_StaffDTO() {
         ILookupRepository providedLookupRepository = CreateMock<ILookupRepository>();
         IStaffRepository providedStaffRepository = CreateMock<IStaffRepository>();
         IStaffViewingTask sut = createSUT(providedStaffRepository, providedLookupRepository);
         Staff expectedStaff = new Staff();
         expectedStaff.LastName = "bloggs";
         expectedStaff.MiddleName = "M";
         expectedStaff.FirstName = "Joe";
         expectedStaff.EmailAddress = "joe@foo.example";
         expectedStaff.TelephoneNumber = "012125446";
         expectedStaff.Extension = "5446";
         expectedStaff.Location = new Location(1, "iom");
         expectedStaff.Photo = new byte[] {1, 2, 3};

         using (Record) {
            Expect.Call(providedStaffRepository.FindBy(1)).Return(expectedStaff);
         }

         using (PlayBack) {
            var staffDTO = sut.RetrieveStaffDetailsFor(1);

            Assert.AreEqual(expectedStaff.LastName, staffDTO.LastName);
            Assert.AreEqual(expectedStaff.FirstName, staffDTO.FirstName);
            Assert.AreEqual(expectedStaff.MiddleName, staffDTO.MiddleName);
            Assert.AreEqual(expectedStaff.EmailAddress, staffDTO.EmailAddress);
            Assert.AreEqual(expectedStaff.TelephoneNumber, staffDTO.TelephoneNumber);
            Assert.AreEqual(expectedStaff.Extension, staffDTO.Extension);
            // Location is flattened to its Id, so location 1 must appear as LocationId.
            Assert.AreEqual(expectedStaff.Location.Id, staffDTO.LocationId);
            // NUnit's AreEqual compares arrays element by element, so the photo bytes {1, 2, 3}
            // must reach staffDTO.Photo.Data with the same contents.
            Assert.AreEqual(expectedStaff.Photo, staffDTO.Photo.Data);
         }
      }

      [Test]
      public void Should_return_null_StaffDTO_if_bad_id() {
         ILookupRepository providedLookupRepository = CreateMock<ILookupRepository>();
         IStaffRepository providedStaffRepository = CreateMock<IStaffRepository>();
         IStaffViewingTask sut = createSUT(providedStaffRepository, providedLookupRepository);

         using (Record) {
            Expect.Call(providedStaffRepository.FindBy(-1)).Return(null);
         }
         using (PlayBack) {
            // The repository finds nothing for -1, and the task must return null for it rather
            // than throw or build a DTO.
            var staff = sut.RetrieveStaffDetailsFor(-1);
            Assert.IsNull(staff);
         }
      }

      [Test]
      public void Should_log_exception_if_exception_is_raised() {
         IStaffRepository providedStaffRepository = CreateMock<IStaffRepository>();
         ILookupRepository providedLookupRepository = CreateMock<ILookupRepository>();
         IStaffViewingTask sut = createSUT(providedStaffRepository, providedLookupRepository);

         IServiceResolver stubbedResolver = CreateMock<IServiceResolver>();
         ILog stubbedLog = CreateMock<ILog>();
         using (Record) {
            // The resolver stub answers any Resolve<ILog>() with stubbedLog, FindBy throws for any
            // id, and the recorded Error call with ignored arguments is the one expectation the
            // empty catch cannot hide.
            SetupResult.For(stubbedResolver.Resolve<ILog>()).Return(stubbedLog);
            SetupResult.For(providedStaffRepository.FindBy(1)).IgnoreArguments().Throw(new Exception());
            stubbedLog.Error(null);
            LastCall.IgnoreArguments();
         }
         using (PlayBack) {
            try {
               // IoC is given the mocked resolver before the lookup so the failure is logged to
               // stubbedLog; the empty catch absorbs any rethrown exception.
               IoC.InitializeWith(stubbedResolver);
               sut.RetrieveStaffDetailsFor(1);
            } catch {}
         }
      }
      #endregion
   }
}
