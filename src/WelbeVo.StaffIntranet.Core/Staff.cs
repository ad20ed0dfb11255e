/*
 * Staff entity whose virtual properties let NHibernate proxy it. Validate runs every rule and
 * collects all failures into one result rather than stopping at the first. MiddleName and Photo
 * are not checked.
 */
namespace WelbeVo.StaffIntranet.Core
{
    public class Staff
    {
        public virtual int Id { get; set; }
        public virtual string LastName { get; set; }
        public virtual string MiddleName { get; set; }
        public virtual string FirstName { get; set; }
        public virtual string EmailAddress { get; set; }
        public virtual string TelephoneNumber { get; set; }
        public virtual string Extension { get; set; }
        public virtual Location Location { get; set; }
        public virtual byte[] Photo { get; set; }

        public virtual DomainObjectValidationResult Validate()
        {
            DomainObjectValidationResult result = new DomainObjectValidationResult();
            // Null and empty both fail, but a whitespace-only value passes because IsNullOrEmpty
            // does not trim.
            RegisterIfEmpty(result, "lastname", LastName);
            RegisterIfEmpty(result, "firstname", FirstName);
            RegisterIfEmpty(result, "telephonenumber", TelephoneNumber);
            RegisterIfEmpty(result, "extension", Extension);
            // Only a null Location fails; its Id is not inspected.
            if (Location == null)
                result.Register(new ValidationResultItem("location", "location cannot be null or left empty"));
            // Reuses Email.Validate, so a null or malformed EmailAddress adds an emailaddress
            // item. A staff member with every field empty gets six items.
            result.Merge(new Email(EmailAddress).Validate().Results);
            return result;
        }

        /// <summary>
        /// The message is built from the id, for example "extension cannot be null or left empty".
        /// </summary>
        private static void RegisterIfEmpty(DomainObjectValidationResult result, string validationId, string value)
        {
            if (string.IsNullOrEmpty(value))
                result.Register(new ValidationResultItem(validationId, validationId + " cannot be null or left empty"));
        }
    }
}
