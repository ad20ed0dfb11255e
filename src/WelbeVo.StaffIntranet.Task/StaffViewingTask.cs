/*
 * Read-only staff queries. Each method calls a repository and maps the domain objects to DTOs. On
 * any exception it logs through the base class and throws a task-specific exception wrapping the
 * original. Repositories come either from the IoC container or from the second constructor, which
 * rejects nulls.
 */
using System;
using System.Collections.Generic;
using WelbeVo.StaffIntranet.DTO;
using WelbeVo.StaffIntranet.Core;
using WelbeVo.StaffIntranet.Task;
using WelbeVo.StaffIntranet.Task.Infrastructure.Service;
using WelbeVo.StaffIntranet.Task.Mappers;

namespace WelbeVo.StaffIntranet.Task {
        public class StaffViewingTask : AbstractTask, IStaffViewingTask
        {

            private IStaffRepository staffRepository;
            private ILookupRepository lookupRepository;

            /// <summary>
            /// These Resolve calls work because the base constructor has already initialized IoC.
            /// </summary>
            public StaffViewingTask() {
                staffRepository = IoC.Resolve<IStaffRepository>();
                lookupRepository = IoC.Resolve<ILookupRepository>();
            }

            /// <summary>
            /// Lets callers supply repositories directly. The base constructor still initializes
            /// IoC, even though this path does not use it.
            /// </summary>
            public StaffViewingTask(IStaffRepository staffRepository, ILookupRepository lookupRepository) {
                if (staffRepository == null)
                    throw new ArgumentNullException("staff repository cannot be null");
                if (lookupRepository == null)
                    throw new ArgumentNullException("lookup repository cannot be null");
                this.staffRepository = staffRepository;
                this.lookupRepository = lookupRepository;
            }

            #region IStaffViewingTask Members

            /// <summary>
            /// Builds criteria from the names and location id, then asks the repository for the
            /// page starting at StartRowIndex with at most MaximumRowSize rows, and maps each Staff
            /// to a DTO. total is set by the repository call.
            /// </summary>
            public IList<StaffDTO> SearchStaffUsing(string lastName, string firstName, int locationId,int StartRowIndex, int MaximumRowSize, out int total) {
                try {
                    IList<StaffDTO> result = new List<StaffDTO>();
                    StaffSearchCriteria searchCriteria = new StaffSearchCriteria();
                    StaffDTOMapper mapper = new StaffDTOMapper();

                    searchCriteria.FirstName = firstName;
                    searchCriteria.LastName = lastName;
                    searchCriteria.LocationId = locationId;

                    IList<Staff> staff = staffRepository.WithPagingFindBy(searchCriteria,StartRowIndex,MaximumRowSize,out total);

                    // A null page from the repository yields an empty list rather than null.
                    if (staff != null)
                        foreach (Staff s in staff) {
                            result.Add(mapper.MapFrom(s));
                        }
                    return result;
                }
                catch (Exception ex) {
                    Log(ex);
                    throw new ProblemSearchingStaffException(ex);
                }
            }

            /// <summary>
            /// Returns null when the repository returns null for this id, since the mapper passes
            /// null through. Failures are logged and wrapped in ProblemViewingStaffException.
            /// </summary>
            public StaffDTO RetrieveStaffDetailsFor(int id) {
                try {
                    StaffDTOMapper mapper = new StaffDTOMapper();

                    Staff staff = staffRepository.FindBy(id);
                    return mapper.MapFrom(staff);
                }
                catch (Exception ex) {
                    Log(ex);
                    throw new ProblemViewingStaffException(ex);
                }
            }

            /// <summary>
            /// Maps each location in the order the lookup repository returns them. A null list is
            /// not guarded here, so it fails in the loop and ends up wrapped in
            /// ProblemRetrievingAvailableLocationsException.
            /// </summary>
            public IList<LocationDTO> RetrieveAvailableLocations() {
                try {
                    IList<LocationDTO> result = new List<LocationDTO>();
                    LocationDTOMapper mapper = new LocationDTOMapper();

                    IList<Location> locations = lookupRepository.RetrieveLocations();
                    foreach (Location l in locations) {
                        result.Add(mapper.MapFrom(l));
                    }
                    return result;
                }
                catch (Exception ex) {
                    Log(ex);
                    throw new ProblemRetrievingAvailableLocationsException(ex);
                }
            }
            #endregion
        }
}
