using NUnit.Framework;

namespace WelbeVo.StaffIntranet.Domain.Test
{
    [TestFixture]
    [Category("Email spec")]
    public class When_creating_email
    {
        [Test]
        [ExpectedException(typeof(InvalidEmailAddressException))]
        public void Should_throw_exception_if_email_address_is_invalid_on_construction()
        {
            // The new object is discarded, so the test passes only if the constructor itself
            // throws.
            new Email("foo invalid email address");

        }
    }

    [TestFixture]
    [Category("Email spec")]
    public class When_Email_Created
    {
        [Test]
        public void Should_return_valid_emailaddress_on_Value()
        {
            Email email = createSUT();
            Assert.AreEqual("foo@bar.com",email.Value);
        }


        [Test]
        public void Should_return_emailaddress_on_string_operator()
        {
            Email email = createSUT();
            // The explicit cast goes through Email's string conversion operator rather than Value.
            string emailValue = (string)email;
            Assert.AreEqual("foo@bar.com", emailValue);
        }


        private Email createSUT()
        {
            return new Email("foo@bar.com");
        }
    }
}
