/*
 * Plays the obneria room-escape game through the same text-rendering Driver. It covers the menu,
 * the level list, rooms and their backpack cells, every lock type, pause, tips, ads and analytics.
 * Start can preset the ad group and the highest opened level in PlayerPrefs before loading. Act
 * decides per step whether to tap a room object at the coordinates the screen text shows or to
 * click a UI path, and every Act waits 1.1 s afterwards. Analytics are checked by matching
 * recorded native calls that begin with the Send prefix followed by the event name.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Acme.Gui;
using Host;
using UnityEngine;
using Xunit;
using Zenject;

namespace Games.Tests
{
    public class ObneriaTests : World
    {
        private Driver _d;

        private void Start(int group = 0, int max = -1)
        {
            // Group 0 and max −1 leave the stored values alone. A fresh run then picks group 1 or
            // 2 by itself and reports it.
            if (group > 0) PlayerPrefs.SetInt("group", group);
            if (max >= 0) PlayerPrefs.SetInt("maxOpenedLevel", max);
            Host.Games.Load("obneria");
            _d = new Driver();
        }

        private string Screen => _d.Show();
        private bool Shows(string part) => Screen.Contains(part);
        private static bool Sent(string ev, string part = "") => Events(ev, part) > 0;
        /// <summary>
        /// Counts calls that start with the Send prefix followed by this event name and that
        /// contain part. The default empty part accepts any call for that event.
        /// </summary>
        private static int Events(string ev, string part = "") =>
            Android.Java.Calls.Count(c => c.StartsWith("com.acme.sdk.Analytics.Send(" + ev + ",") && c.Contains(part));
        private void Click(string path) => Assert.Equal("", _d.Click(path));

        private void Play(int room)
        {
            if (room == 1) Click("Play");
            else { Click("Levels"); Click("Level" + room.ToString("d2")); }
            _d.Wait(2f);
        }

        // Taps a room object by the position the screen shows, else clicks the UI path.
        private void Act(string step)
        {
            // Only objects under a cloned parent are tapped. The trailing space stops a step from
            // matching a longer name that merely starts with it.
            var line = Screen.Split('\n').FirstOrDefault(l => l.Contains("(Clone)/" + step + " "));
            if (line == null) Click(step);
            else
            {
                var m = Regex.Match(line, @" at \((-?[\d.]+),(-?[\d.]+)\)");
                // Parsed with the invariant culture so the decimal point in the printed
                // coordinates reads the same under any locale.
                _d.Tap(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture));
            }
            _d.Wait(1.1f);
        }

        private void Acts(string steps) { foreach (var s in steps.Split(' ')) Act(s); }

        /// <summary>
        /// The step sequence the tests use to finish a room: pick up the key, select it in the
        /// first cell, then use it on the door.
        /// </summary>
        private void Finish() => Acts("Key Cell1/Button Door");

        private static void Open<T>() where T : IUx
        {
            // Fires window T straight from the scene's Zenject container, skipping whatever
            // gameplay would normally open it. One frame then lets the window appear.
            Object.FindObjectOfType<SceneContext>().Container.Resolve<WindowManager>().Window<T>().Fire();
            Engine.RunFrame();
        }

        [Fact]
        public void Menu_ShowsPlaysMusicAndReportsTheAdGroupOnFirstRun()
        {
            Start();
            Assert.Contains("Menu(Clone)", Screen);
            Assert.Contains("Play sprite:play [button]", Screen);
            Assert.True(Printed("[audio] play theme_"));
            var group = PlayerPrefs.GetInt("group");
            Assert.InRange(group, 1, 2);
            Assert.True(Sent("GAME.adv", "\"User Group\" : " + group));
            Assert.Contains("com.acme.sdk.AdBanner.Hide()", Android.Java.Calls);
        }

        [Fact]
        public void Play_OpensRoomOneWithBackgroundBannerAndCells()
        {
            Start();
            Play(1);
            Assert.Contains("Game/RoomBackground/Wall wall_1", Screen);
            Assert.Contains("Game/Room01(Clone)/Key key", Screen);
            Assert.Contains("Cell3 sprite:cell", Screen);
            Assert.True(Sent("GAME.level.start", "{\"Level_number\":\"001\"}"));
            Assert.Contains("com.acme.sdk.AdBanner.Show()", Android.Java.Calls);
        }

        [Fact]
        public void Levels_ListsThirtyFifteenOpen_LockedDoesNothing_OpenLoadsThatRoom()
        {
            Start();
            Click("Levels");
            // A fresh start shows 30 level buttons with 15 of them locked, beginning at Level16.
            // Clicking a locked button stays in the list and sends no start event.
            Assert.Equal(30, Regex.Matches(Screen, @"Level\d\d sprite:level \[button\]").Count);
            Assert.Equal(15, Regex.Matches(Screen, "Locked sprite:lock").Count);
            Assert.Contains("Level16 sprite:level [button]\n        Locked", Screen);
            Click("Level16");
            Assert.Contains("Levels(Clone)", Screen);
            Assert.False(Sent("GAME.level.start"));
            Click("Level05");
            _d.Wait(2f);
            Assert.Contains("Game/Room05(Clone)/Key", Screen);
            Assert.Equal(1, Events("GAME.level.start"));
            Assert.True(Sent("GAME.level.start", "\"005\""));
        }

        [Theory]
        [InlineData("Settings")]
        [InlineData("Play Pause")]
        public void OptionsAndPause_ToggleSoundAndMusicKeptInPrefs(string open)
        {
            Start();
            Acts(open);
            Click("Sound");
            Click("Music");
            Assert.Equal(0f, PlayerPrefs.GetFloat("SoundVolume", 1f));
            Assert.Equal(0f, PlayerPrefs.GetFloat("MusicVolume", 1f));
            Assert.True(Printed("[audio] stop theme_"));
            Click("Sound");
            Click("Music");
            Assert.Equal(1f, PlayerPrefs.GetFloat("SoundVolume", 1f));
            Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVolume", 1f));
            // The theme is printed as playing twice: once at load and once when music is switched
            // back on.
            Assert.Equal(2, Engine.Printed.Count(l => l.StartsWith("[audio] play theme_")));
        }

        [Fact]
        public void Pause_ResumesTheSameRoom_OrGoesToTheMenu()
        {
            Start();
            Play(1);
            Act("Key");
            // Resume keeps the picked-up key (in the backpack, gone from the room) and sends no
            // second start event. Menu followed by Play rebuilds the room, so the key is back and
            // a second start for "001" is sent.
            Acts("Pause Resume");
            Assert.Contains("Game(Clone)", Screen);
            Assert.Contains("Icon sprite:key", Screen);
            Assert.DoesNotContain("Room01(Clone)/Key", Screen);
            Assert.Equal(1, Events("GAME.level.start"));
            Acts("Pause Menu");
            Assert.Contains("Menu(Clone)", Screen);
            Assert.DoesNotContain("Room01(Clone)", Screen);
            Play(1);
            Assert.Contains("Room01(Clone)/Key", Screen);
            Assert.Equal(2, Events("GAME.level.start", "001"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Tips_PlaysTheVideoThenShowsTheRoomsHint_OfflineSaysSo(bool online)
        {
            Start();
            Play(2);
            Act("Tips");
            // Going offline between opening Tips and asking for a tip gives the offline message
            // instead of the video and hint.
            if (!online) _d.Execute("offline");
            Act("GetTip");
            Assert.Equal(online, Android.Java.Calls.Contains("com.acme.sdk.AdVideo.Show()"));
            Assert.Equal(online, Shows("Text \"Look around room 2:"));
            Assert.Equal(!online, Shows("Text \"No internet connection\""));
            Assert.Equal(online, Shows("  Hint\n"));
        }

        [Fact]
        public void KeyToBackpack_SelectedOnTheDoor_EndsTheLevel()
        {
            Start();
            Play(1);
            // Tapping the door before the key is used sends a door_closed error action.
            Act("LockedDoor");
            Assert.True(Sent("GAME.level.error.action", "{\"Level_number\":{\"001\":{\"000\":{\"open_door\": \"door_closed\"}}}}"));
            Act("Key");
            Assert.Contains("Icon sprite:key", Screen);
            Assert.DoesNotContain("Room01(Clone)/Key", Screen);
            Click("Cell1/Button");
            Assert.Contains("Mark sprite:selected", Screen);
            Act("Door");
            Assert.True(Sent("GAME.level.complete", "{\"Level_number\":{\"001\":\"0\"}}"));
            Assert.True(Printed("[audio] one-shot level_swap"));
            Assert.Contains("Game/Fade fade", Screen);
            _d.Wait(3f);
            Assert.Contains("Game/Room02(Clone)/Key", Screen);
            Assert.DoesNotContain("Game/Fade fade", Screen);
            Assert.True(Sent("GAME.level.start", "\"002\""));
        }

        [Fact]
        public void TwoSelectedBuildParts_BuildTheItem()
        {
            Start();
            Play(1);
            Acts("Handle Blade Cell1/Button");
            Assert.Contains("Icon sprite:blade", Screen);
            Act("Cell2/Button");
            Assert.Contains("Icon sprite:knife", Screen);
            Assert.DoesNotContain("Icon sprite:handle", Screen);
            Assert.DoesNotContain("Icon sprite:blade", Screen);
        }

        [Theory]
        [InlineData("CodeLock", "CodeLock", "Digit9 Digit9 Digit9 Digit9", "Digit1 Digit2 Digit3 Digit4", "\"Input_password\": \"Error\"", true, false)]
        [InlineData("OtherCodeLock", "CodeLock", "Digit9 Digit9 Digit9 Digit9", "Digit2 Digit5 Digit8 Digit0", null, true, false)]
        [InlineData("CompassLock", "CompassLock", "PointS PointW", "PointN PointE", "Compass_input_password", false, true)]
        [InlineData("WiresLock", "WiresLock", "RedWire BlueHole", "RedHole BlueWire BlueHole GreenWire GreenHole YellowWire YellowHole", "Error_color", false, false)]
        [InlineData("RingLock", "RingLock", "OuterRing MiddleRing", "InnerRing InnerRing MiddleRing MiddleRing", "RingLock_input_password", false, false)]
        [InlineData("PinsLock", "DoorLock", "Pin2 Pin2 Pin2", "Pin1", "DoorLock_input_password", false, true)]
        [InlineData("BarleyBreakLock", "BarleyBreak", "Tile5", "Tile0 Tile1 Tile2 Tile3 Tile7 Tile11", null, false, true)]
        [InlineData("Number3", null, "Number2 Number1", "Number1 Number2 Number3", "\"Input_password\": \"Error\"", false, false)]
        public void EachLock_OpensRejectsWrongUnlocksRightAndCloses(string opener, string window, string wrong, string right, string error, bool errorScreen, bool closesOnSolve)
        {
            Start();
            Play(1);
            // The marker that appears once the lock is solved. For example, CodeLock gives
            // "/CodeOpen " and OtherCodeLock gives "/OtherCodeOpen ". A case without a window,
            // like Number3, gives "/CurbstoneOpen ".
            var opened = "/" + (window == null ? "Curbstone" : opener.Replace("Lock", "")) + "Open ";
            Act(opener);
            if (window != null) Assert.Contains(window + "(Clone)", Screen);
            Acts(wrong);
            // A null error skips the analytics check for that case. errorScreen says whether a
            // visible "Error" screen follows the wrong input.
            Assert.True(error == null || Sent("GAME.level.error.action", error));
            Assert.Equal(errorScreen, Shows("Screen \"Error\""));
            Assert.DoesNotContain(opened, Screen);
            Acts(right);
            Assert.Contains(opened, Screen);
            if (window == null) return;
            Assert.Equal(closesOnSolve, !Shows(window + "(Clone)"));
            // Windows that stay open after a solve are closed by clicking Background.
            if (!closesOnSolve) Click("Background");
            Assert.DoesNotContain(window + "(Clone)", Screen);
        }

        [Theory]
        [InlineData("CodeLock", "Digit1 Digit2 Digit3 Digit4 Background")]
        [InlineData("OtherCodeLock", "Digit2 Digit5 Digit8 Digit0 Background")]
        [InlineData("CompassLock", "PointN PointE")]
        [InlineData("WiresLock", "RedWire RedHole BlueWire BlueHole GreenWire GreenHole YellowWire YellowHole Background")]
        [InlineData("RingLock", "OuterRing InnerRing InnerRing MiddleRing MiddleRing MiddleRing Background")]
        [InlineData("PinsLock", "Pin1")]
        [InlineData("BarleyBreakLock", "Tile0 Tile1 Tile2 Tile3 Tile7 Tile11")]
        public void ALockOpenedInRoom1_OpensAgainInRoom2(string opener, string right)
        {
            Start();
            Play(1);
            Act(opener);
            Acts(right);
            // The lock is solved in room 1, the room is finished and room 2 is loaded. The same
            // lock and steps must then work again there.
            Finish();
            _d.Wait(2f);
            Act(opener);
            Acts(right);
            Assert.Contains("Room02(Clone)/" + opener.Replace("Lock", "") + "Open ", Screen);
        }

        [Fact]
        public void CompassLock_ClosedWhileTheBallMoves_TakesTheNextMoveWhenOpenedAgain()
        {
            Start();
            Play(1);
            Act("CompassLock");
            Click("PointN");
            // PointN is clicked, and the window is closed before the ball finishes moving. On
            // reopening, PointE alone is enough to open the lock.
            Acts("Background CompassLock PointE");
            Assert.Contains("/CompassOpen ", Screen);
        }

        [Fact]
        public void FinishingRoom30_ReturnsToTheMenu()
        {
            // A stored maximum of 29 lets room 30 be chosen. Finishing it goes to the menu without
            // starting another level.
            Start(max: 29);
            Play(30);
            Finish();
            Assert.True(Sent("GAME.level.complete", "\"030\""));
            Assert.Contains("Menu(Clone)", Screen);
            Assert.DoesNotContain("Room30(Clone)", Screen);
            Assert.Equal(1, Events("GAME.level.start"));
        }

        [Theory]
        [InlineData("Continue", "Game/Room02(Clone)/Key")]
        [InlineData("Menu", "Menu(Clone)")]
        public void LevelEndButtons_ContinueOrGoToTheMenu(string button, string shown)
        {
            Start();
            Play(1);
            Open<Obneria.Ux.LevelEnd>();
            Assert.Contains("LevelEnd(Clone)", Screen);
            Click(button);
            _d.Wait(2f);
            Assert.Contains(shown, Screen);
            Assert.DoesNotContain("LevelEnd(Clone)", Screen);
        }

        [Theory]
        [InlineData(0, 1)]
        [InlineData(29, 30)]
        public void LevelButtons_OpenUpToTheStoredMaximum(int max, int open)
        {
            Start(max: max);
            Click("Levels");
            Assert.Equal(30 - open, Regex.Matches(Screen, "Locked sprite:lock").Count);
            Assert.Contains("Level" + open.ToString("d2") + " sprite:level [button]\n        Label", Screen);
            if (open < 30) { Click("Level" + (open + 1).ToString("d2")); Assert.Contains("Levels(Clone)", Screen); }
        }

        [Theory]
        [InlineData(3, 14)]
        [InlineData(15, 15)]
        public void FinishingARoom_OnlyRaisesTheStoredMaximum(int room, int max)
        {
            Start();
            Play(room);
            Finish();
            _d.Wait(2f);
            Assert.True(Sent("GAME.level.start", (room + 1).ToString("d3")));
            Assert.Equal(max, PlayerPrefs.GetInt("maxOpenedLevel"));
        }

        [Fact]
        public void KnownAdGroup_IsKeptAndNotReportedAgain()
        {
            // A preset group is kept and only printed, with no GAME.adv event sent.
            Start(group: 2);
            Assert.False(Sent("GAME.adv"));
            Assert.Equal(2, PlayerPrefs.GetInt("group"));
            Assert.True(Printed("Group Adv=2"));
        }

        [Theory]
        [InlineData(1, 2, false)]
        [InlineData(1, 4, true)]
        [InlineData(1, 5, false)]
        [InlineData(2, 3, false)]
        [InlineData(2, 4, false)]
        [InlineData(2, 6, true)]
        public void FullscreenAd_AfterARoom_ByGroupAndRoom(int group, int room, bool shown)
        {
            // The maximum is preset to 29 so any room in the table can be opened. For group 1 the
            // ad appears after room 4 but not after 2 or 5; for group 2 it appears after 6 but not
            // after 3 or 4.
            Start(group, 29);
            Play(room);
            Finish();
            Assert.Equal(shown, Android.Java.Calls.Contains("com.acme.sdk.AdInterstitial.Show()"));
        }
    }
}
