/*
 * Checks single staff lookup by id against the seeded staff and location rows: an id of -1 matches
 * nothing and must give null rather than throw, while Id 1 must return the staff member with last
 * name Bloggs.
 */
using NUnit.Framework;
using WelbeVo.BDD;
using WelbeVo.StaffIntranet.Core;

namespace WelbeVo.StaffIntranet.Data.NHibernate.Test
{
	[TestFixture, Category("NHibernate StaffRepository spec")]
	public class When_viewing_from_repository : AbstractNHibernateSpec
	{
		
		[Test]
		public void Should_return_null_staff_for_invalid_id_on_FindBy()
		{
		   IStaffRepository SUT = createSUT();
		   Staff staff = SUT.FindBy(-1);
		   Assert.IsNull( staff );
		}
		
		[Test]
		public void Should_return_result_for_matching_id_on_FindBy()
		{
		   IStaffRepository SUT = createSUT();
		   Staff staff = SUT.FindBy(1);
		   Assert.IsNotNull( staff );
		   Assert.AreEqual("Bloggs", staff.LastName);
		}

        private IStaffRepository createSUT()
        {
            return new NHibernateStaffRepository();
        }

        protected override string[] DataClasses
        {
            get { return new string[] { "staff", "location" }; }
        }
		
	}
}
