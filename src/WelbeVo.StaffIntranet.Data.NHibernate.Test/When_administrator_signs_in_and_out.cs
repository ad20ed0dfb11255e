/*
 * Integration specs that run login, session checking and logout against the NHibernate database
 * with the administrator and loginsession data classes. Presenters are wired to mocked views: each
 * recorded event subscription yields a raiser, and Do callbacks capture what the presenter hands
 * back to the view. The tests then check those values against the repository or
 * LoginSessionChecker. The stored session id below must start out valid; two specs end it through
 * logout while others expect it still valid.
 */
using System;
using System.Threading;
using NUnit.Framework;
using Rhino.Mocks;
using Rhino.Mocks.Interfaces;
using WelbeVo.StaffIntranet.DTO;
using WelbeVo.StaffIntranet.Presenters;
using WelbeVo.StaffIntranet.Security;
using WelbeVo.StaffIntranet.Task;

namespace WelbeVo.StaffIntranet.Data.NHibernate.Test
{
    [TestFixture, Category("Staff intranet spec")]
    public class When_administrator_signs_in_and_out : AbstractNHibernateSpec
    {
        private readonly Guid existingSessionId = new Guid("E613AC98-9B86-4d06-88CE-55B6B304BEA9");

        [Test]
        public void Should_start_login_session_for_correct_credentials()
        {
            Guid sessionId = Guid.Empty;
            IAuthenticationView view = CreateMock<IAuthenticationView>();
            IEventRaiser loginPerformed;

            using (Record)
            {
                // Subscribing null while recording records the add call; the raiser later invokes
                // whatever handler the presenter subscribes during playback.
                view.LoginPerformed += null;
                loginPerformed = LastCall.IgnoreArguments().GetEventRaiser();
                view.CredentialsAuthenticated(Guid.Empty);
                // Arguments are ignored, and the delegate captures the session id the presenter
                // passes to the view.
                LastCall.IgnoreArguments().Do(new Action<Guid>(delegate(Guid id) { sessionId = id; }));
            }

            using (PlayBack)
            {
                new AuthenticationPresenter(view);
                loginPerformed.Raise(view, new LoginPerformedEventArgs("user1", "password1"));
            }

            // The captured id must find a stored session, so a successful login has to persist the
            // session and not only return an id.
            Assert.IsNotNull(new NHibernateAdministrationRepository().FindLoginSessionBy(sessionId));
        }

        [Test]
        public void Should_display_error_for_wrong_password()
        {
            // A strict mock fails on any view call besides the subscription and this exact
            // message, so a wrong password must not also call CredentialsAuthenticated.
            IAuthenticationView view = CreateStrictMockOf<IAuthenticationView>();
            IEventRaiser loginPerformed;

            using (Record)
            {
                view.LoginPerformed += null;
                loginPerformed = LastCall.IgnoreArguments().GetEventRaiser();
                view.DisplayError("cannot authenticate, either the username or password must be incorrect");
            }

            using (PlayBack)
            {
                new AuthenticationPresenter(view);
                loginPerformed.Raise(view, new LoginPerformedEventArgs("user1", "password2"));
            }
        }

        [Test]
        public void Should_find_recent_login_session_valid()
        {
            Assert.IsTrue(new LoginSessionChecker().CheckUsing(existingSessionId));
        }

        [Test]
        public void Should_end_login_session_on_logout()
        {
            NotificationDTO notification = null;
            ILogoutView view = CreateMock<ILogoutView>();

            using (Record)
            {
                // Display is expected with any argument, and the callback keeps the notification
                // for the assertions below.
                view.Display(null);
                LastCall.IgnoreArguments().Do(new Action<NotificationDTO>(delegate(NotificationDTO shown) { notification = shown; }));
            }

            using (PlayBack)
                new LogoutPresenter(view).Logout(existingSessionId);

            Assert.AreEqual("Successfully logged out", notification.GetInfo("user_logged_out").Message);
            Assert.IsFalse(new LoginSessionChecker().CheckUsing(existingSessionId));
        }

        [Test]
        public void Should_find_login_session_invalid_once_logged_out_on_another_thread()
        {
            Assert.IsTrue(new LoginSessionChecker().CheckUsing(existingSessionId));

            // The logout runs on its own thread and is joined before the check.
            // NHibernateSessionManager keeps sessions per thread, so this shows the change is
            // visible to a different thread's session.
            Thread logout = new Thread(delegate() { new AuthenticationTask().InvalidateSessionFor(existingSessionId); });
            logout.Start();
            logout.Join();

            Assert.IsFalse(new LoginSessionChecker().CheckUsing(existingSessionId));
        }

        protected override string[] DataClasses
        {
            get { return new string[] { "administrator", "loginsession" }; }
        }
    }
}
