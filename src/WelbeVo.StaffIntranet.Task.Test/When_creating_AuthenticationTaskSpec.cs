/*
 * Checks that AuthenticationTask's constructor throws ArgumentNullException when given a null
 * administration repository; Before_each_spec is empty because no shared setup is needed.
 */
using System;
using WelbeVo.BDD;
using WelbeVo.StaffIntranet.Core;
using NUnit.Framework;
using Rhino.Mocks;
namespace WelbeVo.StaffIntranet.Task.Test
{
    [TestFixture]
    [Category("AuthenticationTaskSpec spec")]
    public class When_creating_AuthenticationTaskSpec : AbstractTaskSpec
    {
        [Test]
        [ExpectedException(typeof(ArgumentNullException))]
        public void Should_throw_exception_if_administrators_repository_is_null()
        {
            IAdministrationRepository mockRepo = CreateMock<IAdministrationRepository>();
            // ExpectedException makes the spec pass only if this exception escapes the test
            // method.
            IAuthenticationTask sut = new AuthenticationTask(null);
        }
        
        public override void Before_each_spec()
        {
        }
    }
}
