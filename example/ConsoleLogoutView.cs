/*
 * Console logout view that prints each info message as its id and text, then passes the whole
 * notification to Program.Print.
 */
using System;
using WelbeVo.StaffIntranet.DTO;
using WelbeVo.StaffIntranet.Presenters;

namespace StaffIntranet.Example
{
    public class ConsoleLogoutView : ILogoutView
    {
        public void Display(NotificationDTO notification)
        {
            foreach (StandardMessageDTO info in notification.Infos)
                Console.WriteLine("info {0}: {1}", info.Id, info.Message);
            Program.Print(notification);
        }
    }
}
