/*
 * Runs the room sequence. LoadLevel fires LevelEnd, destroys the current room, empties the
 * inventory, builds the room at the given index through the factory and fires LevelStart. The room
 * calls CompleteLevel when it is finished, which may show a fullscreen ad, reports the rounded
 * play time, and then either fades into GetNextLevel or, from index 29 on, opens the menu. The
 * highest index reached is stored in PlayerPrefs as MaxLevel. NeedShowAdv decides ad turns from
 * the current index and a stored group value.
 */
using System;
using Acme.Advertise;
using Acme.Advertise.Enums;
using Acme.Gui;
using Backpack;
using Common;
using UnityEngine;
using Zenject;
using Obneria.Gameplay;
using Obneria.Settings;
using Obneria.Signals;
using Obneria.Ux;

namespace Obneria.Helpers
{

    public class RoomController : MonoBehaviour
    {
        [SerializeField] private AudioClip _levelSwapSound;
        [SerializeField] private Fade      _fade;
        [SerializeField] private bool      _debug;
        [SerializeField] private int       _startRoom;

        private       RoomsData          _roomsData;
        public const  string             MaxLevelKey = "maxOpenedLevel";
        private       Transitions        _transitions;
        private       StackContainer     _inventory;
        private       AudioPlayer        _audioPlayer;
        private       RoomFactory        _factory;
        private       RoomBackground     _background;
        private       QuestSignal.LevelStart    _levelStart;
        private       QuestSignal.LevelEnd      _levelEnd;
        private       PaidAdvertise      _advertiseController;

        private int    _currentRoomIndex;
        private double _levelTime;
        private DateTime _levelStartTime;

        public int CurrentRoomIndex => _currentRoomIndex;
        public RoomScene CurrentRoom { get; private set; }

        /// <summary>
        /// Read and written straight through PlayerPrefs; GetInt gives 0 when the key is missing.
        /// </summary>
        public int MaxLevel
        {
            get { return PlayerPrefs.GetInt(MaxLevelKey); }
            private set { PlayerPrefs.SetInt(MaxLevelKey, value); }
        }

        [Inject]
        public void InjectDependencies(Transitions transitions, 
            RoomFactory factory, 
            QuestSignal.LevelEnd levelEnd, 
            QuestSignal.LevelStart levelStart, 
            StackContainer inventory,
            PaidAdvertise advertiseController,
            AudioPlayer audioPlayer,
            RoomsData roomsData)
        {
            _advertiseController = advertiseController;
            _factory = factory;
            _transitions = transitions;
            _inventory = inventory;
            _levelStart = levelStart;
            _levelEnd = levelEnd;
            _audioPlayer = audioPlayer;
            // Taken from this object's children, not from the container.
            _background = GetComponentInChildren<RoomBackground>();
            _roomsData = roomsData;
            
            if (!PlayerPrefs.HasKey(MaxLevelKey))
            {
                // Set only when no value is stored yet; an existing value is left as it is here.
                MaxLevel = 14;
            }

            if (_debug)
            {
                // One below the start room, so a GetNextLevel call then loads index _startRoom.
                _currentRoomIndex = _startRoom - 1;
            }
        }

        public void GetNextLevel()
        {
            _currentRoomIndex++;
            LoadLevel(_currentRoomIndex);
        }

        public void LoadLevel(int index)
        {
            // Checked before _currentRoomIndex is set to index, so it judges the room being left.
            if (NeedShowAdv())
            {
                D.Plain("Preload FullScreen").Blue.Bold.Log();
                _advertiseController.Preload(AdvertiseKind.Fullscreen);
            }

            ActionList.Instance._listTrueAction.Clear();
            ActionList.Instance._listTrueAction.Add("000");
            // Index plus one, padded to three digits, e.g. index 4 gives "005".
            ActionList.Instance._numberlevel = (index + 1).ToString("d3");
            
            _levelStartTime = DateTime.Now;
            D.Log($"time {_levelStartTime}");
            var JSON = "{\"Level_number\":\"" + (index + 1).ToString("d3") + "\"}";
            AppMetrica.SendEventJson(AppMetrica.AppMetricaEvents.StartLevel, JSON);
            D.Log("GAME.level.start -- { \"" + (index + 1).ToString("d3") + "\"}");
            // LevelEnd fires even when no room exists yet.
            DestroyCurrentLevel();
            _inventory.RemoveAll();
            var level = _roomsData.GetLevel(index);
            CurrentRoom = _factory.Create(level);
            // CompleteLevel is handed to the room as its finish callback.
            CurrentRoom.Load(_background, CompleteLevel);
            _levelStart.Fire();
            _currentRoomIndex = index;
            _fade.FadeIn(() => { });

            // MaxLevel only grows; loading an earlier room keeps the stored value.
            if (_currentRoomIndex > MaxLevel)
            {
                MaxLevel = _currentRoomIndex;
            }
        }

        public void LoadCurrentLevel()
        {
            LoadLevel(_currentRoomIndex);
        }

        public void ResetRoom()
        {
            Destroy(CurrentRoom.gameObject);
        }

        private void DestroyCurrentLevel()
        {
            _levelEnd.Fire();

            if (CurrentRoom != null)
            {
                Destroy(CurrentRoom.gameObject);
            }
        }

        /// <summary>
        /// Called by the room when it is finished; the ad check uses the index of the finished
        /// room.
        /// </summary>
        private void CompleteLevel()
        {
            
            if (NeedShowAdv())
            {
                D.Plain("Show FullScreen").Blue.Bold.Log();
                _advertiseController.Show(
                    AdvertiseKind.Fullscreen,
                    x => { }
                );
            }

            // Takes the whole seconds since LoadLevel and cuts them down to tens: 47.6 s rounds to
            // 48 and becomes 40.
            _levelTime = Math.Round(Math.Abs(_levelStartTime.Subtract(DateTime.Now).TotalSeconds), 0);
            var roundedTime = (int) _levelTime / 10 * 10;
            D.Log("time " + roundedTime);
            // For index 4 and 40 s this gives {"Level_number":{"005":"40"}}.
            var JSON = "{\"Level_number\":{\"" + (_currentRoomIndex+1).ToString("d3") + "\":\"" + roundedTime.ToString() + "\"}}";
            AppMetrica.SendEventJson(AppMetrica.AppMetricaEvents.CompleteLevel, JSON);
            D.Log("GAME.level.complete -- { \"" + _currentRoomIndex + "\"}");
            
            if (_currentRoomIndex >= 29)
            {
                _transitions.Menu.Fire();
                // Stepping back one means a later GetNextLevel loads this same index again.
                _currentRoomIndex--;
                DestroyCurrentLevel();
                
                return;
            }

            _audioPlayer.Play(_levelSwapSound);
            // GetNextLevel is passed as the fade-out's callback.
            _fade.FadeOut(GetNextLevel);
        }

        /// <summary>
        /// Group 1 gets an ad on indices 3, 5, 7 and so on; everyone else gets one on 5, 8, 11 and
        /// so on.
        /// </summary>
        private bool NeedShowAdv()
        {
            if (PlayerPrefs.HasKey("group") && PlayerPrefs.GetInt("group") == 1)
            {
                if (_currentRoomIndex >= 3 && (_currentRoomIndex + 1) % 2 == 0)
                {
                    return true;
                }

                return false;
            }

            if (_currentRoomIndex >= 5 && (_currentRoomIndex + 1) % 3 == 0)
            {
                return true;
            }

            return false;
        }

        public void EnableLevel(bool state)
        {
            // Shows or hides the current room without destroying it; it needs a loaded room.
            CurrentRoom.gameObject.SetActive(state);
        }

        /// <summary>
        /// Holds the signal that opens the Menu window, taken from the WindowManager.
        /// </summary>
        public class Transitions
        {
            public readonly OpenSignal<Obneria.Ux.Menu> Menu;

            [Inject]
            public Transitions(WindowManager window)
            {
                Menu = window.Window<Obneria.Ux.Menu>();
            }
        }
    }
}
