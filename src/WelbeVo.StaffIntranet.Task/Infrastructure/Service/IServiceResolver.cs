/*
 * Abstraction over a dependency container that returns an instance for a requested type. The
 * static IoC class delegates to it.
 */
namespace WelbeVo.StaffIntranet.Task.Infrastructure.Service
{
    public interface IServiceResolver
    {
        T Resolve<T>();
    }
}
