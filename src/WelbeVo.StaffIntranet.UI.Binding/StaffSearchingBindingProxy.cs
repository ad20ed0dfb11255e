/*
 * Fetches pages of staff search results through a presenter and stores the total match count, so a
 * following count call can return it once.
 */
using System.Collections.Generic;
using WelbeVo.StaffIntranet.DTO;
using WelbeVo.StaffIntranet.Presenters;

namespace WelbeVo.StaffIntranet.UI.Binding
{
	public class StaffSearchingBindingProxy
	{
		int total;

		public StaffSearchingBindingProxy()
		{
		}
		
		public IList<StaffDTO> RetrieveStaffForBinding( string LastName, string FirstName, int LocationId, StaffSearchingPresenter presenter, int RowIndex, int RowSize )
		{
			return presenter.SearchForStaffUsing( LastName, FirstName, LocationId, RowIndex, RowSize, out total );
		}
		
		/// <summary>
		/// Ignores its arguments and returns 0 unless a page fetch ran since the last call.
		/// </summary>
		public int StaffCount( string LastName, string FirstName, int LocationId, StaffSearchingPresenter presenter )
		{
			int totalStaff = total;
			
			total = 0;
			
			return totalStaff;
		}
	}
}
