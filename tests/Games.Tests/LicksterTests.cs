/*
 * Plays the lickster game end to end through a Driver that renders the live UI tree as indented
 * text and can click paths, type, swipe and wait in simulated time. Start must run first in every
 * test, because it seeds Random, loads the game and creates the Driver that all other helpers use.
 * Helpers parse the rendered text with regular expressions to find the highest arrow on the
 * conveyor, the current score and the score pop-up. Native calls recorded in Android.Java.Calls
 * let the tests count how often ads are preloaded and shown.
 */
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
        /// <summary>
        /// Exact call strings as recorded. Count compares with ==, so they must match in full.
        /// </summary>
        private const string Preload = "com.acme.sdk.AdInterstitial.Preload()";
        private const string Fullscreen = "com.acme.sdk.AdInterstitial.Show()";
        private static readonly string[] Dirs = { "up", "down", "left", "right" };
        /// <summary>
        /// Indexed in the same order as Dirs, giving a 3-unit swipe along one axis. Up is +y and
        /// left is −x.
        /// </summary>
        private static readonly float[] Dx = { 0f, 0f, -3f, 3f }, Dy = { 3f, -3f, 0f, 0f };
        private Driver _d;

        private string Screen => _d.Show();

        private void Start(string name = null)
        {
            if (name != null)
                PlayerPrefs.SetString("userName", name);
            // Seeding with 1 makes the arrow directions repeat from run to run, so the same
            // positions and directions recur.
            UnityEngine.Random.InitState(1);
            Host.Games.Load("lickster");
            _d = new Driver();
        }

        private void Open(string path)
        {
            // Click returns an empty string on success. The 0.8 s wait lets the opened screen
            // settle before the next step.
            Assert.Equal("", _d.Click(path));
            _d.Wait(0.8f);
        }

        private void Round()
        {
            // The first Play on the menu opens the name screen, and the second Play there starts
            // the round.
            Open("Play");
            Open("Play");
        }

        // The oldest (highest) arrow on the conveyor: its direction and y, or null.
        private Tuple<string, int> Oldest() => Regex.Matches(Screen, @"Arrow\(Clone\) sprite:arrow points:(\w+) y:(-?\d+)")
            .Select(m => Tuple.Create(m.Groups[1].Value, int.Parse(m.Groups[2].Value))).OrderBy(a => -a.Item2).FirstOrDefault();

        private Tuple<string, int> ArrowAt(int y)
        {
            // Polls 30 times per simulated second, up to 900 times (30 s). A null Oldest() makes
            // the comparison false, so the loop keeps waiting until an arrow exists.
            for (var i = 0; i < 900; i++, _d.Wait(1f / 30f))
                if (Oldest()?.Item2 >= y)
                    return Oldest();
            throw new Exception("no arrow reached " + y);
        }

        private void Swipe(string dir)
        {
            var i = Array.IndexOf(Dirs, dir);
            _d.Swipe(0f, 0f, Dx[i], Dy[i]);
        }

        /// <summary>
        /// The lazy match takes the first Score line that follows Game(Clone), so a score shown in
        /// the pop-up is not picked up here.
        /// </summary>
        private int Score() => int.Parse(Regex.Match(Screen, @"Game\(Clone\)[\s\S]*?\n\s+Score ""(\d+)""").Groups[1].Value);

        /// <summary>
        /// 760 lies inside the scoring window, which ScoringWindow shows opens somewhere between
        /// 640 and 680.
        /// </summary>
        private void Hit() => Swipe(ArrowAt(760).Item1);

        private void EndRound()
        {
            // Waits at most 60 × 0.5 s = 30 s for the pop-up, then 0.5 s more so it has settled.
            for (var i = 0; i < 60 && !Screen.Contains("Score(Clone)"); i++)
                _d.Wait(0.5f);
            _d.Wait(0.5f);
        }

        /// <summary>
        /// 12 is the length of "Score(Clone)", so the returned text starts just after that name.
        /// </summary>
        private string PopUp() => Screen.Substring(Screen.IndexOf("Score(Clone)") + 12);

        private int Count(string call) => Android.Java.Calls.Count(c => c == call);

        [Fact]
        public void Menu_ShowsPlaysMusicPreloadsFullscreenAdAndShowsBanner()
        {
            Start();
            var screen = Screen;
            Assert.StartsWith("UIRoot\n  Menu(Clone)\n", screen);
            foreach (var button in new[] { "Play", "Settings", "Gift", "Modes", "Trophy", "Highscores", "Rate", "Shop", "Share" })
                Assert.Contains("\n    " + button + " sprite:button [button]\n", screen);
            Assert.True(Printed("[audio] play theme_"));
            Assert.Equal(1, Count(Preload));
            Assert.Contains("com.acme.sdk.AdBanner.Show()", Android.Java.Calls);
        }

        [Fact]
        public void Name_ShowsStoredName_TypingChangesIt_PlaySavesItAndStartsARound()
        {
            Start("Ann");
            Open("Play");
            Assert.Contains("Field sprite:field input:\"Ann\"", Screen);
            Assert.Equal("", _d.Type("Field", "Bob"));
            Open("Play");
            Assert.Equal("Bob", PlayerPrefs.GetString("userName"));
            Assert.Contains("Game(Clone)", Screen);
            Assert.DoesNotContain("Name(Clone)", Screen);
        }

        [Fact]
        public void Round_PromptsScroll_AMatchingSwipeNearTheEdgeScoresAndSpeedsUp()
        {
            Start();
            Round();
            // The first arrow has moved 300 after 1 s, i.e. 300 units per second. After one hit it
            // covers 304 to 306 per second, so each hit speeds the conveyor up.
            var first = ArrowAt(-900);
            _d.Wait(1f);
            Assert.Equal(first.Item2 + 300, Oldest().Item2);
            Hit();
            Assert.Equal(3, Score());
            var next = Oldest();
            _d.Wait(1f);
            Assert.InRange(Oldest().Item2 - next.Item2, 304, 306);
        }

        [Fact]
        public void Round_AWrongOrEarlySwipeDoesNothing()
        {
            Start();
            Round();
            // A swipe at y 0 is too early. The same arrow is still the oldest, only 70 further
            // along after the time the swipe itself takes.
            var early = ArrowAt(0);
            Swipe(early.Item1);
            Assert.Equal(early.Item2 + 70, Oldest().Item2);
            var late = ArrowAt(760);
            // Picks the first direction that differs from the arrow's, so the swipe is wrong while
            // the arrow is in range.
            Swipe(Dirs.First(d => d != late.Item1));
            Assert.Equal(late.Item2 + 70, Oldest().Item2);
            Assert.Equal(0, Score());
        }

        [Fact]
        public void Round_APromptThatSlipsPastEndsIt()
        {
            Start();
            Round();
            // At 900 the round is still running. 0.2 s later the pop-up is open and the "oh_1"
            // sound has played.
            ArrowAt(900);
            Assert.DoesNotContain("Score(Clone)", Screen);
            _d.Wait(0.2f);
            Assert.Contains("Score(Clone)", Screen);
            Assert.True(Printed("[audio] one-shot oh_1"));
        }

        [Theory]
        [InlineData("Again", "Score \"0\"", "Menu(Clone)")]
        [InlineData("Menu", "Menu(Clone)", "Game(Clone)")]
        public void ScorePopUp_ShowsScoreNameAndRank_AndGoesAgainOrToTheMenu(string button, string shown, string gone)
        {
            Start("Ann");
            Round();
            Hit();
            EndRound();
            Assert.Matches("Score \"3\"\n\\s+Name \"Ann\"\n\\s+Rank \"Newbie\"", PopUp());
            Open("Body/" + button);
            Assert.DoesNotContain("Score(Clone)", Screen);
            Assert.Contains(shown, Screen);
            Assert.DoesNotContain(gone, Screen);
        }

        [Fact]
        public void EverySecondRound_PreloadsAndThenShowsAFullscreenAd()
        {
            Start();
            // null means the first round from the menu, "Again" restarts from the pop-up, and
            // "Menu" goes back and starts a round from there. Trace: rounds 0 to 3 end with 0, 1,
            // 1 and 2 fullscreen ads, i.e. (i + 1) / 2, so every second finished round shows one.
            // Preloads rise only at rounds 1 and 3, both of which start through Again.
            var starts = new[] { null, "Again", "Menu", "Again" };
            var preloads = new[] { 1, 2, 2, 3 };
            for (var i = 0; i < starts.Length; i++)
            {
                if (starts[i] == "Again")
                    Open("Body/Again");
                else
                {
                    if (starts[i] != null)
                        Open("Body/Menu");
                    Round();
                }
                Assert.Equal(preloads[i], Count(Preload));
                Assert.Equal(i / 2, Count(Fullscreen));
                EndRound();
                Assert.Equal((i + 1) / 2, Count(Fullscreen));
            }
        }

        [Fact]
        public void Settings_TogglesSoundAndMusic_AndRateOpensTheStore()
        {
            Start();
            Open("Settings");
            Open("Sound");
            // The GetFloat defaults are the opposite of the expected values, so each assertion
            // fails if the key was never written.
            Assert.Equal(0f, PlayerPrefs.GetFloat("SoundVolume", 1f));
            Open("Music");
            Assert.Equal(0f, PlayerPrefs.GetFloat("MusicVolume", 1f));
            Open("Sound");
            Assert.Equal(1f, PlayerPrefs.GetFloat("SoundVolume", 0f));
            Open("Body/Rate");
            Assert.True(Printed("[url] market://details?id="));
            Open("Body/Back");
            Assert.DoesNotContain("Settings(Clone)", Screen);
        }

        [Theory]
        [InlineData("Gift")]
        [InlineData("Modes")]
        [InlineData("Trophy")]
        [InlineData("Highscores")]
        [InlineData("Share")]
        public void ComingSoon_OpensFromTheMenu_AndBackClosesIt(string button)
        {
            Start();
            Open(button);
            Assert.Contains("Text \"Coming soon\"", Screen);
            Open("Body/Back");
            // The closed window is looked up by the exact name "CommingSoon(Clone)".
            Assert.DoesNotContain("CommingSoon(Clone)", Screen);
        }

        [Fact]
        public void Shop_OpensTheShopWindow()
        {
            Start();
            Open("Shop");
            Assert.Contains("Shop(Clone)", Screen);
            Assert.DoesNotContain("Menu(Clone)", Screen);
            Open("Back");
            Assert.DoesNotContain("Shop(Clone)", Screen);
            Open("Play");
            Assert.Contains("Name(Clone)", Screen);
        }

        [Theory]
        [InlineData(640, 0)]
        [InlineData(680, 3)]
        public void ScoringWindow_OpensTwoHundredBeforeTheEdge(int y, int score)
        {
            Start();
            Round();
            var arrow = ArrowAt(y);
            Swipe(arrow.Item1);
            Assert.Equal(score, Score());
            // A score of 0 goes with the swiped arrow still being oldest and 70 further on; a hit
            // removes it instead. The 0.1 s wait checks that a missed swipe does not end the
            // round.
            Assert.Equal(score == 0, Oldest()?.Item2 == arrow.Item2 + 70);
            _d.Wait(0.1f);
            Assert.DoesNotContain("Score(Clone)", Screen);
        }

        [Fact]
        public void ScoreIncrement_IsThreeAGoodSwipe_FromZeroEachRound()
        {
            Start();
            Round();
            // Eleven hits each add exactly 3. The next assertions check the floating label.
            for (var i = 1; i <= 11; i++)
            {
                Hit();
                Assert.Equal(3 * i, Score());
            }
            // The floating label shows the points the swipe added, also at the eleventh, after which they become 4.
            Assert.Contains("ScorePlus(Clone) \"+3\"", Screen);
            Assert.DoesNotContain("\"+4\"", Screen);
            EndRound();
            // After Again, the first hit scores 3 again, so the score and its increment start from
            // zero in each round.
            Open("Body/Again");
            Hit();
            Assert.Equal(3, Score());
        }

        [Theory]
        [InlineData(3, "9", "oh_1")]
        [InlineData(4, "12", "oh_yeah_1")]
        public void Ranks_NewbieUnderTen_ElseOneOfTheSix(int hits, string score, string sound)
        {
            Start();
            Round();
            for (var i = 0; i < hits; i++)
                Hit();
            EndRound();
            var rank = Regex.Match(PopUp(), "Rank \"([^\"]*)\"").Groups[1].Value;
            Assert.Contains("Score \"" + score + "\"\n", PopUp());
            // 3 hits (9 points) give Newbie with the "oh_1" sound. 4 hits (12 points) give one of
            // the six other ranks with "oh_yeah_1".
            Assert.Contains(rank, hits < 4 ? new[] { "Newbie" } : new[] { "Licker", "Guru", "Master", "Sensei", "Lickerman", "Lick a pro" });
            Assert.True(Printed("[audio] one-shot " + sound));
        }
    }
}
