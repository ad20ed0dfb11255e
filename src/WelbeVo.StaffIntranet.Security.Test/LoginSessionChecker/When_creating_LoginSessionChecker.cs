/*
 * Specifies that constructing LoginSessionChecker with a null IAuthenticationTask throws
 * ArgumentNullException. NUnit's ExpectedException attribute checks this in place of an assertion.
 */
using System;
using WelbeVo.BDD;
using WelbeVo.StaffIntranet.Task;
using NUnit.Framework;
using Rhino.Mocks;
namespace WelbeVo.StaffIntranet.Security.Test
{
    [TestFixture]
    [Category("LoginSessionChecker spec")]
    public class When_creating_LoginSessionChecker : Specification
    {
        public override void Before_each_spec()
        {
                    }

        [Test]
        [ExpectedException(typeof(ArgumentNullException))]
        public void Should_throw_exception_if_task_is_null()
        {
            #region setup

            #endregion

            #region verification
            // The test passes only if this constructor call throws, so sut is never assigned.
            LoginSessionChecker sut = createSUT(null);
            #endregion
        }

        #region builder methods
        private LoginSessionChecker createSUT(IAuthenticationTask task)
        {
            return new LoginSessionChecker(task);
        }
        #endregion
    }
}
