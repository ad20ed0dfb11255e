/*
 * Specifies how AuthenticationPresenter reacts to the view's LoginPerformed event. It builds
 * Credentials from the event's username and password and passes them to
 * IAuthenticationTask.AuthenticateAgainst. On failure it asks the view to DisplayError; on success
 * it hands the session id to CredentialsAuthenticated. Each test creates its own task and view
 * mocks and records the event subscription to get a raiser. It then stubs AuthenticateAgainst and
 * raises the event in playback, with the presenter as sender.
 */
using System;
using WelbeVo.BDD;
using WelbeVo.StaffIntranet.Task;
using WelbeVo.StaffIntranet.Core;
using NUnit.Framework;
using Rhino.Mocks;
using Rhino.Mocks.Constraints;
using Is = Rhino.Mocks.Constraints.Is;
using Rhino.Mocks.Interfaces;

namespace WelbeVo.StaffIntranet.Presenters.Test
{
    [TestFixture, Category("AuthenticationPresenter spec")]
    public class When_authenticating : Specification
    {
        /// <summary>
        /// Has the same shape as AuthenticateAgainst, including the out session id, so Do can run
        /// custom code in place of the stubbed call.
        /// </summary>
        private delegate bool AuthenticationDelegate(Credentials credentials, out Guid loginSessionId);

        public override void Before_each_spec()
        {
            //in here since we have nothing to set up before each spec
        }

        [Test]
        public void Should_leverage_event_arguments_for_credentials_to_use()
        {
            // Only fills the out argument position while recording.
            var sessionId = Guid.Empty;
            var task = CreateMock<IAuthenticationTask>();
            var view = CreateMock<IAuthenticationView>();
            IEventRaiser loginPerformedRaiser = null;
            var loginPerformedEventArgs = new LoginPerformedEventArgs("user", "pwd");

            // A spy filled from inside the stub, so the credentials the presenter built can be
            // checked after the event has run.
            Credentials credentialsTestSpy = null;

            using (Record)
            {
                view.LoginPerformed += null;
                loginPerformedRaiser = LastCall.Constraints(Is.NotNull()).GetEventRaiser();

                // IgnoreArguments lets any credentials reach the delegate. The delegate must
                // assign the out parameter, copies the username and password into the spy, and
                // reports success.
                SetupResult.For(task.AuthenticateAgainst(null, out sessionId)).IgnoreArguments().Do(
                    new AuthenticationDelegate(delegate(Credentials credentials, out Guid sessionid)
                    {
                        sessionid = Guid.Empty;
                        credentialsTestSpy = new Credentials(credentials.Username, credentials.Password);
                        return true;
                    }));
            }

            using (PlayBack)
            {
                var presenter = createSUT(task, view);
                // The sender here is the presenter rather than the view; the assertions rely only
                // on the event arguments.
                loginPerformedRaiser.Raise(presenter, loginPerformedEventArgs);

                // Checks that "user" and "pwd" from LoginPerformedEventArgs arrived unchanged in
                // the credentials.
                Assert.AreEqual("user", credentialsTestSpy.Username);
                Assert.AreEqual("pwd", credentialsTestSpy.Password);
            }
        }

        [Test]
        public void Should_tell_view_to_display_error_message_if_cannot_authenticate()
        {
            var sessionId = Guid.Empty;
            var task = CreateMock<IAuthenticationTask>();
            var view = CreateMock<IAuthenticationView>();
            IEventRaiser loginPerformedRaiser = null;
            var loginPerformedEventArgs = new LoginPerformedEventArgs("user", "pwd");

            using (Record)
            {
                view.LoginPerformed += null;
                loginPerformedRaiser = LastCall.Constraints(Is.NotNull()).GetEventRaiser();

                // A stubbed failure for any credentials drives the error branch.
                SetupResult.For(task.AuthenticateAgainst(null, out sessionId)).IgnoreArguments().Return(false);

                // The message must match this text exactly for the recorded call to be met.
                view.DisplayError("cannot authenticate, either the username or password must be incorrect");
            }

            using (PlayBack)
            {
                var presenter = createSUT(task, view);
                loginPerformedRaiser.Raise(presenter, loginPerformedEventArgs);
            }
        }

        [Test]
        public void Should_provide_view_with_token_if_it_could_authenticate_credentials()
        {
            var sessionId = Guid.Empty;
            var task = CreateMock<IAuthenticationTask>();
            var view = CreateMock<IAuthenticationView>();
            IEventRaiser loginPerformedRaiser = null;
            var loginPerformedEventArgs = new LoginPerformedEventArgs("user", "pwd");

            using (Record)
            {
                view.LoginPerformed += null;
                loginPerformedRaiser = LastCall.Constraints(Is.NotNull()).GetEventRaiser();

                SetupResult.For(task.AuthenticateAgainst(null, out sessionId)).IgnoreArguments().Return(true);

                // sessionId holds Guid.Empty and no OutRef is set on the stub, so the view is
                // expected to receive Guid.Empty.
                view.CredentialsAuthenticated(sessionId);
            }

            using (PlayBack)
            {
                var presenter = createSUT(task, view);
                loginPerformedRaiser.Raise(presenter, loginPerformedEventArgs);
            }
        }

        AuthenticationPresenter createSUT(IAuthenticationTask task, IAuthenticationView view)
        {
            return new AuthenticationPresenter(task, view);
        }
    }
}
