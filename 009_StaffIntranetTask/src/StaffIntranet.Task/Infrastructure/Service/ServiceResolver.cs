using Castle.Windsor;
using WelbeVo.StaffIntranet.Core;
using WelbeVo.StaffIntranet.Data.NHibernate;
using WelbeVo.StaffIntranet.Task.Infrastructure.Logging;

namespace WelbeVo.StaffIntranet.Task.Infrastructure.Service
{
    public class ServiceResolver : IServiceResolver
    {
        static IWindsorContainer container;

        public ServiceResolver() {
            container = new WindsorContainer();
            WireInLogging();
            WireInRepositories();
            WireInPhotoValidator();
        }

        static void WireInPhotoValidator() {
            container.AddComponent("PhotoValidator", typeof(IPhotoValidator), typeof(PhotoValidator));
        }

        void WireInRepositories() {
            container.AddComponent("StaffRepository", typeof(IStaffRepository), typeof(NHibernateStaffRepository));
            container.AddComponent("LookupRepository", typeof(ILookupRepository), typeof(NHibernateLookupRepository));
            container.AddComponent("AdministrationRepository", typeof(IAdministrationRepository), typeof(NHibernateAdministrationRepository));
        }

        private void WireInLogging() {
            container.AddComponent("Log", typeof(ILog), typeof(Log4NetLog));
        }

        public T Resolve<T>() {
            return container.Resolve<T>();
        }
   }
}
