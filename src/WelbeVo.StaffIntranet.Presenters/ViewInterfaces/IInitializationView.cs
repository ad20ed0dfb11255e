/*
 * Base contract for views that raise a typed Initialize event for their presenter.
 */
namespace WelbeVo.StaffIntranet.Presenters
{
    using System;
    
    public interface IInitializationView<TEventArgs> where TEventArgs : EventArgs
    {
        event EventHandler<TEventArgs> Initialize;
    }
}
