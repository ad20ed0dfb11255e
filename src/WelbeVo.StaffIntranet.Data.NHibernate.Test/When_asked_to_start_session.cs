/*
 * Specs for login session handling in the administration repository, split into fixtures for
 * starting, finding, updating and deleting sessions. Each fixture seeds rows through its
 * DataClasses scripts, calls the repository, then reads back through NHSession inside the
 * transaction the base class opens and rolls back. Evicting an entity before reloading keeps
 * NHibernate from handing back the same tracked instance, so the check reflects stored state
 * rather than the in-memory object.
 */
using System;
using NUnit.Framework;
using WelbeVo.BDD;
using WelbeVo.StaffIntranet.Core;


namespace WelbeVo.StaffIntranet.Data.NHibernate.Test
{
	[TestFixture, Category("NHibernate AdministrationRepository spec")]
	public class When_asked_to_start_session : AbstractNHibernateSpec
	{
		[Test]
		public void Should_return_inserted_session_object()
		{
			IAdministrationRepository SUT = createSUT();
			Administrator administrator = SUT.FindAdministratorUsing("user1");
			LoginSession session = SUT.StartSessionFor( administrator );
			
			Assert.IsNotNull( session );
		}
		
		[Test]
		public void Should_insert_new_row_into_session_table()
		{
           IAdministrationRepository SUT = createSUT();
			Administrator administrator = SUT.FindAdministratorUsing("user1");
			// Starts a session for the administrator found by "user1", relying on that user from
			// the administrator setup script.
			LoginSession session = SUT.StartSessionFor( administrator );
			
			NHSession.Evict(session);
			
			// Load is given the id assigned by StartSessionFor; comparing the Administrator ids
			// also confirms the association was stored.
			LoginSession retrievedSession = NHSession.Load<LoginSession>(session.Id);
			Assert.AreEqual(session.Id, retrievedSession.Id);
			Assert.AreEqual(session.Administrator.Id, retrievedSession.Administrator.Id);
		}  

       private IAdministrationRepository createSUT()
        {
            return new NHibernateAdministrationRepository();
        }

        protected override string[] DataClasses
        {
            get { return new string[] { "administrator" }; }
        }
	}
	
	
	[TestFixture, Category("NHibernate AdministrationRepository spec")]
	public class When_asked_to_find_session : AbstractNHibernateSpec
	{
		[Test]
		public void Should_return_existing_session_if_exists()
		{
			// This id is expected to exist in the loginsession setup script, so the lookup must
			// find it.
			Guid preexistingSessionId = new Guid("E613AC98-9B86-4d06-88CE-55B6B304BEA9");
			IAdministrationRepository SUT = createSUT();
			LoginSession session = SUT.FindLoginSessionBy( preexistingSessionId );
			
			Assert.IsNotNull( session );			
		}
		
		[Test]
		public void Should_return_null_for_non_existing_session()
		{
			// This id must not appear in the setup data, so the lookup returns null.
			Guid nonExistingSessionId = new Guid("44AE0D16-5458-4d01-BFD0-E06D35F36C21");
			IAdministrationRepository SUT = createSUT();
			LoginSession session = SUT.FindLoginSessionBy( nonExistingSessionId );
			
			Assert.IsNull( session );			
		}


       private IAdministrationRepository createSUT()
        {
            return new NHibernateAdministrationRepository();
        }

        protected override string[] DataClasses
        {
            get { return new string[] { "administrator", "loginsession" }; }
        }
	}
	
	[TestFixture, Category("NHibernate AdministrationRepository spec")]
	public class When_asked_to_update_session : AbstractNHibernateSpec
	{
		protected override string[] DataClasses
		{
			// Only the loginsession scripts run here, unlike the find fixture, which also loads
			// administrator data.
			get { return new string[] { "loginsession" }; }
		}
		
		[Test]
		public void Should_use_values_from_passed_session_object()
		{
			IAdministrationRepository SUT = createSUT();
			Guid preexistingSessionId = new Guid("E613AC98-9B86-4d06-88CE-55B6B304BEA9");
			// A fixed timestamp, so the reloaded value can be compared exactly with what was set.
			DateTime expectedDate = new DateTime(2008,3,29,18,00,00);
			
			LoginSession session = SUT.FindLoginSessionBy(preexistingSessionId);
			
			Assert.IsNotNull( session );
			
			session.LastActivity = expectedDate;
			SUT.Update(session);
			
			NHSession.Evict(session);
			LoginSession retrievedSession = NHSession.Load<LoginSession>( session.Id);
			
			Assert.AreEqual(session.LastActivity, retrievedSession.LastActivity);
		} 
		

        private IAdministrationRepository createSUT()
        {
            return new NHibernateAdministrationRepository();
        }
	}
	
	[TestFixture, Category("NHibernate AdministrationRepository spec")]
	public class When_asked_to_delete_session : AbstractNHibernateSpec
	{
	    protected override string[] DataClasses
		{
			get { return new string[] { "loginsession" }; }
		}
		
		[Test]
		public void Should_use_passed_in_object_to_delete_from()
		{
		   IAdministrationRepository SUT = createSUT();
			Guid preexistingSessionId = new Guid("E613AC98-9B86-4d06-88CE-55B6B304BEA9");
			
			LoginSession session = SUT.FindLoginSessionBy(preexistingSessionId);
			
			Assert.IsNotNull( session );
			SUT.Delete( session );
			// Get returns null for a missing row, unlike Load, which hands back a proxy; that is
			// why Get is used to prove deletion.
			LoginSession retrievedSession = NHSession.Get<LoginSession>(preexistingSessionId);
			Assert.IsNull( retrievedSession );
		}
		
	    private IAdministrationRepository createSUT()
        {
            return new NHibernateAdministrationRepository();
        }

	}

}
