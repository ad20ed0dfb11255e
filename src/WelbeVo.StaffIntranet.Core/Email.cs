/*
 * Wraps an email address string and checks it only when Validate is called; Set accepts any value,
 * including null.
 */
using System.Text.RegularExpressions;

namespace WelbeVo.StaffIntranet.Core
{
    public class Email
    {
        private string value;

        public Email(string value)
        {
            Set(value);
        }

        public virtual string Value
        {
            get { return value; }
        }

        public virtual void Set(string value)
        {
            this.value = value;
        }

        public virtual DomainObjectValidationResult Validate()
        {
            DomainObjectValidationResult result = new DomainObjectValidationResult();
            // Requires exactly one @ with at least one character that is neither @ nor whitespace
            // on each side: a@b passes, while a@b@c and "a b@c" fail. Null fails before the regex
            // runs.
            if (value == null || !Regex.IsMatch(value, @"^[^@\s]+@[^@\s]+$"))
                result.Register(new ValidationResultItem("emailaddress", "emailaddress must be a valid email address"));
            return result;
        }

        /// <summary>
        /// Casting a null Email throws NullReferenceException.
        /// </summary>
        public static explicit operator string(Email email)
        {
            return email.Value;
        }
    }
}
