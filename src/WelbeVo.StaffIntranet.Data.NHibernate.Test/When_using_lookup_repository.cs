/*
 * Checks that NHibernateLookupRepository returns all four locations seeded by the location script,
 * with Id 1, Isle of Man, first in the list; the index check depends on the order the repository
 * returns.
 */
using System;
using NUnit.Framework;
using WelbeVo.BDD;
using WelbeVo.StaffIntranet.Core;
using System.Collections.Generic;

namespace WelbeVo.StaffIntranet.Data.NHibernate.Test
{
	[TestFixture, Category("NHibernate LookupRepositorySpec spec")]
	public class When_using_lookup_repository : AbstractNHibernateSpec
	{

		[Test]
		public void Should_return_all_locations()
		{
		   ILookupRepository SUT = createSUT();
		   IList<Location> locations = SUT.RetrieveLocations();
		   Assert.AreEqual(4, locations.Count);
		   Assert.AreEqual(1, locations[0].Id);
		   Assert.AreEqual("Isle of Man", locations[0].Value);
		}
		
        private ILookupRepository createSUT()
        {
            return new NHibernateLookupRepository();
        }

        protected override string[] DataClasses
        {
            get { return new string[] { "location" }; }
        }
	}
}
