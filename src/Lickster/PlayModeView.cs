/*
 * Draws the play screen, where gesture sprites ride a conveyor transform and the front one is
 * judged; a good or bad animation then plays where it stood before it is hidden. Create builds
 * three pools on its first call, and on every call it hides all pooled objects, empties the queue,
 * and resets the conveyor, the score and the intro animation. Add appends sprites to a first-in,
 * first-out queue, while Good, Bad and Remove always act on its head, so the queue must not be
 * empty when they run. Refresh scrolls the conveyor, and audio clips are picked at random.
 */
using System;
using System.Collections.Generic;
using Common;
using Lickster.Effects;
using UnityEngine;
using Zenject;
using Random = UnityEngine.Random;
using DG.Tweening;

namespace Lickster
{
    public sealed class PlayModeView : MonoBehaviour
    {
        [Serializable]
        public class Settings
        {
            [Header("Animation")]
            [SerializeField]    public AnimationCurve           EaseBegin;
            [SerializeField]    public AnimationCurve           Ease;

            [Header("Audio")]
            [SerializeField]    public AudioClip[]              LickingSounds;
            [SerializeField]    public AudioClip[]              Oh;
            [SerializeField]    public AudioClip[]              OhYeah;
        }
        
        [Inject]                Settings                        _settings;
        [Inject]                AudioPlayer                     _audio;

        [SerializeField]        UISprite                        _message;
        [SerializeField]        UI2DSprite                      _background;
        [SerializeField]        UI2DSprite                      _fruit;

        [Header("Ui")]
        [SerializeField]        UILabel                         _score;
        [SerializeField]        Transform                       _conveyor;
        [SerializeField]        Transform                       _goal;
        [SerializeField]        GameObject                      _scoreBonus;

        [Header("Prefabs")]
        [SerializeField]        GameObject                      _gesturePrefab;
        [SerializeField]        GameObject                      _gestureEffect;
        [SerializeField]        GameObject                      _scoreEffect;

        ObjectPool<UISprite>                                    _gestures;
        ObjectPool<GestureView>                                 _gestureEffects;
        ObjectPool<ScorePlusEffect>                             _scoreEffects;
        /// <summary>
        /// Gesture transforms in the order they were added; index 0 is the next gesture to judge.
        /// </summary>
        readonly List<Transform>                                _queue = new List<Transform>();

        /// <summary>
        /// Starts at -1000 so the SetScore(0) in Create differs from it and writes the label.
        /// </summary>
        int                                                     _scoreLast = -1000;
        float                                                   _goalWidth =  -1;

        public void Create()
        {
            // Pools are built once and reused in later rounds. The sizes 16, 3 and 3 are only
            // starting counts, since each pool grows on demand.
            if (_gestures == null)
            {
                _gestures = new ObjectPool<UISprite>(16, _conveyor.gameObject, _gesturePrefab);
                _gestureEffects = new ObjectPool<GestureView>(3, _conveyor.gameObject, _gestureEffect);
                _scoreEffects = new ObjectPool<ScorePlusEffect>(3, _scoreBonus, _scoreEffect);
            }

            // Hides everything left from the previous round so every pooled item is free for Get.
            _gestures.Deactivate();
            _gestureEffects.Deactivate();
            _scoreEffects.Deactivate();
            _queue.Clear();

            _conveyor.transform.localPosition = new Vector3();
            _scoreLast = -1000;
            // Scale from the goal index to the marker position. For example, an index of 1 moves
            // the marker to -200.
            _goalWidth = 200;
            SetScore(0);
            Begin();
        }

        public float GetHeight()
        {
            // Height of the first UI root less 80 units; with an active height of 1280, this
            // returns 1200.
            return UIRoot.list[0].activeHeight - 80.0F;
        }

        public void AddScore(int value)
        {
            _scoreEffects.Get().Show(value);
        }

        public void SetScore(int score)
        {
            // The label is rewritten only when the value changes; for example, calling SetScore(5)
            // twice sets the text once.
            if (score != _scoreLast)
                _score.text = score.ToString();

            _scoreLast = score;
        }

        public void Add(float position, float angle)
        {
            var gesture = _gestures.Get();
            // Activated right after Get so the next Get does not hand out the same sprite.
            gesture.gameObject.SetActive(true);
            gesture.transform.eulerAngles = new Vector3(0, 0, angle);
            // Position is negated on y, so a gesture at 300 sits 300 units below the conveyor
            // origin; Refresh moves the conveyor to scroll it.
            gesture.transform.localPosition = new Vector3(0, -position, 0);

            _queue.Add(gesture.transform);
        }

        public void Remove()
        {
            // Throws on an empty queue; hiding the item returns it to its pool.
            var item = _queue[0];
            item.gameObject.SetActive(false);
            _queue.RemoveAt(0);
        }

        public void Good()
        {
            // Random.Range with integers excludes the upper bound, so the index is always valid
            // for a non-empty clip array.
            _audio.Play(_settings.LickingSounds[Random.Range(0, _settings.LickingSounds.Length)]);

            SetMessage();
            // The effect position and the angle both read the queue head, so they must run before
            // Remove drops it.
            GetEffect().Good(GetFirstAngle());
            Remove();
        }

        public void Bad()
        {
            GetEffect().Bad(GetFirstAngle());  
            Remove();
        }

        void Begin()
        {
            _background.transform.localScale = new Vector3(1, 1, 1);
            // Intro: the background grows from 1 to 1.2 over 3 s and the fruit from 0.5 to 0.9
            // over 4 s, both on EaseBegin.
            _background.transform.DOScale(1.2F, 3.0F).SetEase(_settings.EaseBegin);

            _fruit.transform.localScale = new Vector3(0.5F, 0.5F, 0.5F);
            _fruit.transform.DOScale(0.9F, 4.0F).SetEase(_settings.EaseBegin);
        }

        void SetMessage()
        {
            // Killing running tweens first lets each good hit restart the pulse from scale 1
            // instead of blending with an unfinished one.
            _message.transform.DOKill();
            _message.transform.localScale = new Vector3(1, 1, 1);
            _message.transform.DOScale(1.4F, 0.75F).SetEase(_settings.Ease);

            _background.transform.DOKill();
            _background.transform.localScale = new Vector3(1, 1, 1);
            _background.transform.DOScale(1.1F, 0.9F).SetEase(_settings.Ease);

            _fruit.transform.DOKill();
            _fruit.transform.localScale = new Vector3(1, 1, 1);
            _fruit.transform.DOScale(0.9F, 1.0F).SetEase(_settings.Ease);
        }

        public void SetGoal(float index)
        {
            _goal.DOKill();
            // Moves the marker over 0.25 s; with _goalWidth at 200, an index of 2.5 gives x =
            // -500.
            _goal.DOLocalMoveX(-index * _goalWidth, 0.25F);
        }

        public void Yeah()
        {
            _audio.Play(_settings.OhYeah[Random.Range(0, _settings.OhYeah.Length)]);
        }

        public void Oh()
        {
            _audio.Play(_settings.Oh[Random.Range(0, _settings.Oh.Length)]);
        }

        GestureView GetEffect()
        {
            var view = _gestureEffects.Get(); 
            // Effects and gestures share the conveyor as parent, so copying the local position
            // places the effect on the head gesture.
            view.transform.localPosition = _queue[0].transform.localPosition;

            return view;
        }

        float GetFirstAngle()
        {
            return _queue[0].localEulerAngles.z;
        }

        public void Refresh(float offset)
        {
            // Sets the scroll offset directly; x and z are reset to 0.
            _conveyor.localPosition = new Vector3(0, offset, 0);
        }
    }
}
