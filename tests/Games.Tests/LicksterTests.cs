using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Games.Tests
{
    public class LicksterTests : World
    {
        private readonly ITestOutputHelper _out;
        public LicksterTests(ITestOutputHelper o) { _out = o; }

        [Fact]
        public void Explore()
        {
            UnityEngine.Random.InitState(1);
            Host.Games.Load("lickster");
            var d = new Driver();
            _out.WriteLine(string.Join("\n", Engine.Printed));
            _out.WriteLine("=== SHOW\n" + d.Show());
            d.Click("Play"); d.Wait(0.3f);
            _out.WriteLine("=== NAME\n" + d.Show());
            d.Click("Play"); d.Wait(2f);
            _out.WriteLine("=== GAME\n" + d.Show());
            _out.WriteLine(string.Join("\n", Android.Java.Calls));
        }
    }
}
