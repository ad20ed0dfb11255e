/*
 * Photo validator that accepts any input, including null, and returns a new empty result.
 */
namespace WelbeVo.StaffIntranet.Core
{
    public class NullPhotoValidator : IPhotoValidator
    {
        public DomainObjectValidationResult ValidateAgainst(byte[] photo)
        {
            return DomainObjectValidationResult.Empty;
        }
    }
}
