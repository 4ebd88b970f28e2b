/*
 * Moves a 5-unit lit window around a dark screen. Each frame Update advances time and takes a
 * point from either an ellipse or a closed path of transforms. It then sizes four dark strips
 * around that point and moves the light onto it. Trigger toggles a flag that freezes movement; the
 * first time the flag is set, the darkness fades to black and AnimateScreamer runs. When a level
 * number is set, Start records a step in the shared action list and reports it to AppMetrica.
 */
using UnityEngine;
using DG.Tweening;
using Helpers;

namespace Obneria.Gameplay
{
    public partial class HandheldLamp : MonoBehaviour
    {
        [SerializeField]
        private AudioSource _source;
        
        [SerializeField]
        private AudioClip _audioClip;

        private enum Patterns
        {
            CosSin,
            Path
        }

        [SerializeField]
        private Patterns _pattern;

        [SerializeField]
        private SpriteRenderer _darkness;

        [SerializeField]
        private SpriteRenderer _screamer;

        [SerializeField, Range(0f, 2f)]
        private float _speedMultiplier = 1f;

        [SerializeField]
        private AnimationCurve _darknessAnimation;

        [SerializeField]
        private AnimationCurve _screamerAnimation;

        [SerializeField]
        private float _width = 10.8f;

        [SerializeField]
        private float _height = 19.2f;

        [SerializeField]
        private float _size = 5.05f;

        [SerializeField]
        private Transform _light;

        [SerializeField]
        private Transform _top;

        [SerializeField]
        private Transform _bottom;

        [SerializeField]
        private Transform _left;

        [SerializeField]
        private Transform _right;

        [SerializeField]
        private Transform[] _path;

        /// <summary>
        /// Set on the first triggered frame, so the darkness animation runs at most once per
        /// object.
        /// </summary>
        private bool _screamed = false;
        private bool _trigger = false;

        private float _time = 0f;
        [SerializeField] private string _numbelLevel;
        [SerializeField] private string _numbelStep;
        [SerializeField] private string _nameStep;

        /// <summary>
        /// Every run restarts the darkness from clear and eases it to black over 1 s using the
        /// curve.
        /// </summary>
        private void AnimateDarkness()
        {
            _darkness.gameObject.Activate();
            _darkness.color = new Color(0f, 0f, 0f, 0f);
            _darkness.DOColor(Color.black, 1f)
                .SetEase(_darknessAnimation)
                .OnComplete(AnimateScreamer);

        }
        
        /// <summary>
        /// An ellipse with half-width 2.5 and half-height 5, traced once every 2π of distance. For
        /// example, distance 0 gives (2.5, 0).
        /// </summary>
        public Vector2 GetCosSinCoordinate(float distance)
        {
            float x = Mathf.Cos(distance) * 2.5f;
            float y = Mathf.Sin(distance) * 5f;

            return new Vector2(x, y);
        }

        /// <summary>
        /// Treats _path as a closed loop and maps the fractional part of distance to that share of
        /// its total length. The first loop sums every segment, including the last point back to
        /// the first. The second loop walks the segments until the running length passes the
        /// target, then moves along that segment. For example, a square with side 2 (length 8) at
        /// 0.3 targets 2.4, which lands 0.4 into the second segment.
        /// </summary>
        public Vector2 GetPathCoordinate(float distance)
        {
            distance = distance % 1f;

            var length = 0f;
            var origin = _path[0];

            for (var i = 1; i < _path.Length + 1; i++)
            {
                var point = _path[i % _path.Length];

                length += Vector2.Distance(origin.position, point.position);
                origin = point;
            }

            origin = _path[0];

            var delta = length * distance;

            length = 0f;

            for (var i = 1; i < _path.Length + 1; i++)
            {
                var point = _path[i % _path.Length];

                length += Vector2.Distance(origin.position, point.position);

                if (length > delta)
                {
                    var vector = point.position - origin.position;
                    var deltaB = length - vector.magnitude;
                    var deltaC = delta - deltaB;

                    return origin.position + vector.normalized * deltaC;
                }

                origin = point;
            }

            // Reached only when no running length exceeds the target, for example when all points
            // coincide and the total is zero. Returns (0, 0).
            return default;
        }

        /// <summary>
        /// Setting the flag back to false resumes movement, but _screamed stops the darkness from
        /// animating again.
        /// </summary>
        public void Trigger()
        {
            _trigger = !_trigger;
        }

        public void DeactivateAll()
        {
            _top.gameObject.Deactivate();
            _bottom.gameObject.Deactivate();
            _left.gameObject.Deactivate();
            _right.gameObject.Deactivate();
            _light.gameObject.Deactivate();
        }

        void Start()
        {
            // An empty level number skips both the action record and the analytics event.
            if (_numbelLevel != string.Empty)
            {
                // Appends to the same action list that QuestButton reads the last entry of for its
                // error payload.
                ActionList.Instance._listTrueAction.Add(_numbelStep);
                
                var JSONString = "{\"Level_number\":{\"" + _numbelLevel + "\":{\"" + _numbelStep + "\":\"" + _nameStep + "\"}}}";
                
                Debug.Log(JSONString);
                AppMetrica.SendEventJson(AppMetrica.AppMetricaEvents.Action, JSONString);


            }
        }

        void Update()
        {
            if (_trigger)
            {
                if (_screamed)
                {
                    return;
                }

                _screamed = true;

                AnimateDarkness();

                return;
            }


            // _time advances only while untriggered, so movement resumes from where it stopped.
            _time += Time.deltaTime;

            var time = _time * _speedMultiplier;

            var coords = new Vector2();

            switch (_pattern)
            {
                case Patterns.CosSin:
                    coords = GetCosSinCoordinate(time);
                    break;

                case Patterns.Path:
                    coords = GetPathCoordinate(time);
                    break;
            }

            // The opening is 5 units tall and centred on coords.y. The top strip runs from
            // coords.y + 2.5 up to _height / 2, and the bottom strip fills the rest of _height
            // below coords.y − 2.5. For example, a height of 19.2 with y = 1 gives the top strip
            // scale 6.1 at y 6.55 and the bottom strip scale 8.1 at y −5.55.
            var scaleY = _height * 0.5f - 2.5f - coords.y;
            _top.localScale = new Vector3(_width, scaleY);
            _top.localPosition = new Vector3(0f, scaleY * 0.5f + coords.y + 2.5f, 0f);

            scaleY = _height - 5f - scaleY;
            _bottom.localScale = new Vector3(_width, scaleY);
            _bottom.localPosition = new Vector3(0f, -scaleY * 0.5f + coords.y - 2.5f, 0f);

            // The side strips are 5.25 tall at coords.y and fill the width on each side of the
            // 5-unit opening; _left goes on the positive-x side. For example, a width of 10.8 with
            // x = 1 gives _left scale 1.9 at x 4.45 and _right scale 3.9 at x −3.45.
            var scaleX = _width * 0.5f - 2.5f - coords.x;
            _left.localScale = new Vector3(scaleX, 5.25f);
            _left.localPosition = new Vector3(scaleX * 0.5f + coords.x + 2.5f, coords.y, 0f);

            scaleX = _width - 5f - scaleX;
            _right.localScale = new Vector3(scaleX, 5.25f);
            _right.localPosition = new Vector3(-scaleX * 0.5f + coords.x - 2.5f, coords.y, 0f);

            _light.localPosition = new Vector3(coords.x, coords.y, 0f);
        }
    }
}
