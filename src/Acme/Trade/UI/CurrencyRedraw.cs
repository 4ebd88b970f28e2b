/*
 * Animates a label's currency figure toward each new balance announced by the UpdateCurrency
 * signal. Initialize and Dispose add and remove the listener. Each update starts a tween from the
 * last drawn value, and every tween step writes the floored value into the label through the
 * format string.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace Acme.Trade.UI
{
	public class CurrencyRedraw : MonoBehaviour,
                                  IInitializable,
                                  IDisposable
	{
		[SerializeField] private string _format = "{0}";
		[SerializeField] private float _perSecond = 2500;
        
		private float _balance;
		private Tween _tween;
		
		private ILabel _label;
		private TradeSignal.UpdateCurrency _currencyUpdate;

        [Inject]
        public void Construct(ILabel label, TradeSignal.UpdateCurrency currencyUpdate)
        {
	        _label = label;
	        _currencyUpdate = currencyUpdate;
        }

        public void Initialize()
		{
			_currencyUpdate.Listen(Refresh);
		}
		
		public void Dispose()
		{
			_currencyUpdate.Unlisten(Refresh);
		}

		private void Refresh(int value)
		{
			// Half a second plus time scaled by the size of the change. Example: going from 100 to
			// 2600 at 2500 per second takes 0.5 + 1 = 1.5 s.
			float time = 0.5f + Mathf.Abs(_balance - value) / _perSecond;
			// A count still running stops here, so only the newest balance is drawn.
			_tween?.Kill();
			_tween = DOVirtual.Float(_balance, value, time, Redraw).SetEase(Ease.OutSine);
		}

		public void Redraw(float value)
		{
			_label.Text = string.Format(_format, Mathf.FloorToInt(value));
			// Kept as the drawn value, so a tween killed mid-count lets the next one start from
			// what is on screen.
			_balance = value;
		}
	}
}
