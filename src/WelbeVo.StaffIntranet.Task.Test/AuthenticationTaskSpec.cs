/*
 * Specifies through Rhino Mocks record/playback how AuthenticationTask behaves when authenticating
 * an administrator, checking a login session and invalidating one. Each test mocks
 * IAdministrationRepository (and, for logging tests, IServiceResolver and ILog), records stubbed
 * results and required calls inside a Record block, then builds the task from the repository and
 * calls it inside a PlayBack block. Authentication runs FindAdministratorUsing, then the found
 * administrator's AuthenticateAgainst, then StartSessionFor, and hands the session Id back through
 * an out token. Logging tests depend on the static IoC: IoC.InitializeWith installs a resolver
 * whose Resolve<ILog> yields the mock log that must receive the exception.
 */
using System;
using WelbeVo.BDD;
using WelbeVo.StaffIntranet.Core;
using WelbeVo.StaffIntranet.Task.Infrastructure.Logging;
using Rhino.Mocks;
using Rhino.Mocks.Interfaces;
using NUnit.Framework;
using WelbeVo.StaffIntranet.Task.Infrastructure.Service;

namespace WelbeVo.StaffIntranet.Task.Test
{
    /// <summary>
    /// Covers AuthenticateAgainst: each test stubs the find, authenticate and start-session chain
    /// differently and checks which calls happen, what token comes back and what is logged or
    /// thrown.
    /// </summary>
    [TestFixture]
    [Category("AuthenticationTaskSpec spec")]
    public class When_authentication_task_is_authenticating_administrator : AbstractTaskSpec
    {
        /// <summary>
        /// Every step is stubbed to succeed and nothing is asserted, so the test rests on the
        /// recorded AuthenticateAgainst call on the found administrator with these exact
        /// credentials.
        /// </summary>
        [Test]
        public void Should_ask_administrator_found_to_authenticate_against_credentials()
        {
            // arrange
            Guid token = Guid.Empty;
            IAdministrationRepository repository = CreateMock<IAdministrationRepository>();
            Credentials credentials = new Credentials("user", "pwd");
            LoginSession session = new LoginSession();
            // A partial mock runs Administrator's real code except for members recorded below, so
            // AuthenticateAgainst can be forced to return true without a real credential check;
            // Rhino Mocks can only intercept overridable members this way.
            Administrator adminFound = Mocks.PartialMock<Administrator>(credentials);

            using (Record)
            {
                // SetupResult with IgnoreArguments answers any argument any number of times,
                // including none, so these stubs do not by themselves require a call.
                SetupResult
                    .For(repository.FindAdministratorUsing(null)).IgnoreArguments().Return(adminFound);

                SetupResult
                    .For(repository.StartSessionFor(null)).IgnoreArguments().Return(session);

                // Calling the mock in record mode registers this call with these credentials as
                // expected; LastCall then sets the value it returns during playback.
                adminFound.AuthenticateAgainst(credentials);
                LastCall.Return(true);
            }

            using (PlayBack)
            {
                // act
                IAuthenticationTask sut = createSUT(repository);
                sut.AuthenticateAgainst(credentials, out token);
            }
        }

        /// <summary>
        /// StartSessionFor throws, and the test depends on the recorded log.Error call receiving
        /// that same exception instance, whatever AuthenticateAgainst then does with it.
        /// </summary>
        [Test]
        public void Should_log_exception_if_exception_raised()
        {
            // arrange
            Guid token = Guid.Empty;
            IAdministrationRepository repository = CreateMock<IAdministrationRepository>();
            Credentials credentials = new Credentials("user", "pwd");
            LoginSession session = new LoginSession();
            Administrator adminFound = Mocks.PartialMock<Administrator>(credentials);
            Exception ex = new Exception("mock ex");
            IServiceResolver resolver = CreateMock<IServiceResolver>();
            ILog log = CreateMock<ILog>();

            using (Record)
            {
                SetupResult
                    .For(resolver.Resolve<ILog>()).Return(log);

                SetupResult
                    .For(repository.FindAdministratorUsing(null)).IgnoreArguments().Return(adminFound);

                SetupResult
                    .For(adminFound.AuthenticateAgainst(null)).IgnoreArguments().Return(true);

                SetupResult
                    .For(repository.StartSessionFor(null)).IgnoreArguments().Throw(ex);

                // Recorded void call: the task must hand this exact exception object to the log it
                // resolves.
                log.Error(ex);

            }

            using (PlayBack)
            {
                // act
                try
                {
                    // Run before the task is called so that the task's logging resolves ILog
                    // through the mock resolver and reaches the mock log.
                    IoC.InitializeWith(resolver);
                    
                    IAuthenticationTask sut = createSUT(repository);
                    sut.AuthenticateAgainst(credentials, out token);
                }
                catch
                {
                }
            }
        }

        [Test]
        public void Should_leverage_administration_repository_for_starting_session_against_admin_if_found()
        {
            // arrange
            Guid token = Guid.Empty;
            IAdministrationRepository repository = CreateMock<IAdministrationRepository>();
            Credentials credentials = new Credentials("user", "pwd");
            LoginSession session = new LoginSession();
            Administrator adminFound = Mocks.PartialMock<Administrator>(credentials);

            using(Record)
            {
                SetupResult
                    .For(repository.FindAdministratorUsing(null)).IgnoreArguments().Return(adminFound);
                    
                // Expect.Call makes StartSessionFor with the very adminFound instance a required
                // call, unlike the SetupResult stubs around it.
                Expect
                    .Call(repository.StartSessionFor(adminFound)).Return(session);

                adminFound.AuthenticateAgainst(credentials);
                LastCall.Return(true);
            }

            using (PlayBack)
            {
                // act
                IAuthenticationTask sut = createSUT(repository);
                sut.AuthenticateAgainst(credentials, out token);
            }
        }

        [Test]
        public void Should_return_correct_token_from_administration_repository_if_session_opened_ok()
        {
            // arrange
            Guid token = Guid.Empty;
            IAdministrationRepository repository = CreateMock<IAdministrationRepository>();
            Credentials credentials = new Credentials("user", "pwd");
            // Built with a fresh Guid so the asserted token cannot equal the Guid.Empty it starts
            // as by chance.
            LoginSession session = new LoginSession(Guid.NewGuid());
            Administrator adminFound = Mocks.PartialMock<Administrator>(credentials);

            using (Record)
            {
                SetupResult
                    .For(repository.FindAdministratorUsing(null)).IgnoreArguments().Return(adminFound);

                Expect
                    .Call(repository.StartSessionFor(adminFound)).Return(session);

                adminFound.AuthenticateAgainst(credentials);
                LastCall.Return(true);
            }

            using (PlayBack)
            {
                // act
                IAuthenticationTask sut = createSUT(repository);
                sut.AuthenticateAgainst(credentials, out token);
                // The out token must equal the Id of the session that StartSessionFor returned.
                Assert.AreEqual(session.Id, token);
            }
        }

        /// <summary>
        /// Strict repository: a call not recorded here, such as StartSessionFor, fails the test, so
        /// an administrator who rejects the credentials must stop the task before any session is
        /// started.
        /// </summary>
        [Test]
        public void Should_not_leverage_administration_repository_for_starting_session_against_admin_if_no_admin_was_found()
        {
            // arrange
            Guid token = Guid.Empty;
            IAdministrationRepository repository = CreateStrictMockOf<IAdministrationRepository>();
            Credentials credentials = new Credentials("user", "pwd");
            LoginSession session = new LoginSession();
            Administrator adminFound = Mocks.PartialMock<Administrator>(credentials);

            using(Record)
            {
                SetupResult
                    .For(repository.FindAdministratorUsing(null)).IgnoreArguments().Return(adminFound);

               // Required call returning false: the administrator is found but rejects the
               // credentials.
               Expect
                    .Call(adminFound.AuthenticateAgainst(credentials)).Return(false);
            }

            using (PlayBack)
            {
                // act
                IAuthenticationTask sut = createSUT(repository);
                sut.AuthenticateAgainst(credentials, out token);
            }
        }

        /// <summary>
        /// FindAdministratorUsing returns null, and the strict repository allows no other call, so
        /// the task must stop when no administrator is found instead of trying to authenticate or
        /// start a session.
        /// </summary>
        [Test]
        public void Should_not_start_session_if_authentication_failed()
        {
            // arrange
            Guid token = Guid.Empty;
            IAdministrationRepository repository = CreateStrictMockOf<IAdministrationRepository>();
            Credentials credentials = new Credentials("user", "pwd");
            LoginSession session = new LoginSession();
            Administrator adminFound = new Administrator(credentials);

            using(Record)
            {
                SetupResult
                    .For(repository.FindAdministratorUsing(null)).IgnoreArguments().Return(null);
            }

            using (PlayBack)
            {
                // act
                IAuthenticationTask sut = createSUT(repository);
                sut.AuthenticateAgainst(credentials, out token);
            }
        }

        /// <summary>
        /// The repository failure must surface as ProblemStartingLoginSession, and the same
        /// exception must still reach log.Error.
        /// </summary>
        [Test]
        public void Should_throw_correct_exception_if_authentication_passes_but_cannot_start_a_session()
        {
            // arrange
            Guid token = Guid.Empty;
            IAdministrationRepository repository = CreateStrictMockOf<IAdministrationRepository>();
            Credentials credentials = new Credentials("user", "pwd");
            LoginSession session = new LoginSession();
            Administrator adminFound = Mocks.PartialMock<Administrator>(credentials);
            IServiceResolver resolver = CreateMock<IServiceResolver>();
            ILog log = CreateMock<ILog>();
            Exception ex = new Exception("mock exception");
            bool exceptionThrown;

            using (Record)
            {
                SetupResult
                    .For(repository.FindAdministratorUsing(null)).IgnoreArguments().Return(adminFound);

                SetupResult
                    .For(adminFound.AuthenticateAgainst(null)).IgnoreArguments().Return(true);

                SetupResult
                    .For(repository.StartSessionFor(null)).IgnoreArguments().Throw(ex);

                SetupResult
                    .For(resolver.Resolve<ILog>()).Return(log);

                log.Error(ex);
            }

            using (PlayBack)
            {
                // act
                exceptionThrown = false;
                try
                {
                    IoC.InitializeWith(resolver);
                    IAuthenticationTask sut = createSUT(repository);
                    sut.AuthenticateAgainst(credentials, out token);
                }
                catch (ProblemStartingLoginSession)
                {
                    exceptionThrown = true;
                }
                Assert.IsTrue(exceptionThrown);
            }
        }

        /// <summary>
        /// The task is built from the repository alone; the logging tests reach the log through IoC
        /// instead.
        /// </summary>
        private IAuthenticationTask createSUT(IAdministrationRepository adminRepository)
        {
            return new AuthenticationTask(adminRepository);
        }

        /// <summary>
        /// No shared setup; every test builds its own mocks.
        /// </summary>
        public override void Before_each_spec()
        {            
        }
    }

    /// <summary>
    /// Covers CheckSessionAgainst(token): look up the session, answer false when it is missing or
    /// stale, otherwise refresh LastActivity, save it through Update and answer true.
    /// </summary>
    [TestFixture]
    [Category("AuthenticationTaskSpec spec")]
    public class When_authentication_task_is_checking_session : AbstractTaskSpec
    {
        [Test]
        public void Should_leverage_admin_repository()
        {
            // arrange
            IAdministrationRepository repository = CreateMock<IAdministrationRepository>();
            Guid token = Guid.NewGuid();

            using (Record)
            {
                // Required lookup with the exact token passed in; the null result is the not-found
                // case.
                Expect.Call(repository.FindLoginSessionBy(token)).Return(null);
            }

            using (PlayBack)
            {
                // act
                IAuthenticationTask sut = createSUT(repository);
                sut.CheckSessionAgainst(token);
            }
        }

        [Test]
        public void Should_return_false_if_no_session_found()
        {
            // arrange
            IAdministrationRepository repository = CreateMock<IAdministrationRepository>();

            using (Record)
            {
                // With no session found the check must return false.
                SetupResult
                    .For(repository.FindLoginSessionBy(Guid.Empty)).IgnoreArguments().Return(null);
            }

            using (PlayBack)
            {
                // act
                IAuthenticationTask sut = createSUT(repository);
                Assert.IsFalse(sut.CheckSessionAgainst(Guid.Empty));
            }
        }

        [Test]
        public void Should_return_false_if_session_found_but_lastactivity_has_expired()
        {
            // arrange
            IAdministrationRepository repository = CreateMock<IAdministrationRepository>();
            // An empty constructor argument array makes the partial mock use LoginSession's
            // parameterless constructor, while only the members recorded below are faked.
            LoginSession session = Mocks.PartialMock<LoginSession>(new object[0]);

            using (Record)
            {
                SetupResult
                    .For(repository.FindLoginSessionBy(Guid.Empty)).IgnoreArguments().Return(session);
                // A LastActivity one hour in the past must count as expired; these tests pin only
                // that an hour old fails and now passes, not the exact cutoff.
                SetupResult
                    .For(session.LastActivity).Return(DateTime.Now.AddHours(-1));
            }

            using (PlayBack)
            {
                // act
                IAuthenticationTask sut = createSUT(repository);
                Assert.IsFalse(sut.CheckSessionAgainst(Guid.Empty));
            }
        }

        [Test]
        public void Should_return_true_if_session_is_found_and_not_expired()
        {
            // arrange
            IAdministrationRepository repository = CreateMock<IAdministrationRepository>();
            LoginSession session = Mocks.PartialMock<LoginSession>(new object[0]);

            using (Record)
            {
                SetupResult
                    .For(repository.FindLoginSessionBy(Guid.Empty)).IgnoreArguments().Return(session);
                // A LastActivity equal to now must count as a live session.
                SetupResult
                    .For(session.LastActivity).Return(DateTime.Now);
            }

            using (PlayBack)
            {
                // act
                IAuthenticationTask sut = createSUT(repository);
                Assert.IsTrue(sut.CheckSessionAgainst(Guid.Empty));
            }
        }

        [Test]
        public void Should_update_last_activity_if_session_is_valid()
        {
            // arrange
            IAdministrationRepository repository = CreateMock<IAdministrationRepository>();
            LoginSession session = Mocks.PartialMock<LoginSession>(new object[0]);

            using (Record)
            {
                SetupResult
                    .For(repository.FindLoginSessionBy(Guid.Empty)).IgnoreArguments().Return(session);
                SetupResult
                    .For(session.LastActivity).Return(DateTime.Now);

                // Recording the setter makes a LastActivity assignment required; IgnoreArguments
                // is needed because the value the task assigns differs from the DateTime.Now
                // captured here.
                session.LastActivity = DateTime.Now;
                LastCall.IgnoreArguments();
            }

            using (PlayBack)
            {
                // act
                IAuthenticationTask sut = createSUT(repository);
                Assert.IsTrue(sut.CheckSessionAgainst(Guid.Empty));
            }
        }

        [Test]
        public void Should_update_session_if_session_is_valid()
        {
            // arrange
            IAdministrationRepository repository = CreateMock<IAdministrationRepository>();
            LoginSession session = Mocks.PartialMock<LoginSession>(new object[0]);

            using (Record)
            {
                SetupResult
                    .For(repository.FindLoginSessionBy(Guid.Empty)).IgnoreArguments().Return(session);
                SetupResult
                    .For(session.LastActivity).Return(DateTime.Now);

                session.LastActivity = DateTime.Now;
                LastCall.IgnoreArguments();

                // Required: the refreshed session must be saved through Update as this same
                // instance.
                repository.Update(session);
            }

            using (PlayBack)
            {
                // act
                IAuthenticationTask sut = createSUT(repository);
                sut.CheckSessionAgainst(Guid.Empty);
            }
        }

        private IAuthenticationTask createSUT(IAdministrationRepository adminRepository)
        {
            return new AuthenticationTask(adminRepository);
        }

        public override void Before_each_spec()
        {
        }
    }

    /// <summary>
    /// Covers InvalidateSessionFor(id): find the session by id, return NotFound for null, otherwise
    /// Delete it and return Invalidated; failures in either repository call must be logged.
    /// </summary>
    [TestFixture]
    [Category("AuthenticationTaskSpec spec")]
    public class When_authentication_task_is_invalidating_session : AbstractTaskSpec
    {
        [Test]
        public void Should_leverage_repository_for_locating_session_with_correct_session_id()
        {
            // arrange
            IAdministrationRepository repository = CreateMock<IAdministrationRepository>();
            Guid correctSessionId = Guid.NewGuid();

            using(Record)
            {
                // No IgnoreArguments, so the lookup must use exactly correctSessionId.
                Expect
                    .Call(repository.FindLoginSessionBy(correctSessionId)).Return(null);
            }

            using (PlayBack)
            {
                // act
                IAuthenticationTask sut = createSUT(repository);
                sut.InvalidateSessionFor(correctSessionId);
            }
        }

        [Test]
        public void Should_return_session_not_found_if_repository_returns_null()
        {
            // arrange
            IAdministrationRepository repository = CreateMock<IAdministrationRepository>();
            Guid correctSessionId = Guid.NewGuid();

            using (Record)
            {
                // Stubbed without IgnoreArguments, so this null answer applies to a lookup with
                // correctSessionId.
                SetupResult
                    .For(repository.FindLoginSessionBy(correctSessionId)).Return(null);
            }

            using (PlayBack)
            {
                // act
                IAuthenticationTask sut = createSUT(repository);
                Assert.AreEqual(SessionInvalidationResult.NotFound, sut.InvalidateSessionFor(correctSessionId));
            }
        }

        [Test]
        public void Should_leverage_repository_to_delete_session_if_session_is_not_null()
        {
            // arrange
            IAdministrationRepository repository = CreateMock<IAdministrationRepository>();
            LoginSession sessionFound = new LoginSession();

            using (Record)
            {
                SetupResult
                    .For(repository.FindLoginSessionBy(Guid.Empty)).IgnoreArguments().Return(sessionFound);

                // Recorded void call: Delete must receive the very session the lookup returned.
                repository.Delete(sessionFound);
            }

            using (PlayBack)
            {
                // act
                IAuthenticationTask sut = createSUT(repository);
                sut.InvalidateSessionFor(Guid.Empty);
            }
        }

        [Test]
        public void Should_return_session_invalidated_if_session_was_deleted_by_repository()
        {
            // arrange
            IAdministrationRepository repository = CreateMock<IAdministrationRepository>();
            LoginSession sessionFound = new LoginSession();

            using (Record)
            {
                SetupResult
                    .For(repository.FindLoginSessionBy(Guid.Empty)).IgnoreArguments().Return(sessionFound);

                repository.Delete(sessionFound);
            }

            using (PlayBack)
            {
                // act
                IAuthenticationTask sut = createSUT(repository);
                // A session that was found and deleted must yield Invalidated.
                Assert.AreEqual(SessionInvalidationResult.Invalidated, sut.InvalidateSessionFor(Guid.Empty));
            }
        }

        /// <summary>
        /// The lookup throws; the exception must reach log.Error, and whatever the task then throws
        /// is swallowed.
        /// </summary>
        [Test]
        public void Should_log_exception_if_exception_is_raised_when_finding_session()
        {
            // arrange
            Guid token = Guid.Empty;
            IAdministrationRepository repository = CreateMock<IAdministrationRepository>();
            IServiceResolver resolver = CreateMock<IServiceResolver>();
            ILog log = CreateMock<ILog>();
            Exception ex = new Exception("mock ex");

            using (Record)
            {
                SetupResult
                    .For(resolver.Resolve<ILog>()).Return(log);


                SetupResult
                    .For(repository.FindLoginSessionBy(token)).IgnoreArguments().Throw(ex);

                log.Error(ex);

            }

            using (PlayBack)
            {
                // act
                try
                {
                    // Installed before the task runs so its logging reaches the mock log through
                    // this resolver.
                    IoC.InitializeWith(resolver);

                    IAuthenticationTask sut = createSUT(repository);
                    sut.InvalidateSessionFor(token);
                }
                catch
                {
                }
            }
        }

        [Test]
        public void Should_log_exception_if_exception_is_raised_when_deleting_session()
        {
            // arrange
            Guid token = Guid.Empty;
            IAdministrationRepository repository = CreateMock<IAdministrationRepository>();
            IServiceResolver resolver = CreateMock<IServiceResolver>();
            ILog log = CreateMock<ILog>();
            Exception ex = new Exception("mock ex");

            using (Record)
            {
                SetupResult
                    .For(resolver.Resolve<ILog>()).Return(log);

                // A session is found so the task goes on to Delete, which is made to throw.
                SetupResult
                    .For(repository.FindLoginSessionBy(token)).IgnoreArguments().Return(new LoginSession(token));

                // Delete(null) with IgnoreArguments stands for a Delete call with any session;
                // Throw makes that call fail with ex.
                repository.Delete(null);
                LastCall.IgnoreArguments().Throw(ex);

                log.Error(ex);

            }

            using (PlayBack)
            {
                // act
                try
                {
                    IoC.InitializeWith(resolver);

                    IAuthenticationTask sut = createSUT(repository);
                    sut.InvalidateSessionFor(token);
                }
                catch
                {
                }
            }
        }

        private IAuthenticationTask createSUT(IAdministrationRepository adminRepository)
        {
            return new AuthenticationTask(adminRepository);
        }

        public override void Before_each_spec()
        {
        }
    }
}
