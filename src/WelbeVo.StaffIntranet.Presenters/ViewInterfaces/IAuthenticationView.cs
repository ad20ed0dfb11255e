/*
 * Contract a login page implements: it raises LoginPerformed and receives either a session id or
 * an error.
 */
using System;
namespace WelbeVo.StaffIntranet.Presenters
{
    public interface IAuthenticationView
    {
        event LoginPerformedDelegate LoginPerformed;

        void CredentialsAuthenticated(Guid LoginSessionId);

        void DisplayError(string message);
    }
}
