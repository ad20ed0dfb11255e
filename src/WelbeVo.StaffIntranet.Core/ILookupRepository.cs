/*
 * Contract for retrieving the stored Location records.
 */
using System.Collections.Generic;

namespace WelbeVo.StaffIntranet.Core
{
    public interface ILookupRepository
    {
        IList<Location> RetrieveLocations();
    }
}
