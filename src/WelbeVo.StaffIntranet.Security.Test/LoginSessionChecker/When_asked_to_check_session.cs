/*
 * Specifies how LoginSessionChecker.CheckUsing relies on an IAuthenticationTask. Each test records
 * the task's CheckSessionAgainst behaviour on a mock inside the Record block. In the PlayBack
 * block it builds the checker through createSUT and calls CheckUsing with a fresh Guid. Two tests
 * set expectations that the task is consulted: one requires the exact id, the other accepts any
 * id. The other two stub the task's answer and assert that CheckUsing returns it.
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
    public class When_asked_to_check_session : Specification
    {
        public override void Before_each_spec()
        {
                    }

        [Test]
        public void Should_pass_correct_session_id_to_task()
        {
            #region Setup
            var task = CreateMock<IAuthenticationTask>();
            Guid sessionId = Guid.NewGuid();
            #endregion

            #region Verification
            LoginSessionChecker sut;
            using (Record)
            {
                // Expect.Call without IgnoreArguments matches only this exact Guid, so the checker
                // must forward the same sessionId it was given for the expectation to be met.
                Expect.Call(task.CheckSessionAgainst(sessionId)).Return(true);
            }
            using (PlayBack)
            {
                sut = createSUT(task);
                sut.CheckUsing(sessionId);
            }
            #endregion

        }
        [Test]
        public void Should_leverage_task()
        {
            #region Setup
            var task = CreateMock<IAuthenticationTask>();
            Guid sessionId = Guid.NewGuid();
            #endregion

            #region Verification
            LoginSessionChecker sut;
            using (Record)
            {
                // IgnoreArguments lets any Guid satisfy the expectation, so this test requires
                // only that the task is called, not which id it receives.
                Expect.Call(task.CheckSessionAgainst(sessionId)).IgnoreArguments().Return(true);
            }
            using (PlayBack)
            {
                sut = createSUT(task);
                sut.CheckUsing(sessionId);
            }
            #endregion

        }

        [Test]
        public void Should_return_false_for_bad_session_id()
        {
            #region Setup
            var task = CreateMock<IAuthenticationTask>();
            Guid sessionId = Guid.NewGuid();
            #endregion

            #region Verification
            LoginSessionChecker sut;
            using (Record)
            {
                // SetupResult.For supplies a canned false without requiring the call to happen, so
                // this test rests only on the value CheckUsing returns.
                SetupResult.For(task.CheckSessionAgainst(sessionId)).IgnoreArguments().Return(false);
            }
            using (PlayBack)
            {
                sut = createSUT(task);
                Assert.IsFalse(sut.CheckUsing(sessionId));
            }
            #endregion

        }

        [Test]
        public void Should_return_true_for_good_session_id()
        {
            #region Setup
            var task = CreateMock<IAuthenticationTask>();
            Guid sessionId = Guid.NewGuid();
            #endregion

            #region Verification
            LoginSessionChecker sut;
            using (Record)
            {
                // The stub matches the false case but returns true; together the two tests show
                // that CheckUsing passes the task's answer through rather than returning a fixed
                // value.
                SetupResult.For(task.CheckSessionAgainst(sessionId)).IgnoreArguments().Return(true);
            }
            using (PlayBack)
            {
                sut = createSUT(task);
                Assert.IsTrue(sut.CheckUsing(sessionId));
            }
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
