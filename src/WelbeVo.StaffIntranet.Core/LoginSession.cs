/*
 * Login session keyed by Guid that links an Administrator to the time of its last activity; only a
 * subclass can change the Id after construction.
 */
using System;

namespace WelbeVo.StaffIntranet.Core
{
    public class LoginSession
    {
        public LoginSession()
        {
        }

        public LoginSession(Guid id)
        {
            Id = id;
        }

        public virtual Guid Id { get; protected set; }
        public virtual Administrator Administrator { get; set; }
        public virtual DateTime LastActivity { get; set; }
    }
}
