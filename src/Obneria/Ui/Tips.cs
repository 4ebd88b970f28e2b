/*
 * Tips popup with three screens: an offer to get a tip, the tip text, and a no-connection panel.
 * Listen routes the get, close and no-connection buttons to caller actions. ShowTip swaps the
 * offer for the text, and Reset reverses that and clears the text.
 */
using System;
using Acme.Gui;
using Helpers;
using UnityEngine;
using Widgets;

namespace Obneria.Ui
{
	public class Tips : Prefab
	{
		[SerializeField, Header("Screens")]
		private GameObject _getTipsObject;

		[SerializeField]
		private GameObject _tipTextObject;

		[SerializeField]
		private	GameObject _noInet;

		[SerializeField, Header("Buttons")]
		private PushButton _getTip;

		[SerializeField]
		private PushButton _closeButton;
		[SerializeField]
		private PushButton _noInetButton;		

		[SerializeField, Header("Text fields")]
		private UILabel _tipText;

		[SerializeField]
		private UILabel _getTipText;

		public void Listen(Action onGet, Action onClose, Action OnNoInet)
		{
			_getTip.Listen(onGet);
			_closeButton.Listen(onClose);
			_noInetButton.Listen(OnNoInet);
		}

		public override void Unlisten()
		{
			_getTip.Unlisten();
			_closeButton.Unlisten();
			_noInetButton.Unlisten();
		}

		public void SetGetTipText(string text)
		{
			_getTipText.text = text;
		}

		public void ShowTip(string text)
		{
			_tipTextObject.Activate();
			_getTipsObject.Deactivate();
			_tipText.text = text;
		}

		public void Reset()
		{
			_tipTextObject.Deactivate();
			_getTipsObject.Activate();
			_tipText.text = string.Empty;
		}

		/// <summary>
		/// Toggles only the no-connection panel; the offer and text screens keep their state.
		/// </summary>
		public void ShowNoInet(bool active)
		{
			_noInet.SetActive(active);
		}

	}
}
