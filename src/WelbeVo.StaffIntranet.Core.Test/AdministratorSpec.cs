/*
 * Checks that an Administrator built from one set of credentials accepts those credentials and
 * rejects a different pair through AuthenticateAgainst.
 */
using NUnit.Framework;

namespace WelbeVo.StaffIntranet.Core.Test
{
	[TestFixture, Category("Administrator spec")]
	public class When_administrator_asked_to_authenticate
	{
		[Test]
		public void Should_correctly_authenticate_against_good_credentials_supplied()
		{
			Credentials credentials = new Credentials("testuser", "pwd");

			Administrator administrator = createSUT(credentials);

			// The same Credentials instance is passed back, so this shows acceptance of the stored
			// object, not of a separate object with equal values.
			Assert.IsTrue(administrator.AuthenticateAgainst(credentials));

		}

		[Test]
		public void Should_correctly_unauthenticate_against_bad_credentials_supplied()
		{
			Credentials credentials = new Credentials("testuser", "pwd");

			Administrator administrator = createSUT(credentials);

			Assert.IsFalse(administrator.AuthenticateAgainst(new Credentials("foo", "bar")));
		}

		private Administrator createSUT(Credentials credentials)
		{
			return new Administrator(credentials);
		}
	}
}
