/*
 * A ball-and-points lock view. Clicks on points report the CompassPoint itself. MoveBall tweens
 * the ball with DOTween and calls SetReady on completion, and SetReady forwards to the onReady
 * callback given to Listen. GetPointIndex turns a point into its array index as text.
 */
using Acme.Utils;
using DG.Tweening;
using System;
using UnityEngine;
using Acme.Gui;

namespace Obneria.Ui
{
    public class CompassLock : Prefab
    {
        [SerializeField] private GameObject _background;
        [SerializeField] private GameObject _ball;
        [SerializeField] private CompassPoint[] _points;
        [SerializeField] private CompassPoint _startPoint;

        public CompassPoint StartPoint => _startPoint;

        private Action _onReady;

        public void Listen(Action<CompassPoint> onPoint, Action onBack, Action onReady)
        {
            _onReady = onReady;
            UIEventListenerHelper.ListenClick(_background, onBack);
            foreach (var point in _points)
            {
                UIEventListenerHelper.ListenClick(point.gameObject, onPoint, point);
            }
        }

        public override void Unlisten()
        {
            UIEventListenerHelper.UnlistenClick(_background);
            foreach (var p in _points)
            {
                UIEventListenerHelper.UnlistenClick(p.gameObject);
            }
            // A tween that finishes after Unlisten reports to no one.
            _onReady = null;
        }

        public void MoveBall(Vector2 point, float duration)
        {
            // Each call starts a new tween; OnComplete runs SetReady when it finishes.
            _ball.transform.DOLocalMove(point, duration).OnComplete(SetReady);
        }

        public void SetReady()
        {
            if (_onReady != null)
            {
                _onReady();
            }
        }

        public string GetPointIndex(CompassPoint point)
        {
            for (int i = 0; i < _points.Length; i++)
            {
                if (_points[i] == point)
                {
                    return i.ToString();
                }
            }

            // Empty for a point not in _points, e.g. a StartPoint left out of the array.
            return string.Empty;
        }

        public void ResetBall()
        {
            // The duration is zero, but the tween still completes through SetReady, so onReady
            // fires for a reset too.
            MoveBall(_startPoint.transform.localPosition, 0f);
        }
    }
}
