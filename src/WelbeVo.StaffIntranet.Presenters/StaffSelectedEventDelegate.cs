/*
 * Handler signature for the staff selection event raised by staff details views.
 */
namespace WelbeVo.StaffIntranet.Presenters
{
    public delegate void StaffSelectedEventDelegate(object sender, StaffSelectedEventArgs e);
}
