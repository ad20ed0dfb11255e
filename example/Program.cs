/*
 * Command-line driver that runs the staff intranet presenters and tasks through console view
 * classes. Main builds a key from the first argument plus the count of the remaining ones, such as
 * "login 2", so a command matches only with exactly the listed number of arguments; any other key
 * prints the usage text and returns 1. Most commands create a console view, pass it to a
 * presenter's constructor and only then drive the view. The tests show presenters subscribing to
 * view events when constructed, so that order matters. The Print helpers are internal, so other
 * classes in the assembly can call them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelbeVo.StaffIntranet.DTO;
using WelbeVo.StaffIntranet.Presenters;
using WelbeVo.StaffIntranet.Security;
using WelbeVo.StaffIntranet.UI.Binding;

namespace StaffIntranet.Example
{
    public class Program
    {
        const string USAGE = @"usage: StaffIntranet.Example.exe <command>
  login <username> <password>
  check <sessionId>
  logout <sessionId>
  search-screen <sessionId>
  search <lastName> <firstName> <locationId> <startRow> <maximumRows>
  view <staffId>
  photo <staffId> <outputFile>
  manage <staffId|new>
  save <staffId|new> <lastName> <firstName> <middleName> <email> <telephone> <extension> <locationId> <update <imageFile>|leave|clear>";

        public static int Main(string[] args)
        {
            // With no arguments the key is empty and falls through to the usage text; "save a b c
            // d e f g h update pic.jpg" gives args.Length 11, so the key is "save 10".
            string command = args.Length == 0 ? string.Empty : args[0] + " " + (args.Length - 1);
            switch (command)
            {
                case "login 2":
                    ConsoleAuthenticationView authenticationView = new ConsoleAuthenticationView();
                    new AuthenticationPresenter(authenticationView);
                    authenticationView.Login(args[1], args[2]);
                    return 0;
                case "check 1":
                    Console.WriteLine(new LoginSessionChecker().CheckUsing(new Guid(args[1])));
                    return 0;
                case "logout 1":
                    new LogoutPresenter(new ConsoleLogoutView()).Logout(new Guid(args[1]));
                    return 0;
                case "search-screen 1":
                    ConsoleStaffSearchingView searchingView = new ConsoleStaffSearchingView();
                    new StaffSearchingPresenter(searchingView);
                    searchingView.Open(new Guid(args[1]));
                    return 0;
                case "search 5":
                    Search(args[1], args[2], int.Parse(args[3]), int.Parse(args[4]), int.Parse(args[5]));
                    return 0;
                case "view 1":
                    ConsoleStaffDetailsView detailsView = new ConsoleStaffDetailsView();
                    new StaffViewingPresenter(detailsView);
                    detailsView.Select(int.Parse(args[1]));
                    return 0;
                case "photo 2":
                    // A null photo becomes an empty array, so the output file is still written and
                    // the count reads 0 bytes.
                    byte[] photo = new StaffPhotoPresenter().RetrievePhotoFor(int.Parse(args[1])) ?? new byte[0];
                    File.WriteAllBytes(args[2], photo);
                    Console.WriteLine("{0} bytes", photo.Length);
                    return 0;
                case "manage 1":
                    ConsoleStaffManagementView managementView = new ConsoleStaffManagementView();
                    new StaffManagementPresenter(managementView);
                    managementView.Open(StaffIdFrom(args[1]));
                    return 0;
                case "save 9":
                case "save 10":
                    // Ten arguments are accepted only with "update" (compared ignoring case) and
                    // nine only without it. "save 10" with leave, or "save 9" with update, breaks
                    // out to the usage text, so Save can rely on args[10] existing exactly when it
                    // reads the image file.
                    if ((command == "save 10") != string.Equals(args[9], "update", StringComparison.OrdinalIgnoreCase)) break;
                    Save(args);
                    return 0;
            }
            Console.WriteLine(USAGE);
            return 1;
        }

        /// <summary>
        /// Fetches one page through the binding proxy with the same criteria and presenter that are
        /// then used for the total count. The view given to the presenter here is never opened.
        /// </summary>
        static void Search(string lastName, string firstName, int locationId, int startRow, int maximumRows)
        {
            StaffSearchingPresenter presenter = new StaffSearchingPresenter(new ConsoleStaffSearchingView());
            StaffSearchingBindingProxy proxy = new StaffSearchingBindingProxy();
            foreach (StaffDTO staff in proxy.RetrieveStaffForBinding(lastName, firstName, locationId, presenter, startRow, maximumRows))
                Print(staff);
            Console.WriteLine("total: {0}", proxy.StaffCount(lastName, firstName, locationId, presenter));
        }

        static void Save(string[] args)
        {
            StaffDTO details = new StaffDTO();
            // "new" maps to 0, the same Id a freshly built StaffDTO has, as in the save specs for
            // new staff.
            details.Id = StaffIdFrom(args[1]) ?? 0;
            details.LastName = args[2];
            details.FirstName = args[3];
            details.MiddleName = args[4];
            details.EmailAddress = args[5];
            details.TelephoneNumber = args[6];
            details.Extension = args[7];
            details.LocationId = int.Parse(args[8]);
            // Enum.Parse with ignoreCase matches update, leave or clear in any letter case.
            details.Photo.SaveOption = (PhotoSaveOption)Enum.Parse(typeof(PhotoSaveOption), args[9], true);
            // Only Update reads the image file; Leave and Clear send no photo bytes.
            if (details.Photo.SaveOption == PhotoSaveOption.Update)
                details.Photo.Data = File.ReadAllBytes(args[10]);

            // The save goes through the view, so the presenter's handler performs it and reports
            // back to the console view.
            ConsoleStaffManagementView managementView = new ConsoleStaffManagementView();
            new StaffManagementPresenter(managementView);
            managementView.Save(details);
        }

        /// <summary>
        /// Returns null for "new"; any other non-numeric text makes int.Parse throw
        /// FormatException.
        /// </summary>
        static Nullable<int> StaffIdFrom(string argument)
        {
            if (argument == "new") return null;
            return int.Parse(argument);
        }

        internal static void Print(StaffDTO staff)
        {
            // A null photo prints as 0 bytes instead of failing on Length.
            Console.WriteLine("staff {0}: {1}, {2} {3}, {4}, {5} ext {6}, location {7}, photo {8} bytes",
                staff.Id, staff.LastName, staff.FirstName, staff.MiddleName, staff.EmailAddress,
                staff.TelephoneNumber, staff.Extension, staff.LocationId, staff.Photo.Data == null ? 0 : staff.Photo.Data.Length);
        }

        internal static void Print(IList<LocationDTO> locations)
        {
            foreach (LocationDTO location in locations)
                Console.WriteLine("location {0}: {1}", location.Id, location.Value);
        }

        internal static void Print(NotificationDTO notification)
        {
            foreach (StandardMessageDTO error in notification.Errors)
                Console.WriteLine("error {0}: {1}", error.Id, error.Message);
        }
    }
}
