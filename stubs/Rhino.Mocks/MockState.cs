// Stand-in for Rhino Mocks: one mock's recorded expectations, replay behaviour and event handlers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Castle.DynamicProxy;

namespace Rhino.Mocks
{
    enum MockKind { Dynamic, Strict, Partial }

    class MockState : IInterceptor
    {
        readonly MockKind kind;
        readonly List<Expectation> expectations = new List<Expectation>();
        readonly List<string> failures = new List<string>();
        readonly Dictionary<string, Delegate> handlers = new Dictionary<string, Delegate>();
        internal readonly Type Type;
        internal bool Replaying, Constructing;

        internal MockState(MockKind kind, Type type)
        {
            this.kind = kind;
            Type = type;
        }

        public void Intercept(IInvocation call)
        {
            if (call.Method.GetBaseDefinition().DeclaringType == typeof(object))
            {
                ObjectMethod(call);
            }
            else if (Constructing)
            {
                ProceedOrDefault(call);
            }
            else if (!Replaying)
            {
                var expectation = new Expectation(this, call);
                expectations.Add(expectation);
                MockRepository.Recorded(expectation);
                call.ReturnValue = Default(call);
            }
            else
            {
                Replay(call);
            }
        }

        void Replay(IInvocation call)
        {
            var matching = expectations.Where(e => e.Matches(call)).ToList();
            var expectation = matching.FirstOrDefault(e => e.Count < e.Max) ?? matching.FirstOrDefault(e => e.Max == 0);
            if (expectation != null)
            {
                if (++expectation.Count > expectation.Max) Fail(Describe(call) + " was expected never to be called.");
                Subscribe(call);
                expectation.Act(call);
                return;
            }
            if (kind == MockKind.Strict)
                Fail(Describe(call) + (matching.Count > 0 ? " was called more times than expected." : " was not expected."));
            Subscribe(call);
            if (kind == MockKind.Partial) ProceedOrDefault(call);
            else call.ReturnValue = Default(call);
        }

        void Fail(string message)
        {
            failures.Add(message);
            throw new ExpectationViolationException(message);
        }

        internal IEnumerable<string> Errors() => failures.Concat(expectations
            .Where(e => e.Count < e.Min)
            .Select(e => $"{e.Name} was expected {e.Min} time(s) but was called {e.Count} time(s)."));

        void Subscribe(IInvocation call)
        {
            var method = call.Method;
            if (!method.IsSpecialName) return;
            Delegate current;
            handlers.TryGetValue(EventName(method), out current);
            if (method.Name.StartsWith("add_"))
                handlers[EventName(method)] = Delegate.Combine(current, (Delegate)call.Arguments[0]);
            else if (method.Name.StartsWith("remove_"))
                handlers[EventName(method)] = Delegate.Remove(current, (Delegate)call.Arguments[0]);
        }

        internal static string EventName(MethodInfo method) => method.Name.Substring(method.Name.IndexOf('_') + 1);

        internal void Raise(string eventName, object[] args)
        {
            Delegate handler;
            if (!handlers.TryGetValue(eventName, out handler) || handler == null)
                throw new InvalidOperationException($"Nothing subscribed to {Type.Name}.{eventName}.");
            foreach (var single in handler.GetInvocationList()) Invoke(single, args);
        }

        internal static object Invoke(Delegate action, object[] args)
        {
            try { return action.DynamicInvoke(args); }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        void ObjectMethod(IInvocation call)
        {
            if (call.Method.Name == nameof(Equals)) call.ReturnValue = ReferenceEquals(call.Proxy, call.Arguments[0]);
            else if (call.Method.Name == nameof(GetHashCode)) call.ReturnValue = RuntimeHelpers.GetHashCode(call.Proxy);
            else if (call.Method.Name == nameof(ToString)) call.ReturnValue = "Mock of " + Type.Name;
            else ProceedOrDefault(call);
        }

        static void ProceedOrDefault(IInvocation call)
        {
            if (call.Method.IsAbstract) call.ReturnValue = Default(call);
            else call.Proceed();
        }

        internal static object Default(IInvocation call)
        {
            var type = call.GetConcreteMethod().ReturnType;
            return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }

        internal string Describe(IInvocation call) =>
            $"{Type.Name}.{call.Method.Name}({string.Join(", ", call.Arguments.Select(Format))})";

        internal static string Format(object arg) =>
            arg == null ? "null" : arg is IProxyTargetAccessor ? "mock" : arg is string ? $"\"{arg}\"" : arg.ToString();
    }
}
