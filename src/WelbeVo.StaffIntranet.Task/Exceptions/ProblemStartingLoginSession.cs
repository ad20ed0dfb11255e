/*
 * Wraps a failure to start a login session. AuthenticationTask throws it after logging the
 * original.
 */
using System;

namespace WelbeVo.StaffIntranet.Task {
    public class ProblemStartingLoginSession : Exception {
        public ProblemStartingLoginSession(Exception innerException) :
            base("Problem occured when trying to start a new login session", innerException) {
        }
    }
}
