/*
 * NUnit specs for constructing Staff. One fixture passes incomplete details through a helper and
 * expects StaffIncompleteException. The other builds a Staff from fixed field values and checks
 * that each property returns its constructor argument.
 */
using NUnit.Framework;

namespace WelbeVo.StaffIntranet.Domain.Test
{
    [TestFixture]
    [Category("Staff spec")]
    public class When_creating_staff
    {
        [Test]
        [ExpectedException(typeof(StaffIncompleteException))]
        public void Should_throw_exception_if_details_are_null_on_construction()
        {
            createSUT(null, null, null, null, null, null);
        }

        [Test]
        [ExpectedException(typeof(StaffIncompleteException))]
        public void Should_throw_exception_if_string_details_are_empty_on_construction()
        {
            // A well-formed Email is supplied so that any exception must come from the empty
            // strings rather than from Email's own validation.
            createSUT(string.Empty, string.Empty, string.Empty, new Email("foo@bar.com"), string.Empty, string.Empty);
        }


        [Test]
        [ExpectedException(typeof(StaffIncompleteException))]
        public void Should_throw_exception_if_email_is_null_on_construction()
        {
            // Every string except the middle name is filled in, which leaves the null Email as the
            // case under test.
            createSUT("bloggs", "", "joe", null, "01632 960443", "4443");
        }

        /// <summary>
        /// The helper keeps the constructor's parameter order: last, middle and first name, then
        /// email, telephone and extension.
        /// </summary>
        private Staff createSUT(string lastName, string middleName, string firstName, Email email, string telephone,
                        string extension)
        {
            return new Staff(lastName, middleName, firstName, email, telephone, extension);
        }
    }

    [TestFixture]
    [Category("Staff spec")]
    public class When_staff_created_and_populated
    {
        private string lastName =  "bloggs";
        private string middleName =  "henry";
        private string firstName =  "joe";
        /// <summary>
        /// This Email is built when the fixture instance is created, so an invalid literal would
        /// fail the fixture before any test runs.
        /// </summary>
        private Email  email = new Email("foo@bar.com");
        private string tel =  "01632 960642";
        private string extension =   "5642";



        [Test]
        public void Should_bring_back_correct_properties_from_construction()
        {
            Staff staff = createSUT();
            Assert.AreEqual(lastName, staff.LastName);
            Assert.AreEqual(firstName, staff.FirstName);
            Assert.AreEqual(middleName, staff.MiddleName);
            // Staff returns the address as a plain string, so it is compared with the Email's
            // Value rather than with the Email object.
            Assert.AreEqual(email.Value, staff.EmailAddress);
            Assert.AreEqual(tel, staff.TelephoneNumber);
            Assert.AreEqual(extension, staff.Extension);
        }

        private Staff createSUT()
        {
            return new Staff(lastName, middleName, firstName, email, tel, extension);
        }


    }
   
}
