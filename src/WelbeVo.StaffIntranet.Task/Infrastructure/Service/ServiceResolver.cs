/*
 * Resolver backed by Castle Windsor. Its constructor builds a new container and registers the
 * logger, the three NHibernate repositories and the photo validator, each under a fixed name.
 * Resolve then asks that container for the requested service.
 */
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using WelbeVo.StaffIntranet.Core;
using WelbeVo.StaffIntranet.Data.NHibernate;
using WelbeVo.StaffIntranet.Task.Infrastructure.Logging;

namespace WelbeVo.StaffIntranet.Task.Infrastructure.Service
{
    public class ServiceResolver : IServiceResolver
    {
        /// <summary>
        /// The container is static, so creating a second ServiceResolver replaces the container
        /// that every instance resolves from.
        /// </summary>
        static IWindsorContainer container;

        public ServiceResolver() {
            // This must come before the WireIn calls, because they register into this field.
            container = new WindsorContainer();
            WireInLogging();
            WireInRepositories();
            WireInPhotoValidator();
        }

        static void WireInPhotoValidator() {
            container.Register(Component.For(typeof(IPhotoValidator)).ImplementedBy(typeof(PhotoValidator)).Named("PhotoValidator"));
        }

        void WireInRepositories() {
            container.Register(Component.For(typeof(IStaffRepository)).ImplementedBy(typeof(NHibernateStaffRepository)).Named("StaffRepository"));
            container.Register(Component.For(typeof(ILookupRepository)).ImplementedBy(typeof(NHibernateLookupRepository)).Named("LookupRepository"));
            container.Register(Component.For(typeof(IAdministrationRepository)).ImplementedBy(typeof(NHibernateAdministrationRepository)).Named("AdministrationRepository"));
        }

        private void WireInLogging() {
            container.Register(Component.For(typeof(ILog)).ImplementedBy(typeof(Log4NetLog)).Named("Log"));
        }

        public T Resolve<T>() {
            return container.Resolve<T>();
        }
   }
}
