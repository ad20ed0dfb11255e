/*
 * Wraps a failure loading one staff member's details. It is thrown after logging the original.
 */
using System;

namespace WelbeVo.StaffIntranet.Task {
    public class ProblemViewingStaffException : Exception {
        public ProblemViewingStaffException(Exception innerException) : 
            base("Problem occured when trying to view staff", innerException) {
        }
    }
}
