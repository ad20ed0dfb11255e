// Stand-in for Rhino Mocks: one recorded call, how it matches a replayed call and what it then does.
using System;
using System.Linq;
using System.Reflection;
using Castle.DynamicProxy;
using Rhino.Mocks.Constraints;
using Rhino.Mocks.Interfaces;

namespace Rhino.Mocks
{
    class Expectation
    {
        readonly MockState mock;
        readonly MethodInfo method;
        readonly Type[] genericArguments;
        readonly object[] arguments;
        readonly ParameterInfo[] parameters;
        internal int Min = 1, Max = 1, Count;
        internal bool AnyArguments;
        internal AbstractConstraint[] Constraints;
        internal object ReturnValue;
        internal Exception Exception;
        internal Delegate Action;
        internal object[] OutRefValues;
        internal readonly string Name;

        internal Expectation(MockState mock, IInvocation call)
        {
            this.mock = mock;
            method = call.Method;
            genericArguments = call.GenericArguments ?? Type.EmptyTypes;
            arguments = (object[])call.Arguments.Clone();
            parameters = method.GetParameters();
            Name = mock.Describe(call);
        }

        internal int ParameterCount => parameters.Length;

        internal bool Matches(IInvocation call)
        {
            if (call.Method != method || !genericArguments.SequenceEqual(call.GenericArguments ?? Type.EmptyTypes)) return false;
            if (AnyArguments) return true;
            for (int i = 0; i < parameters.Length; i++)
            {
                if (parameters[i].IsOut) continue;
                var actual = call.Arguments[i];
                if (Constraints != null ? !Constraints[i].Eval(actual) : !Is.Match(arguments[i], actual)) return false;
            }
            return true;
        }

        internal void Act(IInvocation call)
        {
            if (Exception != null) throw Exception;
            var result = ReturnValue;
            var byRef = Enumerable.Range(0, parameters.Length).Where(i => parameters[i].ParameterType.IsByRef).ToList();
            if (Action != null)
            {
                var args = (object[])call.Arguments.Clone();
                result = MockState.Invoke(Action, args);
                foreach (var i in byRef) call.SetArgumentValue(i, args[i]);
            }
            if (OutRefValues != null)
                for (int k = 0; k < OutRefValues.Length && k < byRef.Count; k++) call.SetArgumentValue(byRef[k], OutRefValues[k]);
            call.ReturnValue = result ?? MockState.Default(call);
        }

        internal IEventRaiser EventRaiser()
        {
            if (!method.IsSpecialName || !method.Name.StartsWith("add_"))
                throw new InvalidOperationException($"{Name} is not an event subscription.");
            return new Raiser(mock, MockState.EventName(method));
        }

        class Raiser : IEventRaiser
        {
            readonly MockState mock;
            readonly string eventName;

            internal Raiser(MockState mock, string eventName)
            {
                this.mock = mock;
                this.eventName = eventName;
            }

            public void Raise(params object[] args) => mock.Raise(eventName, args);
        }
    }
}
