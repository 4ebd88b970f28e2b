using System;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    public class LicksterTests : World
    {
        private const string Preload = "com.acme.sdk.AdInterstitial.Preload()";
        private const string Fullscreen = "com.acme.sdk.AdInterstitial.Show()";
        private static readonly string[] Dirs = { "up", "down", "left", "right" };
        private Driver _d;

        private string Screen => _d.Show();

        private void Start(string name = null)
        {
            if (name != null)
                PlayerPrefs.SetString("userName", name);
            UnityEngine.Random.InitState(1);
            Host.Games.Load("lickster");
            _d = new Driver();
        }

        private void Open(string path)
        {
            Assert.Equal("", _d.Click(path));
            _d.Wait(0.5f);
        }

        private void Round()
        {
            Open("Play");
            Open("Play");
        }

        // The oldest (highest) arrow on the conveyor: its direction and y, or null.
        private Tuple<string, int> Oldest() => Regex.Matches(Screen, @"Arrow\(Clone\) sprite:arrow points:(\w+) y:(-?\d+)")
            .Select(m => Tuple.Create(m.Groups[1].Value, int.Parse(m.Groups[2].Value))).OrderBy(a => -a.Item2).FirstOrDefault();

        private Tuple<string, int> ArrowAt(int y)
        {
            for (var i = 0; i < 900; i++, Engine.RunFrame())
                if (Oldest()?.Item2 >= y)
                    return Oldest();
            throw new Exception("no arrow reached " + y);
        }

        private void Swipe(string dir)
        {
            var i = Array.IndexOf(Dirs, dir);
            _d.Swipe(0f, 0f, i < 2 ? 0f : i == 2 ? -3f : 3f, i == 0 ? 3f : i == 1 ? -3f : 0f);
        }

        private int Score() => int.Parse(Regex.Match(Screen, @"Game\(Clone\)\n\s+Background[\s\S]*?\n\s+Score ""(\d+)""").Groups[1].Value);

        private void Hit() => Swipe(ArrowAt(760).Item1);

        private void EndRound()
        {
            for (var i = 0; i < 60 && !Screen.Contains("Score(Clone)"); i++)
                _d.Wait(0.5f);
            _d.Wait(0.5f);
        }

        private int Count(string call) => Android.Java.Calls.Count(c => c == call);

        [Fact]
        public void Menu_ShowsPlaysMusicPreloadsFullscreenAdAndShowsBanner()
        {
            Start();
            var screen = Screen;
            foreach (var button in new[] { "Play", "Settings", "Gift", "Modes", "Trophy", "Highscores", "Rate", "Shop", "Share" })
                Assert.Contains("Menu(Clone)/" + button + " sprite:button [button]", screen.Replace("\n    ", "/").Replace("\n  ", "\n"));
            Assert.True(Printed("[audio] play theme_"));
            Assert.Equal(1, Count(Preload));
            Assert.Contains("com.acme.sdk.AdBanner.Show()", Android.Java.Calls);
        }
    }
}
