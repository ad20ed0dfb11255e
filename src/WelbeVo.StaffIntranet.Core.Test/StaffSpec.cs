/*
 * Specifies Staff as a plain property holder and tests its Validate method. The first fixture sets
 * each property and reads it back. The second checks that a fully populated Staff yields no result
 * items, and that a Staff with every required field empty or null yields exactly six, one per
 * field id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;

namespace WelbeVo.StaffIntranet.Core.Test
{
	[TestFixture, Category("Staff spec")]
	public class When_staff_created_and_populated
	{
		private string lastName = "bloggs";
		private string middleName = "henry";
		private string firstName = "joe";
		private Email email = new Email("foo@bar.com");
        	private string tel = "01464 475642";
		private string extension = "5642";
		/// <summary>
		/// Shared by the setup and the assert, so the Location check compares the same instance.
		/// </summary>
		private Location location = new Location(1, "iom");

		[Test]
		public void Should_bring_back_correct_properties_from_construction()
		{
			Staff staff = createSUT();

			Assert.AreEqual(lastName, staff.LastName);
			Assert.AreEqual(firstName, staff.FirstName);
			Assert.AreEqual(middleName, staff.MiddleName);
			// EmailAddress is a string property, so it is filled from the Email through its
			// explicit string cast and compared against Value.
			Assert.AreEqual(email.Value, staff.EmailAddress);
			Assert.AreEqual(tel, staff.TelephoneNumber);
			Assert.AreEqual(extension, staff.Extension);
			Assert.AreEqual(location, staff.Location);
		}

		private Staff createSUT()
		{
			Staff result = new Staff();

			result.LastName = lastName;
			result.MiddleName = middleName;
			result.FirstName = firstName;
			result.EmailAddress = (string) email;
			result.TelephoneNumber = tel;
			result.Extension = extension;
			result.Location = location;

			return result;
		}
	}

	[TestFixture, Category("Staff spec")]
	public class When_validating_staff
	{

		[Test]
		public void Should_bring_back_no_validation_results_when_fields_are_valid()
		{
			// MiddleName is left unset here yet no item is expected, so Validate does not require
			// it.
			Staff staff = new Staff();
			
			staff.LastName = "Bloggs";
			staff.FirstName = "Joe";
			staff.EmailAddress = "joe@foo.com";
        		staff.TelephoneNumber = "01647 674025";
			staff.Extension = "4025";
			staff.Location = new Location(1, "iom");

			DomainObjectValidationResult result = staff.Validate();

			Assert.IsTrue(result.IsValid);
			Assert.AreEqual(0, result.Results.Count);
		}

		[Test]
		public void Should_return_invalid_and_bring_back_invalid_fields()
		{
			Staff staff = new Staff();

			// Each expected ValidationId starts at false and is switched to true when Validate
			// reports it.
			Dictionary<string, bool> invalidFields = new Dictionary<string, bool>(6);
			// add the staff invalid fields that Staff.Validate returns here
			// set to false
			invalidFields.Add("lastname", false);
			invalidFields.Add("firstname", false);
			invalidFields.Add("telephonenumber", false);
			invalidFields.Add("extension", false);
			invalidFields.Add("location", false);
			invalidFields.Add("emailaddress", false);

			staff.LastName = string.Empty;
			staff.FirstName = string.Empty;
			staff.EmailAddress = string.Empty;
			staff.TelephoneNumber = string.Empty;
			staff.Extension = string.Empty;
			// A null Location counts as invalid and must produce the location item.
			staff.Location = null;

			DomainObjectValidationResult result = staff.Validate();

			Assert.IsFalse(result.IsValid);
			// With exactly six items and six expected ids, an all-true dictionary proves each id
			// appeared once. A duplicate id would leave another entry false, and an unknown id
			// would be added by the indexer while an expected one stayed false.
			Assert.AreEqual(6, result.Results.Count);

			foreach(ValidationResultItem item in result.Results)
			{
				invalidFields[item.ValidationId] = true;
			}

			Assert.IsFalse(invalidFields.ContainsValue(false));

		}

	}
}
