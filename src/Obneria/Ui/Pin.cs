/*
 * Moves a pin down through three vertical slots and wraps back to the top, tweening local y and
 * calling back when each move ends.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Obneria.Ui
{
	public class Pin : MonoBehaviour
	{
		private int _currentPosition;
		private Action<int> _onChange;

		public int Position
		{
			get { return _currentPosition + 1; }
		}

		private void Start()
		{
			ResetPosition();
		}

		public void ChangePosition(Action setReady)
		{
			// Cycles 1 → 0 → -1 → 1, giving y of 80, 0 and -80; Position then reports 2, 1 and 0.
			_currentPosition = _currentPosition - 1 == -2 ? 1 : _currentPosition - 1;

			transform.DOLocalMove(new Vector2(transform.localPosition.x, 80 * _currentPosition), 0.5f).OnComplete(
				setReady.Invoke);
		}

		public void ResetPosition()
		{
			_currentPosition = 1;

			transform.localPosition = new Vector2(transform.localPosition.x, 80);
		}
	}
}
