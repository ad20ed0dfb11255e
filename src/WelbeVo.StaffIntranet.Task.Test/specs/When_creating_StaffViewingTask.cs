/*
 * Checks the constructor guards of StaffViewingTask: passing null for either repository must throw
 * ArgumentNullException, while the other argument is a valid mock so only the null one can cause
 * it.
 */
using System;
using WelbeVo.BDD;
using NUnit.Framework;

namespace WelbeVo.StaffIntranet.Task.Test.specs {
   [Category("StaffViewingTask spec")]
   [TestFixture]
   public class When_creating_StaffViewingTask : AbstractTaskSpec {
      public override void Before_each_spec() {
      }

      #region specs

      /// <summary>
      /// ExpectedException makes the spec pass only if that exception type escapes; sut is never
      /// used because the throw happens during construction.
      /// </summary>
      [Test, ExpectedException(typeof(ArgumentNullException))]
      public void Should_throw_exception_if_staff_repository_is_null() {
         Core.ILookupRepository lookupRepository = CreateMock<Core.ILookupRepository>();
         IStaffViewingTask sut = new StaffViewingTask(null, lookupRepository);
      }

      [ExpectedException(typeof(ArgumentNullException))]
      [Test]
      public void Should_throw_exception_if_lookup_repository_is_null() {
         Core.IStaffRepository staffRepository = CreateMock<Core.IStaffRepository>();
         IStaffViewingTask sut = new StaffViewingTask(staffRepository, null);
      }
      #endregion
   }
}
