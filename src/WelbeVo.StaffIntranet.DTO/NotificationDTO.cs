/*
 * Message container for views, holding separate lists of errors and infos as StandardMessageDTO id
 * and message pairs. The Add methods append. GetError and GetInfo return the first message with a
 * matching id, or null when none matches, and ErrorExists is built on GetError.
 */
using System.Collections.Generic;

namespace WelbeVo.StaffIntranet.DTO
{
    public class NotificationDTO
    {
        private readonly List<StandardMessageDTO> errors = new List<StandardMessageDTO>();
        private readonly List<StandardMessageDTO> infos = new List<StandardMessageDTO>();

        /// <summary>
        /// A new instance on every read, so one caller filling it never affects another.
        /// </summary>
        public static NotificationDTO Empty
        {
            get { return new NotificationDTO(); }
        }

        public IList<StandardMessageDTO> Errors
        {
            get { return errors; }
        }

        public IList<StandardMessageDTO> Infos
        {
            get { return infos; }
        }

        public bool HasErrors
        {
            get { return errors.Count > 0; }
        }

        public bool HasInfos
        {
            get { return infos.Count > 0; }
        }

        public void AddError(string id, string message)
        {
            errors.Add(new StandardMessageDTO(id, message));
        }

        public void AddInfo(string id, string message)
        {
            infos.Add(new StandardMessageDTO(id, message));
        }

        public bool ErrorExists(string id)
        {
            return GetError(id) != null;
        }

        public StandardMessageDTO GetError(string id)
        {
            // Duplicate ids may be added, but only the first match is ever returned.
            return errors.Find(message => message.Id == id);
        }

        public StandardMessageDTO GetInfo(string id)
        {
            return infos.Find(message => message.Id == id);
        }
    }
}
