/*
 * Wraps a failure during a staff search. SearchStaffUsing throws it after logging the original.
 */
using System;

namespace WelbeVo.StaffIntranet.Task
{
    public class ProblemSearchingStaffException : Exception
    {
        public ProblemSearchingStaffException(Exception innerException) : base("Problem occured when trying to search for staff", innerException){            
        }
    }
}
