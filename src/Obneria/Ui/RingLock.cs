/*
 * Three-ring lock view. Listen makes each ring clickable and passes that ring's transform to the
 * caller, which can call RotateRing to turn it by -90° over one second. Clicks during a running
 * turn are ignored. When a turn finishes, SetReady checks whether all three rings sit at 0° and
 * either fires the match callback or sends an error event to AppMetrica. MarkSolved blocks further
 * turns.
 */
using System;
using Acme.Gui;
using Acme.Utils;
using DG.Tweening;
using UnityEngine;

namespace Obneria.Ui
{
	public class RingLock : Prefab
	{
		[SerializeField]
		private GameObject _outerRing;
		[SerializeField]
		private GameObject _middleRing;
		[SerializeField]
		private GameObject _innerRing;

		[SerializeField]
		private GameObject _background;

		private Action _onMatch;
		private bool _solved;

		/// <summary>
		/// Raw start quaternions of roughly 90°, -90° and 180° about z, so no ring starts at the
		/// matching 0°.
		/// </summary>
		private Quaternion _startOuterRotation = new Quaternion(0, 0, 0.7f, 0.7f);
		private Quaternion _startMiddleRotation = new Quaternion(0, 0, -0.7f, 0.7f);
		private Quaternion _startInnerRotation = new Quaternion(0, 0, 1f, 0);

		/// <summary>
		/// Cleared while a rotation tween runs, so overlapping clicks cannot stack turns.
		/// </summary>
		private bool _ready = true;

		public void Listen(Action<Transform> onRing, Action onMatch, Action onBack)
		{
			_outerRing.ListenClick(onRing, _outerRing.transform);
			_middleRing.ListenClick(onRing, _middleRing.transform);
			_innerRing.ListenClick(onRing, _innerRing.transform);

			_background.ListenClick(onBack);

			_onMatch = onMatch;
		}

		public void RotateRing(Transform ring)
		{
			if (_solved)
			{
				return;
			}

			if (!_ready)
			{
				return;
			}

			_ready = false;

			ring.DORotate(new Vector3(0, 0, ring.eulerAngles.z - 90), 1f).OnComplete(SetReady);
		}

		public void SetReady()
		{
			// The check runs before input is re-enabled, so a match is handled before another turn
			// can start.
			CheckMatch();
			_ready = true;
		}

		public override void Unlisten()
		{
			_outerRing.UnlistenClick();
			_middleRing.UnlistenClick();
			_innerRing.UnlistenClick();
			_background.UnlistenClick();
		}

		public void MarkSolved(bool state)
		{
			_solved = state;
		}

		public void ResetRings()
		{
			_outerRing.transform.rotation = _startOuterRotation;
			_middleRing.transform.rotation = _startMiddleRotation;
			_innerRing.transform.rotation = _startInnerRotation;
		}

		private void CheckMatch()
		{
			// eulerAngles.z is kept in 0..360, so it is taken about 0 for a ring reading just under
			// 360 to match too.
			if (Math.Abs(Math.IEEERemainder(_outerRing.transform.eulerAngles.z, 360)) < 1e-1)
			{
				if (Math.Abs(Math.IEEERemainder(_middleRing.transform.eulerAngles.z, 360)) < 1e-1)
				{
					if (Math.Abs(Math.IEEERemainder(_innerRing.transform.eulerAngles.z, 360)) < 1e-1)
					{
						D.Log("Solved!");
						_onMatch();
						return;
					}
				}
			}

			Debug.Log("passwordFalse");

				// Nested JSON keyed by the current level number and the last entry of
				// _listTrueAction; indexing Count - 1 throws if that list is empty.
				var ParametersError =

					"{\"Level_number\":{\"" + ActionList.Instance._numberlevel + "\":{\"" +

					ActionList.Instance._listTrueAction[ActionList.Instance._listTrueAction.Count - 1] + "\":{\"RingLock_input_password\": \"Error\"}}}}";                

                Debug.Log(ParametersError);

				AppMetrica.SendEventJson(AppMetrica.AppMetricaEvents.ErrorAction, 
					ParametersError);
			
		}
	}
}
