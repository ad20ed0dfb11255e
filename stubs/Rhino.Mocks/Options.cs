// Stand-in for Rhino Mocks: Expect, SetupResult, LastCall and the options set on a recorded call.
using System;
using Rhino.Mocks.Constraints;
using Rhino.Mocks.Interfaces;

namespace Rhino.Mocks
{
    public static class Expect
    {
        public static IMethodOptions<T> Call<T>(T ignored) => new MethodOptions<T>(MockRepository.LastCall);
    }

    public static class SetupResult
    {
        public static IMethodOptions<T> For<T>(T ignored)
        {
            var expectation = MockRepository.LastCall;
            expectation.Min = 0;
            expectation.Max = int.MaxValue;
            return new MethodOptions<T>(expectation);
        }
    }

    public static class LastCall
    {
        static IMethodOptions<object> Options => new MethodOptions<object>(MockRepository.LastCall);

        /// <summary>
        /// This stub stores any object without checking it against the recorded method's return
        /// type, whereas Rhino Mocks rejects a value of mismatched type.
        /// </summary>
        public static IMethodOptions<object> Return(object value) => Options.Return(value);

        public static IMethodOptions<object> Throw(Exception exception) => Options.Throw(exception);

        public static IMethodOptions<object> Do(Delegate action) => Options.Do(action);

        public static IMethodOptions<object> IgnoreArguments() => Options.IgnoreArguments();

        public static IMethodOptions<object> Constraints(params AbstractConstraint[] constraints) => Options.Constraints(constraints);

        public static IMethodOptions<object> OutRef(params object[] values) => Options.OutRef(values);

        public static IRepeat<object> Repeat => Options.Repeat;

        public static IEventRaiser GetEventRaiser() => Options.GetEventRaiser();
    }

    class MethodOptions<T> : IMethodOptions<T>, IRepeat<T>
    {
        readonly Expectation expectation;

        internal MethodOptions(Expectation expectation)
        {
            this.expectation = expectation;
        }

        public IMethodOptions<T> Return(T value) => Set(() => expectation.ReturnValue = value);

        public IMethodOptions<T> Throw(Exception exception) => Set(() => expectation.Exception = exception);

        public IMethodOptions<T> Do(Delegate action) => Set(() => expectation.Action = action);

        public IMethodOptions<T> IgnoreArguments() => Set(() => expectation.AnyArguments = true);

        public IMethodOptions<T> Constraints(params AbstractConstraint[] constraints)
        {
            if (constraints.Length != expectation.ParameterCount)
                throw new InvalidOperationException($"{expectation.Name} takes {expectation.ParameterCount} argument(s), {constraints.Length} constraint(s) given.");
            return Set(() => expectation.Constraints = constraints);
        }

        public IMethodOptions<T> OutRef(params object[] values) => Set(() => expectation.OutRefValues = values);

        public IRepeat<T> Repeat => this;

        public IEventRaiser GetEventRaiser() => expectation.EventRaiser();

        public IMethodOptions<T> Once() => Times(1);

        public IMethodOptions<T> Never() => Times(0);

        IMethodOptions<T> Times(int count) => Set(() => expectation.Min = expectation.Max = count);

        IMethodOptions<T> Set(Action change)
        {
            change();
            return this;
        }
    }
}
