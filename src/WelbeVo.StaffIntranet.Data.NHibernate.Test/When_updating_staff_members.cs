/*
 * Specs for saving staff through NHibernateStaffRepository.Update, which inserts or updates and
 * returns the stored id. After each save the entity is evicted from NHSession so the reload
 * reflects the database rather than the changed object.
 */
using NUnit.Framework;
using WelbeVo.BDD;
using WelbeVo.StaffIntranet.Core;


namespace WelbeVo.StaffIntranet.Data.NHibernate.Test
{
	[TestFixture, Category("NHibernate StaffRepository spec")]
	public class When_updating_staff_members : AbstractNHibernateSpec
	{
		[Test]
		public void Should_insert_new_staff_for_non_existing_staff_id()
		{
			IStaffRepository SUT = createSUT();
			Staff staff = new Staff();
			// An id of -1 matches no seeded row, so Update must insert, and the returned id, not
			// -1, is used to reload.
			staff.Id = -1;
			staff.LastName = "Miller";
			staff.FirstName = "Jeremy";
			staff.MiddleName = "Joe";
			staff.EmailAddress = "j@foo.com";
			staff.TelephoneNumber = "0121 549851";
			staff.Extension = "9851";
			staff.Location = new Location(1, "iom");
			staff.Photo = new byte[] {1,2,3};
			
			int result = SUT.Update(staff, StaffPhotoSavingOptions.Update);
			
			NHSession.Evict(staff);
			
			Staff retrievedStaff = NHSession.Get<Staff>( result );
			Assert.IsNotNull( retrievedStaff );
			Assert.AreEqual( result, retrievedStaff.Id );
		}

		[Test]
		public void Should_update_staff_if_staff_already_exists()
		{
			IStaffRepository SUT = createSUT();
			Staff staff = SUT.FindBy(1);
			staff.LastName = "Miller";
			staff.FirstName = "Jeremy";
			int result = SUT.Update(staff, StaffPhotoSavingOptions.Update);
			
			NHSession.Evict(staff);
			// Reads back Id 1, the same row fetched by FindBy(1) above.
			Staff retrievedStaff = NHSession.Load<Staff>( 1 );
			
			Assert.IsNotNull( retrievedStaff );
			Assert.AreEqual( "Jeremy", retrievedStaff.FirstName );
			Assert.AreEqual( "Miller", retrievedStaff.LastName );
		}
		
		[Test]
		public void Should_not_update_staff_photo_if_called_with_option_to_leave_photo()
		{
			IStaffRepository SUT = createSUT();
			Staff staff = SUT.FindBy(1);
			staff.Photo = new byte[] {4};
			// With Leave the changed photo must not be written; NUnit compares the arrays element
			// by element, so the spec passes when the stored photo differs from {4}.
			int result = SUT.Update(staff, StaffPhotoSavingOptions.Leave);
			
			NHSession.Evict(staff);
			Staff retrievedStaff = NHSession.Load<Staff>(1);
			
			Assert.AreNotEqual( new byte[]{4}, retrievedStaff.Photo );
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
