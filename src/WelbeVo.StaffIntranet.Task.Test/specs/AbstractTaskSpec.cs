/*
 * Specifies AbstractTask's base behaviour: constructing a subclass initializes the static IoC, and
 * its Log helper resolves ILog through IoC and writes the exception to it. DummyTask is the
 * smallest subclass and exposes Log to the tests, which install a mock resolver with
 * IoC.InitializeWith after construction.
 */
using NUnit.Framework;
using Rhino.Mocks;

namespace WelbeVo.StaffIntranet.Task.Test.specs
{    
    [TestFixture]
    [Category("AbstractTask spec")]
    public class When_creating_AbstractTask : AbstractTaskSpec
    {
        [Test]
        public void Should_initialize_resolver()
        {
            // Requires IoC to be uninitialized when the test starts, since it is static; the
            // second assert shows the base constructor initializes it.
            Assert.IsFalse(WelbeVo.StaffIntranet.Task.Infrastructure.Service.IoC.Initialized);
            DummyTask sut = new DummyTask();
            Assert.IsTrue(WelbeVo.StaffIntranet.Task.Infrastructure.Service.IoC.Initialized);
        }

        public override void Before_each_spec()
        {
        }
    }

    [TestFixture]
    [Category("AbstractTask spec")]
    public class When_subclasses_are_using_AbstractTask : AbstractTaskSpec
    {
        [Test]
        public void Should_leverage_ioc_if_exception_instructed_to_be_logged()
        {
            // arrange
            WelbeVo.StaffIntranet.Task.Infrastructure.Service.IServiceResolver resolver = CreateMock<WelbeVo.StaffIntranet.Task.Infrastructure.Service.IServiceResolver>();
            WelbeVo.StaffIntranet.Task.Infrastructure.Logging.ILog log = CreateMock<WelbeVo.StaffIntranet.Task.Infrastructure.Logging.ILog>();

            using (Record)
            {
                // Required call: Log must resolve ILog through IoC.
                Expect
                    .Call(resolver.Resolve<WelbeVo.StaffIntranet.Task.Infrastructure.Logging.ILog>()).Return(log);
            }

            using (PlayBack)
            {
                // act
                DummyTask sut = new DummyTask();
                // Called after construction so that Log's Resolve<ILog> reaches this mock
                // resolver, as the required call above demands.
                WelbeVo.StaffIntranet.Task.Infrastructure.Service.IoC.InitializeWith(resolver);
                sut.LogToSuperClass(new System.Exception());
            }
        }

        [Test]
        public void Should_write_to_log_the_exception_passed_to_log()
        {
            // arrange
            WelbeVo.StaffIntranet.Task.Infrastructure.Service.IServiceResolver resolver = CreateMock<WelbeVo.StaffIntranet.Task.Infrastructure.Service.IServiceResolver>();
            WelbeVo.StaffIntranet.Task.Infrastructure.Logging.ILog log = CreateMock<WelbeVo.StaffIntranet.Task.Infrastructure.Logging.ILog>();
            System.Exception ex = new System.Exception("exception to log");

            using (Record)
            {
                SetupResult
                    .For(resolver.Resolve<WelbeVo.StaffIntranet.Task.Infrastructure.Logging.ILog>()).Return(log);

               // The same exception instance passed to Log must reach Error.
               log.Error(ex);
            }

            using (PlayBack)
            {
                // act
                DummyTask sut = new DummyTask();
                WelbeVo.StaffIntranet.Task.Infrastructure.Service.IoC.InitializeWith(resolver);
                sut.LogToSuperClass(ex);
            }
        }

        public override void Before_each_spec()
        {
        }
    }

    /// <summary>
    /// Smallest AbstractTask subclass; its one addition passes an exception to the base Log so
    /// tests can call it from outside.
    /// </summary>
    internal class DummyTask : AbstractTask
    {
        public DummyTask() : base()
        {            
        }

        public void LogToSuperClass(System.Exception ex)
        {
            Log(ex);
        }
    }
}
