/*
 * One validation failure: a short id such as emailaddress and a readable message, both fixed at
 * construction.
 */
namespace WelbeVo.StaffIntranet.Core
{
    public class ValidationResultItem
    {
        public ValidationResultItem(string validationId, string message)
        {
            ValidationId = validationId;
            Message = message;
        }

        public string ValidationId { get; private set; }
        public string Message { get; private set; }
    }
}
