/*
 * Specifies Email as a wrapper whose Value holds the address it was built with. That address can
 * also be read through an explicit string cast and replaced through Set, and Validate reports a
 * malformed address.
 */
using System;
using System.Linq;
using NUnit.Framework;

namespace WelbeVo.StaffIntranet.Core.Test
{
	[TestFixture, Category("Email spec")]
	public class When_email_created
	{
		[Test]
		public void Should_return_valid_emailaddress_on_Value()
		{
			Email result = createSUT();

			Assert.AreEqual("foo@bar.com", result.Value);
		}

		[Test]
		public void Should_return_emailaddress_on_string_operator()
		{
			Email result = createSUT();

			// The explicit cast yields the same text as Value.
			string mail = (string) result;

			Assert.AreEqual("foo@bar.com", mail);
		}

		[Test]
		public void Should_use_set_emailaddress_for_value()
		{
			Email result = createSUT();

			Assert.AreEqual("foo@bar.com", result.Value);

			// Set changes the held address on the same instance, so Value reads the new text
			// afterwards.
			result.Set("new@foo.com");

			Assert.AreEqual("new@foo.com", result.Value);
		}

		private Email createSUT()
		{
			return new Email("foo@bar.com");
		}
	}

	[TestFixture, Category("Email spec")]
	public class When_validating_email
	{

		[Test]
		public void Should_return_true_for_valid_email_address()
		{
			Email emailAddress = new Email("joe@foo.com");

			DomainObjectValidationResult result = emailAddress.Validate();

			Assert.IsTrue(result.IsValid);
		}

		[Test]
		public void Should_return_false_with_correct_validation_result_item_for_invalid_email_address()
		{
			// An address with no @ sign must produce exactly one result item, tagged with the id
			// emailaddress.
			Email emailAddress = new Email("joesadasdfoo.com");

			DomainObjectValidationResult result = emailAddress.Validate();

			Assert.IsFalse(result.IsValid);
			Assert.AreEqual(1, result.Results.Count);

			Assert.AreEqual("emailaddress", result.Results[0].ValidationId);

		}

	}
}
