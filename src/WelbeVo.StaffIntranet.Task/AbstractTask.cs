/*
 * Base for task classes: constructing any task makes sure the static IoC resolver is set up once
 * with a ServiceResolver, and Log reports exceptions to the ILog resolved from it.
 */
using System;
using WelbeVo.StaffIntranet.Task.Infrastructure.Service;
using WelbeVo.StaffIntranet.Task.Infrastructure.Logging;

namespace WelbeVo.StaffIntranet.Task
{
    public class AbstractTask
    {
        private static object locker = new object();

        public AbstractTask()
        {
            InitializeIoC();
        }

        private void InitializeIoC()
        {
            // The lock stops two tasks built at the same time from both seeing IoC as
            // uninitialized and each creating a resolver.
            lock (locker)
            {
                if (!IoC.Initialized)
                {
                    IoC.InitializeWith(new ServiceResolver());
                }
            }
        }

        protected void Log(Exception exception)
        {
            IoC.Resolve<ILog>().Error(exception);
        }
    }
}
