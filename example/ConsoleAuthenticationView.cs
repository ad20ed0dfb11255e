/*
 * Console version of the login view: Login raises LoginPerformed with the given username and
 * password, and the presenter replies with a session id or an error message, which is printed.
 */
using System;
using WelbeVo.StaffIntranet.Presenters;

namespace StaffIntranet.Example
{
    public class ConsoleAuthenticationView : IAuthenticationView
    {
        public event LoginPerformedDelegate LoginPerformed;

        public void Login(string username, string password)
        {
            // Raising with no subscriber throws NullReferenceException, so a presenter must attach
            // before Login is called.
            LoginPerformed(this, new LoginPerformedEventArgs(username, password));
        }

        public void CredentialsAuthenticated(Guid LoginSessionId)
        {
            Console.WriteLine(LoginSessionId);
        }

        public void DisplayError(string message)
        {
            Console.WriteLine(message);
        }
    }
}
