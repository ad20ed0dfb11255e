/*
 * Specs that StaffManagementTask's constructor throws ArgumentNullException when the staff
 * repository is null or when the photo validator is null.
 */
using System;
using WelbeVo.BDD;
using WelbeVo.StaffIntranet.Core;
using WelbeVo.StaffIntranet.DTO;
using NUnit.Framework;
using Rhino.Mocks;

namespace WelbeVo.StaffIntranet.Task.Test
{
    [TestFixture]
    [Category("StaffManagementTask spec")]
    public class When_creating_StaffManagementTask : StaffManagementTaskSpec
    {
        [Test]
        [ExpectedException(typeof(ArgumentNullException))]
        public void Should_throw_exception_if_staff_repository_is_null()
        {
            // Uses the constructor that takes only a repository.
            IStaffManagementTask sut = new StaffManagementTask(null);
        }

        [Test]
        [ExpectedException(typeof(ArgumentNullException))]
        public void Should_throw_exception_if_photo_validator_is_null()
        {
            // A real repository mock is passed so the exception can only come from the null
            // validator.
            IStaffManagementTask sut =
                new StaffManagementTask(CreateMock<IStaffRepository>(), null);
        }
        /// <summary>
        /// Empty so no base mocks are made; these specs build only what they pass to the
        /// constructor.
        /// </summary>
        public override void Before_each_spec()
        {
        }
    }
}
