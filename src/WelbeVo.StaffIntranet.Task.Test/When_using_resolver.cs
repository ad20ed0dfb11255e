/*
 * Checks that a freshly constructed ServiceResolver, used without mocks, maps each service
 * interface to a concrete class: ILog to Log4NetLog, the three repository interfaces to their
 * NHibernate classes, and IPhotoValidator to PhotoValidator. Each spec builds its own resolver
 * through createSUT, resolves by interface, and asserts only the runtime type of what comes back.
 */
using WelbeVo.BDD;
using NUnit.Framework;
using WelbeVo.StaffIntranet.Task.Infrastructure.Logging;
using WelbeVo.StaffIntranet.Data.NHibernate;
using WelbeVo.StaffIntranet.Task.Infrastructure.Service;

namespace WelbeVo.StaffIntranet.Task.Test {
   [Category("Service spec")]
   [TestFixture]
   public class When_using_resolver : AbstractTaskSpec {
      public override void Before_each_spec() {
      }

      private IServiceResolver createSUT() {
         return new ServiceResolver();
      }

      #region specs

      [Test]
      public void Should_returned_correct_log_when_asked_to_resolve() {
         IServiceResolver sut = createSUT();
         ILog actual_log = sut.Resolve<ILog>();
         // IsInstanceOfType takes the expected type first and also passes when the resolved object
         // is a subclass of it, so these specs fix the type family rather than the exact class.
         Assert.IsInstanceOfType(typeof(Log4NetLog), actual_log);
      }

      [Test]
      public void Should_returned_correct_repositories_when_asked_to_resolve() {
         IServiceResolver sut = createSUT();
         Core.IStaffRepository actual_staffRepository = sut.Resolve<Core.IStaffRepository>();
         Core.ILookupRepository actual_lookupRepository = sut.Resolve<Core.ILookupRepository>();
         Core.IAdministrationRepository actual_administratorRepository = sut.Resolve<Core.IAdministrationRepository>();
         // The message strings name which of the three resolutions failed, since all three asserts
         // run in one spec.
         Assert.IsInstanceOfType(typeof(NHibernateStaffRepository), actual_staffRepository, "staff repository");
         Assert.IsInstanceOfType(typeof(NHibernateLookupRepository), actual_lookupRepository, "lookup repository");
         Assert.IsInstanceOfType(typeof(NHibernateAdministrationRepository), actual_administratorRepository, "administrator repository");
      }

      [Test]
      public void Should_return_correct_photo_validator_when_asked_to_resolve() {
         IServiceResolver sut = createSUT();
         Core.IPhotoValidator actual = sut.Resolve<Core.IPhotoValidator>();
         Assert.IsInstanceOfType(typeof(Core.PhotoValidator), actual, "photo validator");
      }
      #endregion
   }
}
