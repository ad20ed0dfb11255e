/*
 * Base class for NUnit specs that gives each test a fresh Rhino Mocks repository and record and
 * playback blocks. SetUpSpec creates the repository before calling Before_each_spec, so subclasses
 * can create mocks there. Record and PlayBack return objects whose Dispose calls ReplayAll or
 * VerifyAll. A spec therefore records expectations inside using(Record), switches to replay on
 * leaving it, and has them verified on leaving using(PlayBack).
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;
using Rhino.Mocks;

namespace WelbeVo.BDD
{
    public abstract class Specification
    {
        private MockRepository mocks;

        protected MockRepository Mocks
        {
            get { return mocks; }
        }

        protected IDisposable Record
        {
            // Each access returns a new object, and nothing happens until it is disposed.
            get { return new OnDispose(mocks.ReplayAll); }
        }

        protected IDisposable PlayBack
        {
            get { return new OnDispose(mocks.VerifyAll); }
        }

        [SetUp]
        public void SetUpSpec()
        {
            mocks = new MockRepository();
            Before_each_spec();
        }

        [TearDown]
        public void TearDownSpec()
        {
            After_Each_Spec();
        }

        public abstract void Before_each_spec();

        protected virtual void After_Each_Spec()
        {
        }

        /// <summary>
        /// Dynamic mocks tolerate calls that were not recorded, while CreateStrictMockOf gives
        /// mocks that reject them.
        /// </summary>
        protected T CreateMock<T>()
        {
            return mocks.DynamicMock<T>();
        }

        protected T CreateStrictMockOf<T>()
        {
            return mocks.StrictMock<T>();
        }

        protected IList<T> ListFrom<T>(IEnumerable<T> items)
        {
            return new List<T>(items);
        }

        private class OnDispose : IDisposable
        {
            private readonly Action action;

            public OnDispose(Action action)
            {
                this.action = action;
            }

            public void Dispose()
            {
                action();
            }
        }
    }
}
