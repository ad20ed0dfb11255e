// Stand-in for Rhino Mocks: the interfaces the options and event raisers are seen through.
using System;
using Rhino.Mocks.Constraints;

namespace Rhino.Mocks.Interfaces
{
    public interface IMethodOptions<T>
    {
        IMethodOptions<T> Return(T value);
        IMethodOptions<T> Throw(Exception exception);
        IMethodOptions<T> Do(Delegate action);
        IMethodOptions<T> IgnoreArguments();
        IMethodOptions<T> Constraints(params AbstractConstraint[] constraints);
        IMethodOptions<T> OutRef(params object[] values);
        IRepeat<T> Repeat { get; }
        IEventRaiser GetEventRaiser();
    }

    /// <summary>
    /// Only Once and Never are declared here, whereas Rhino Mocks' IRepeat also offers Twice,
    /// Times, Any and AtLeastOnce.
    /// </summary>
    public interface IRepeat<T>
    {
        IMethodOptions<T> Once();
        IMethodOptions<T> Never();
    }

    public interface IEventRaiser
    {
        void Raise(params object[] args);
    }
}
