/*
 * Checks administrator lookup by username against rows from the administrator setup script:
 * "user1" must match and "foo" must not. The null case has no assertion, so it passes as long as
 * the lookup does not throw.
 */
using NUnit.Framework;
using WelbeVo.BDD;
using WelbeVo.StaffIntranet.Core;


namespace WelbeVo.StaffIntranet.Data.NHibernate.Test
{
	[TestFixture, Category("NHibernate AdministrationRepository spec")]
	public class When_asked_to_find_administrator : AbstractNHibernateSpec
	{
		[Test]
		public void Should_match_administrator_for_correct_username_passed()
		{
		   IAdministrationRepository SUT = createSUT();
		   Administrator administrator = SUT.FindAdministratorUsing("user1");

		   Assert.IsNotNull( administrator );
		}

		[Test]
		public void Should_not_match_for_invalid_username()
		{
		   IAdministrationRepository SUT = createSUT();
		   Administrator administrator = SUT.FindAdministratorUsing("foo");

		   Assert.IsNull( administrator );
		}
		
		[Test]
		public void Should_handle_null_username()
		{
		   IAdministrationRepository SUT = createSUT();
		   Administrator administrator = SUT.FindAdministratorUsing(null);
		}

       private IAdministrationRepository createSUT()
        {
            return new NHibernateAdministrationRepository();
        }

        /// <summary>
        /// Only the administrator setup and teardown scripts run for these specs.
        /// </summary>
        protected override string[] DataClasses
        {
            get { return new string[] { "administrator" }; }
        }
	}
}
