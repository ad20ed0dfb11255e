// Stand-in for Rhino Mocks: argument constraints.
using System;
using Castle.DynamicProxy;

namespace Rhino.Mocks.Constraints
{
    public abstract class AbstractConstraint
    {
        public abstract bool Eval(object actual);
    }

    public static class Is
    {
        public static AbstractConstraint NotNull() => new Constraint(actual => actual != null);

        public static AbstractConstraint Anything() => new Constraint(actual => true);

        public static AbstractConstraint Equal(object expected) => new Constraint(actual => Match(expected, actual));

        public static AbstractConstraint Same(object expected) => new Constraint(actual => ReferenceEquals(expected, actual));

        internal static bool Match(object expected, object actual) =>
            expected is IProxyTargetAccessor || actual is IProxyTargetAccessor ? ReferenceEquals(expected, actual) : Equals(expected, actual);

        class Constraint : AbstractConstraint
        {
            readonly Func<object, bool> test;

            internal Constraint(Func<object, bool> test)
            {
                this.test = test;
            }

            public override bool Eval(object actual) => test(actual);
        }
    }
}
