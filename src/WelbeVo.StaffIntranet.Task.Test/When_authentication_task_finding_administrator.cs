/*
 * Specs for AuthenticationTask.AuthenticateAgainst, written in the Rhino Mocks
 * record-then-playback style: each spec records expectations on its own IAdministrationRepository
 * mock inside Record, then builds the task and runs it inside PlayBack. They check that the
 * repository is asked for the administrator by username, that an exception from that lookup is
 * passed to an ILog resolved through IoC, and that the result is true when the found administrator
 * authenticates and a session can be started. The sessionId out value is never asserted.
 */
using System;
using WelbeVo.BDD;
using WelbeVo.StaffIntranet.Core;
using WelbeVo.StaffIntranet.Task.Infrastructure.Logging;
using WelbeVo.StaffIntranet.Task.Infrastructure.Service;
using NUnit.Framework;
using Rhino.Mocks;

namespace WelbeVo.StaffIntranet.Task.Test
{
    [TestFixture]
    [Category("AuthenticationTaskSpec spec")]
    public class When_authentication_task_finding_administrator : AbstractTaskSpec
    {
        /// <summary>
        /// Left empty because every spec here creates its own repository mock.
        /// </summary>
        public override void Before_each_spec()
        {
        }

        [Test]
        public void Should_leverage_administrator_repository_for_seeing_if_admin_can_be_found()
        {
            Guid sessionId = Guid.Empty;
            IAdministrationRepository mockRepo = CreateMock<IAdministrationRepository>();
            using (Record)
            {
                // IgnoreArguments lets any username match; returning null means no administrator
                // is found, and the spec checks only that the lookup happens.
                Expect.Call(mockRepo.FindAdministratorUsing(null)).IgnoreArguments().Return(null);
            }
            // assert - action
            using (PlayBack)
            {
                IAuthenticationTask sut = createSUT(mockRepo);
                sut.AuthenticateAgainst(new Credentials("user", "pwd"), out sessionId);
            }
        }
        
        [Test]
        public void Should_use_correct_credentials_passed_in()
        {
            // assert only
            Guid sessionId = Guid.Empty;
            IAdministrationRepository mockRepo = CreateMock<IAdministrationRepository>();
            Credentials creds = new Credentials("user", "pwd");
            using (Record)
            {
                // No IgnoreArguments here, so the lookup must receive exactly "user" from creds.
                Expect.Call(mockRepo.FindAdministratorUsing(creds.Username)).Return(null);
            }
            using (PlayBack)
            {
                IAuthenticationTask sut = createSUT(mockRepo);
                sut.AuthenticateAgainst(creds, out sessionId);
            }
        }

        [Test]
        public void Should_log_exception_if_exception_is_raised()
        {
            // assert
            Guid sessionId = Guid.Empty;
            IAdministrationRepository mockRepo = CreateMock<IAdministrationRepository>();
            Credentials creds = new Credentials("user", "pwd");
            IServiceResolver resolver
                = CreateMock<IServiceResolver>();
            ILog logger = CreateMock<ILog>();

            Exception mockException = new Exception("mock ex");
            using (Record)
            {
                // SetupResult answers every Resolve<ILog> during playback with the mock logger,
                // however often it is called.
                SetupResult.For(resolver.Resolve<ILog>()).Return(logger);
                // Every lookup throws this exception instance, whatever its arguments.
                SetupResult.For(mockRepo.FindAdministratorUsing(null)).IgnoreArguments().Throw(mockException);
                // Calling Error while recording sets the expectation that this same exception
                // instance gets logged.
                logger.Error(mockException);
            }
            using (PlayBack)
            {
                // The empty catch swallows the exception if the task throws it on, so only the
                // logging is checked, not whether it propagates.
                try
                {
                    // The resolver must be in place before AuthenticateAgainst, or IoC cannot hand
                    // the task the mock logger.
                    IoC.InitializeWith(resolver);
                    IAuthenticationTask sut = createSUT(mockRepo);
                    sut.AuthenticateAgainst(creds, out sessionId);
                }
                catch
                {
                }
            }
        }

        [Test]
        public void Should_return_result_from_find_call_to_administration_repository()
        {
            Guid sessionId = Guid.Empty;
            IAdministrationRepository mockRepo = CreateMock<IAdministrationRepository>();
            Credentials creds = new Credentials("user", "pwd");
            // A partial mock built with creds, so AuthenticateAgainst can be given a fixed answer
            // for this spec.
            Administrator repoAdmins = Mocks.PartialMock<Administrator>(creds);
            LoginSession loginSession = new LoginSession(Guid.NewGuid());
            using (Record)
            {
                Expect.Call(mockRepo.FindAdministratorUsing(creds.Username)).Return(repoAdmins);
                // Stubbed for any administrator, so the session step receives a LoginSession with
                // a new Guid.
                SetupResult.For(mockRepo.StartSessionFor(null)).IgnoreArguments().Return(loginSession);
                repoAdmins.AuthenticateAgainst(creds);
                // Makes the recorded AuthenticateAgainst(creds) call return true.
                LastCall.Return(true);
            }
            // assert - action
            using (PlayBack)
            {
                IAuthenticationTask sut = createSUT(mockRepo);
                // True here needs both the found administrator to authenticate and StartSessionFor
                // to yield a session.
                Assert.IsTrue(sut.AuthenticateAgainst(creds, out sessionId));
            }
        }

        private IAuthenticationTask createSUT(IAdministrationRepository adminRepository)
        {
            return new AuthenticationTask(adminRepository);
        }
    }
}
