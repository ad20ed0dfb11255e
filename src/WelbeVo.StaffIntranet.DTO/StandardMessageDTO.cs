/*
 * Immutable id and text pair; specs look messages up by id, such as "firstname".
 */
namespace WelbeVo.StaffIntranet.DTO
{
    public class StandardMessageDTO
    {
        public StandardMessageDTO(string id, string message)
        {
            Id = id;
            Message = message;
        }

        public string Id { get; private set; }
        public string Message { get; private set; }
    }
}
