/*
 * Handler signature for the login event raised by authentication views, which carries the entered
 * credentials.
 */
namespace WelbeVo.StaffIntranet.Presenters
{
    public delegate void LoginPerformedDelegate(object sender, LoginPerformedEventArgs e);
}
