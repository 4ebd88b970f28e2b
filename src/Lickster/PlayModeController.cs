/*
 * Runs one round of the arrow game. Show builds the view, resets the score, speed and prompt list,
 * and subscribes to recognized gestures. Tick advances the scroll distance, now and then spawns a
 * random arrow prompt, and ends the round once the oldest prompt has scrolled more than the view
 * height. A gesture that matches the oldest prompt near the point where it leaves the view scores
 * points and speeds the game up, and a prompt that slips past ends the round. A fullscreen ad is
 * preloaded at the start of every second round and shown when that round ends.
 */
using System.Linq;
using Acme.Advertise;
using Acme.Gui;
using Cola;
using Common;
using Cola.Components;
using UnityEngine;
using Zenject;

namespace Lickster
{
    using System.Collections.Generic;

    public sealed class PlayModeController
    {
        /// <summary>
        /// A prompt: the scroll distance at which it spawned and the arrow it asks for.
        /// </summary>
        public class GestureItem
        {
            public readonly float Position;
            public PDollarGestureRecognizer.GestureType Gesture;

            public GestureItem(float position, PDollarGestureRecognizer.GestureType gesture)
            {
                Position = position;
                Gesture = gesture;
            }
        }

        public int Score { get; private set; }

        public bool IsComplete { get; private set; }

        private readonly PlayModeView _view;
        private readonly PDollarGestureRecognizer.GestureHandler _handler;
        private readonly AdvertiseController _advertiseController;

        public PlayModeController(PlayModeView view, PDollarGestureRecognizer.GestureHandler handler, AdvertiseController advertiseController)
        {
            IsComplete = false;
            _view = view;
            _handler = handler;
            _advertiseController = advertiseController;
        }

        /// <summary>
        /// _distance is the total scrolled so far, _last marks where the next spawn check is
        /// measured from, and _height is the view height read in Show.
        /// </summary>
        private float _distance;
        private float _last;
        private float _height;
        private int _playCount = 0;

        private float _speed = 300f;
        private float _scoreIncrement = 3;

        private const float CheckRegion = 200f;
        private const float GoodRegion = 200f;

        private readonly List<GestureItem> _gestureItems = new List<GestureItem>();

        public void Show()
        {
            _view.Create();

            _height = _view.GetHeight();

            _handler.Listen(OnGesture);

            _gestureItems.Clear();
            Score = 0;
            _last = 0;
            _distance = 0;

            _speed = 300f;

            _scoreIncrement = 3f;

            IsComplete = false;

            // _playCount is read before it is incremented, so the second, fourth and later
            // even-numbered rounds preload the ad.
            if (_playCount % 2 == 1)
            {
                D.Log("Preload Fullscreen");
                _advertiseController.Preload(AdvertiseKind.Fullscreen);
            }

            _playCount++;
        }

        public void Tick()
        {
            // Once more than 220 units have scrolled since _last, each tick has a 14 in 100 chance
            // (rolls 86 to 99) to spawn a prompt. A failed roll moves _last forward by 20, so the
            // next roll waits until the gap is over 220 again, about 20 more units.
            if (Mathf.Abs(_last - _distance) > 220f)
            {
                if (Random.Range(0, 100) > 85)
                {
                    Add();
                    _last = _distance;
                }
                else
                {
                    _last += 20f;
                }
            }

            if (_gestureItems.Count > 0)
            {
                var rest = Mathf.Abs(_gestureItems[0].Position - _distance);

                // A prompt that has scrolled further than the view height since it spawned is
                // removed as a miss, which ends the round.
                if (rest > _height)
                {
                    RemoveFirst(false);
                    Done();
                }
            }

            // The speed is in units per second, starting at 300 and rising by 5 after every good
            // gesture.
            _distance += _speed * Time.deltaTime;

            _view.Refresh(_distance);
        }

        private void Add()
        {
            // Random.Range(1, 5) with ints yields 1 to 4, and the result is cast to a gesture
            // type.
            var item = new GestureItem(_distance, (PDollarGestureRecognizer.GestureType) Random.Range(1, 5));

            _gestureItems.Add(item);
            _view.Add(item.Position, GetAngle(item.Gesture));
            // The goal indicator always shows the oldest prompt, not the one just added.
            _view.SetGoal(GetIndex(_gestureItems[0].Gesture));
        }

        /// <summary>
        /// Rotation in degrees for the prompt sprite; a right arrow, and any other type, get 0.
        /// </summary>
        private float GetAngle(PDollarGestureRecognizer.GestureType gesture)
        {
            if (gesture == PDollarGestureRecognizer.GestureType.LEFT_ARROW)
            {
                return 180f;
            }

            if (gesture == PDollarGestureRecognizer.GestureType.UP_ARROW)
            {
                return 90f;
            }

            if (gesture == PDollarGestureRecognizer.GestureType.DOWN_ARROW)
            {
                return -90f;
            } 
            
            return 0;
        }

        /// <summary>
        /// Index for the goal indicator: up is 0, down is 1, right is 2 and anything else is 3.
        /// </summary>
        private float GetIndex(PDollarGestureRecognizer.GestureType gesture)
        {
            if (gesture == PDollarGestureRecognizer.GestureType.UP_ARROW)
            {
                return 0;
            }

            if (gesture == PDollarGestureRecognizer.GestureType.DOWN_ARROW)
            {
                return 1;
            }

            return gesture == PDollarGestureRecognizer.GestureType.RIGHT_ARROW ? 2 : 3;
        }

        private void OnGesture(PDollarGestureRecognizer.GestureType gesture)
        {
            if (_gestureItems.Count > 0)
            {
                // remaining is how far the oldest prompt still has to go before it leaves; with a
                // height of 1000 and a prompt 900 units back, remaining is 100.
                var remaining = _height - Mathf.Abs(_gestureItems[0].Position - _distance);

                // A gesture counts only when the prompt is within 200 units of leaving, and only
                // if it matches that prompt; earlier gestures and wrong ones are ignored.
                if (remaining < CheckRegion)
                {
                    if (gesture == _gestureItems[0].Gesture)
                    {
                        if (remaining < GoodRegion)
                        {
                            RemoveFirst(true);
                        }
                        else
                        {
                            RemoveFirst(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports the end of the round only once, calling Oh for under 10 points and Yeah
        /// otherwise; later calls only keep IsComplete set.
        /// </summary>
        private void Done()
        {
            if (!IsComplete)
            {
                if (Score < 10)
                {
                    _view.Oh();
                }
                else
                {
                    _view.Yeah();
                }

                // Show has already incremented _playCount, so it is even when the rounds whose
                // start preloaded the ad come to an end.
                if (_playCount % 2 == 0 && _playCount > 0)
                {
                    D.Log("Show Fullscreen");
                    _advertiseController.Show(AdvertiseKind.Fullscreen);
                }
                else
                {
                    D.Log("Wait Fullscreen");
                }
            }

            IsComplete = true;
        }

        private void RemoveFirst(bool good = true)
        {
            if (good)
            {
                // The floored increment is added first and then raised by 0.1, capped at 10, so
                // the points per good gesture climb from 3 toward 10 in whole steps.
                Score += Mathf.FloorToInt(_scoreIncrement);
                _view.Good();
                _view.AddScore(Mathf.FloorToInt(_scoreIncrement));
                _scoreIncrement = Mathf.Min(_scoreIncrement + 0.1f, 10);
                _speed += 5;
            }
            else
            {
                Done();
                _view.Bad();
            }

            Score = Mathf.Max(0, Score);
            
            _view.SetScore(Score);
            
            // The prompt is removed after scoring, and the goal then moves to the next prompt if
            // one is left.
            _gestureItems.RemoveAt(0);

            if (_gestureItems.Count > 0)
            {
                _view.SetGoal(GetIndex(_gestureItems[0].Gesture));
            }
        }
    }
}
