/*
 * Collects the ValidationResultItem failures from domain validation. A result is valid exactly
 * when no item is held. Register adds one item, and Merge appends a list, so checks such as Staff
 * and Email add up into one result.
 */
using System.Collections.Generic;

namespace WelbeVo.StaffIntranet.Core
{
    public class DomainObjectValidationResult
    {
        private readonly List<ValidationResultItem> results = new List<ValidationResultItem>();

        public static DomainObjectValidationResult Empty
        {
            // A new instance on every read, so filling one result never changes another.
            get { return new DomainObjectValidationResult(); }
        }

        public IList<ValidationResultItem> Results
        {
            get { return results; }
        }

        public bool IsValid
        {
            get { return results.Count == 0; }
        }

        public void Register(ValidationResultItem item)
        {
            results.Add(item);
        }

        public void Merge(IList<ValidationResultItem> items)
        {
            results.AddRange(items);
        }
    }
}
