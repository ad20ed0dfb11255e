/*
 * Wraps whatever failed while loading locations as the inner exception. StaffViewingTask throws it
 * after logging the original.
 */
using System;

namespace WelbeVo.StaffIntranet.Task
{
    public class ProblemRetrievingAvailableLocationsException : Exception
    {
        public ProblemRetrievingAvailableLocationsException(Exception innerException) : 
            base("Problem occured when trying to retrieve available locations", innerException){            
        }
    }
}
