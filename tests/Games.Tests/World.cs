using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Games.Tests
{
    /// <summary>
    /// Each test starts in a fresh engine world and fails when an exception was caught in the frame loop.
    /// </summary>
    public abstract class World : IDisposable
    {
        protected World()
        {
            Engine.Reset();
        }

        protected static bool Printed(string part)
        {
            return Engine.Printed.Any(l => l.Contains(part));
        }

        public virtual void Dispose()
        {
            var exceptions = Engine.Printed.Where(l => l.StartsWith("[exception]")).ToList();
            Engine.Reset();
            Assert.Empty(exceptions);
        }
    }
}
