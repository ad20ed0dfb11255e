/*
 * Carries the username and password a view collects when a login is performed; the authentication
 * presenter reads both.
 */
namespace WelbeVo.StaffIntranet.Presenters
{
    using System;

    public class LoginPerformedEventArgs : EventArgs
    {
        public readonly string Username = string.Empty;
        public readonly string Password = string.Empty;

        public LoginPerformedEventArgs(string username, string password)
        {
            Username = username;
            Password = password;
        }
    }
}
