/*
 * Contract for logging administrators in, checking a session token against the idle timeout, and
 * ending a session.
 */
using System;
using WelbeVo.StaffIntranet.Core;

namespace WelbeVo.StaffIntranet.Task {
    public interface IAuthenticationTask {
        bool AuthenticateAgainst(Credentials credentials, out Guid authenticationToken);
        bool CheckSessionAgainst(Guid sessionId);
        SessionInvalidationResult InvalidateSessionFor(Guid id);
    }
}
