// Stand-in for Rhino Mocks: the mock factory and the record/replay/verify of its mocks.
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.DynamicProxy;

namespace Rhino.Mocks
{
    public class MockRepository
    {
        static readonly ProxyGenerator Generator = new ProxyGenerator();
        [ThreadStatic] static Expectation lastCall;
        readonly List<MockState> mocks = new List<MockState>();

        public T DynamicMock<T>(params object[] constructorArguments) => Create<T>(MockKind.Dynamic, constructorArguments);

        public T StrictMock<T>(params object[] constructorArguments) => Create<T>(MockKind.Strict, constructorArguments);

        public T PartialMock<T>(params object[] constructorArguments) => Create<T>(MockKind.Partial, constructorArguments);

        public void ReplayAll()
        {
            foreach (var mock in mocks) mock.Replaying = true;
            lastCall = null;
        }

        public void VerifyAll()
        {
            var errors = mocks.SelectMany(m => m.Errors()).ToList();
            if (errors.Count > 0) throw new ExpectationViolationException(string.Join(Environment.NewLine, errors));
        }

        internal static Expectation LastCall =>
            lastCall ?? throw new InvalidOperationException("No call on a mock in record state was made before this.");

        internal static void Recorded(Expectation expectation) => lastCall = expectation;

        T Create<T>(MockKind kind, object[] constructorArguments)
        {
            var state = new MockState(kind, typeof(T));
            mocks.Add(state);
            if (typeof(T).IsInterface) return (T)Generator.CreateInterfaceProxyWithoutTarget(typeof(T), state);
            state.Constructing = true;
            try { return (T)Generator.CreateClassProxy(typeof(T), constructorArguments, state); }
            finally { state.Constructing = false; }
        }
    }

    /// <summary>
    /// This stub declares the exception in the Rhino.Mocks namespace, whereas Rhino Mocks puts it
    /// in Rhino.Mocks.Exceptions.
    /// </summary>
    public class ExpectationViolationException : Exception
    {
        public ExpectationViolationException(string message) : base(message) { }
    }
}
