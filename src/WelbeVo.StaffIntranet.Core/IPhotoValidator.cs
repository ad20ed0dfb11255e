/*
 * Checks raw photo bytes and reports problems as a DomainObjectValidationResult.
 */
namespace WelbeVo.StaffIntranet.Core
{
    public interface IPhotoValidator
    {
        DomainObjectValidationResult ValidateAgainst(byte[] photo);
    }
}
