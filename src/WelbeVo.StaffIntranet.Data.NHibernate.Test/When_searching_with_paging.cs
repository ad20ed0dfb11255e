/*
 * Specs for paged staff search in NHibernateStaffRepository, run against rows from the staff and
 * location setup scripts. WithPagingFindBy takes criteria, a start position and a page size,
 * returns one page and reports the total match count through its out parameter. Null criteria must
 * raise ArgumentNullException and empty criteria must return unfiltered rows. Single-field
 * criteria must pin down exactly one known staff member with all mapped fields and the joined
 * location.
 */
using System;
using NUnit.Framework;
using WelbeVo.BDD;
using WelbeVo.StaffIntranet.Core;
using System.Collections.Generic;

namespace WelbeVo.StaffIntranet.Data.NHibernate.Test
{
	[TestFixture, Category("NHibernate StaffRepository spec")]
	public class When_searching_with_paging : AbstractNHibernateSpec
	{
		/// <summary>
		/// Page size for every call; two rows lets the specs tell a full page from a one-row
		/// result.
		/// </summary>
		const int MAX_ROW_SIZE=2;
		
		[Test]
		[ExpectedException(typeof(ArgumentNullException))]
		public void Should_throw_exception_if_criteria_is_null_on_FindBy()
		{
		   // With ExpectedException the spec passes only if the call throws ArgumentNullException;
		   // the paging arguments 1 and 1 are never checked.
		   int totalCount=0;
		   IStaffRepository SUT = createSUT();
		   IList<Staff> staff = SUT.WithPagingFindBy(null, 1, 1, out totalCount);
		}
		
		[Test]
		public void Should_return_same_amount_of_results_as_maximum_set()
		{
			int totalRecords;
			StaffSearchCriteria criteria = new StaffSearchCriteria();
			// The % characters are expected to act as wildcards, so "%J%" and "%B%" each match
			// part of a name; the spec needs at least two staff matching both.
			criteria.FirstName = "%J%";
			criteria.LastName = "%B%";
			
		   IStaffRepository SUT = createSUT();
		   IList<Staff> staff = SUT.WithPagingFindBy(criteria, 1, MAX_ROW_SIZE, out totalRecords);
		   Assert.AreEqual(MAX_ROW_SIZE, staff.Count);
		}
		
		[Test]
		public void Should_return_maximum_amount_when_criteria_not_set()
		{
			// A criteria object with no fields set must apply no filter, so a full page of two
			// comes back.
			StaffSearchCriteria criteria = new StaffSearchCriteria();
			int totalRecords;
			
		   IStaffRepository SUT = createSUT();
		   IList<Staff> staff = SUT.WithPagingFindBy(criteria, 1, MAX_ROW_SIZE, out totalRecords);
		   Assert.AreEqual(MAX_ROW_SIZE, staff.Count);
		}
		
		[Test]
		[ExpectedException(typeof(ArgumentNullException))]
		public void Should_throw_exception_when_criteria_is_null()
		{
			int totalRecords;
		   IStaffRepository SUT = createSUT();
		   IList<Staff> staff = SUT.WithPagingFindBy(null, 1, MAX_ROW_SIZE, out totalRecords);
		}
		
		[Test]
		public void Should_return_correct_staff_for_lastname_criteria()	{
			int totalCount;
			StaffSearchCriteria criteria = new StaffSearchCriteria();
			// An exact last name with no wildcard matches only Jill Black, Id 3, whose location is
			// Id 1, Isle of Man.
			criteria.LastName = "Black";
			
			IStaffRepository SUT = createSUT();
		   IList<Staff> staff = SUT.WithPagingFindBy(criteria, 1, MAX_ROW_SIZE, out totalCount);
		   
		   Assert.AreEqual(1, staff.Count);
		   Assert.AreEqual(3, staff[0].Id);
		   Assert.AreEqual("Black", staff[0].LastName);
		   Assert.AreEqual("Jill", staff[0].FirstName);
		   Assert.AreEqual("Sue", staff[0].MiddleName);
		   Assert.AreEqual("jill@somewhere.com", staff[0].EmailAddress);
		   Assert.AreEqual("08711 744562", staff[0].TelephoneNumber);
		   Assert.AreEqual("4562", staff[0].Extension);
		   Assert.AreEqual("Isle of Man", staff[0].Location.Value);
		   Assert.AreEqual(1, staff[0].Location.Id);
		}
		
		
		[Test]
		public void Should_return_correct_staff_for_firstname_criteria()
		{
			int totalCount;
			StaffSearchCriteria criteria = new StaffSearchCriteria();
			// "Bob" matches only Bob Fisco, Id 4; John Doe has Bob as a middle name, so the
			// first-name filter must not look at other name fields.
			criteria.FirstName = "Bob";
			
			IStaffRepository SUT = createSUT();
		   IList<Staff> staff = SUT.WithPagingFindBy(criteria, 1, MAX_ROW_SIZE, out totalCount);
		   
		   Assert.AreEqual(1, staff.Count);
		   Assert.AreEqual(4, staff[0].Id);
		   Assert.AreEqual("Fisco", staff[0].LastName);
		   Assert.AreEqual("Bob", staff[0].FirstName);
		   Assert.AreEqual("Henry", staff[0].MiddleName);
		   Assert.AreEqual("bob@saitek.com", staff[0].EmailAddress);
		   Assert.AreEqual("046457 899947", staff[0].TelephoneNumber);
		   Assert.AreEqual("9947", staff[0].Extension);
		   Assert.AreEqual("Jersey", staff[0].Location.Value);
		   Assert.AreEqual(2, staff[0].Location.Id);
		}
		
		[Test]
		public void Should_return_correct_staff_for_location_criteria()
		{
			int totalCount;
			StaffSearchCriteria criteria = new StaffSearchCriteria();
			// Filters on the location id only; Id 4 is London, held by John Doe alone.
			criteria.LocationId = 4;
			
			IStaffRepository SUT = createSUT();
		   IList<Staff> staff = SUT.WithPagingFindBy(criteria, 1, MAX_ROW_SIZE, out totalCount);
		   
		   Assert.AreEqual(1, staff.Count);
		   Assert.AreEqual(2, staff[0].Id);
		   Assert.AreEqual("Doe", staff[0].LastName);
		   Assert.AreEqual("John", staff[0].FirstName);
		   Assert.AreEqual("Bob", staff[0].MiddleName);
		   Assert.AreEqual("john@initech.com", staff[0].EmailAddress);
		   Assert.AreEqual("03212 877784", staff[0].TelephoneNumber);
		   Assert.AreEqual("7784", staff[0].Extension);
		   Assert.AreEqual("London", staff[0].Location.Value);
		   Assert.AreEqual(4, staff[0].Location.Id);
		}
		
		[Test]
		public void Should_return_correct_staff_for_criteria()
		{
			int totalCount;
			StaffSearchCriteria criteria = new StaffSearchCriteria();
			criteria.LastName = "Doe";
			criteria.FirstName = "John";
			
			// All three fields together narrow to the same row as the location filter alone, so
			// combined criteria must intersect rather than widen.
			criteria.LocationId = 4;
			
			IStaffRepository SUT = createSUT();
		   IList<Staff> staff = SUT.WithPagingFindBy(criteria, 1, MAX_ROW_SIZE, out totalCount);
		   
		   Assert.AreEqual(1, staff.Count);
		   Assert.AreEqual(2, staff[0].Id);
		   Assert.AreEqual("Doe", staff[0].LastName);
		   Assert.AreEqual("John", staff[0].FirstName);
		   Assert.AreEqual("Bob", staff[0].MiddleName);
		   Assert.AreEqual("john@initech.com", staff[0].EmailAddress);
		   Assert.AreEqual("03212 877784", staff[0].TelephoneNumber);
		   Assert.AreEqual("7784", staff[0].Extension);
		   Assert.AreEqual("London", staff[0].Location.Value);
		   Assert.AreEqual(4, staff[0].Location.Id);
		}
		
		[Test]
		public void Should_return_results_for_range_passed()
		{
			int totalRecords;
			StaffSearchCriteria criteria = new StaffSearchCriteria();

		   IStaffRepository SUT = createSUT();
		   // Start 3 with page size 2 must return the third and fourth rows, Ids 3 and 4, which
		   // implies a one-based start and rows in Id order.
		   IList<Staff> staff = SUT.WithPagingFindBy(criteria, 3, MAX_ROW_SIZE, out totalRecords);
		   Assert.AreEqual(MAX_ROW_SIZE, staff.Count);
		   
		   Assert.AreEqual(3, staff[0].Id);
		   Assert.AreEqual("Black", staff[0].LastName);
		   Assert.AreEqual("Jill", staff[0].FirstName);
		   Assert.AreEqual("Sue", staff[0].MiddleName);
		   Assert.AreEqual("jill@somewhere.com", staff[0].EmailAddress);
		   Assert.AreEqual("08711 744562", staff[0].TelephoneNumber);
		   Assert.AreEqual("4562", staff[0].Extension);
		   Assert.AreEqual("Isle of Man", staff[0].Location.Value);
		   Assert.AreEqual(1, staff[0].Location.Id);
		   
		   Assert.AreEqual(4, staff[1].Id);
		   Assert.AreEqual("Fisco", staff[1].LastName);
		   Assert.AreEqual("Bob", staff[1].FirstName);
		   Assert.AreEqual("Henry", staff[1].MiddleName);
		   Assert.AreEqual("bob@saitek.com", staff[1].EmailAddress);
		   Assert.AreEqual("046457 899947", staff[1].TelephoneNumber);
		   Assert.AreEqual("9947", staff[1].Extension);
		   Assert.AreEqual(2, staff[1].Location.Id);
		}
		
		[Test]
		public void Should_return_correct_total_for_staff_found()
		{
			int totalRecords;
			StaffSearchCriteria criteria = new StaffSearchCriteria();
			criteria.FirstName = "%J%";
			
		   IStaffRepository SUT = createSUT();
		   // The window starts at row 3, yet the total must still be 3, so the out count covers
		   // every match of "%J%" and not just the returned page.
		   IList<Staff> staff = SUT.WithPagingFindBy(criteria, 3, MAX_ROW_SIZE, out totalRecords);
		   Assert.AreEqual(3, totalRecords);
		}
		

        private IStaffRepository createSUT()
        {
            return new NHibernateStaffRepository();
        }

        protected override string[] DataClasses
        {
            // Staff setup runs before location setup, and teardown uses the same order.
            get { return new string[] { "staff", "location" }; }
        }
		
	}
}
