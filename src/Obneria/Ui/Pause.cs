/*
 * Pause screen with back and menu buttons plus sound and music toggles. Set shows the current
 * toggle states, Listen binds callbacks and applies a one-time 4:3 adjustment, and Unlisten
 * detaches all four controls.
 */
using System;
using Acme.Gui;
using UnityEngine;
using Utils;
using Utils.Enums;
using Widgets;

namespace Obneria.Ui
{
	public class Pause : Prefab
	{
		[SerializeField]
		private Button _back;
		[SerializeField]
		private Button _menu;
		[SerializeField]
		private ToggleButton _sound;
		[SerializeField]
		private ToggleButton _music;
		[SerializeField]
		private UISprite _logo;
		[SerializeField]
		private UISprite _background;

		private bool _move3x4;

		public void Set(bool sound, bool music)
		{
			_sound.SetState(sound);
			_music.SetState(music);
		}

		public void Listen(Func<bool> onMusic, Func<bool> onSound, Action onBack, Action onMenu)
		{
			_music.Listen(onMusic);
			_sound.Listen(onSound);
			_back.Listen(onBack);
			_menu.Listen(onMenu);
			SetLogoTo4x3();
		}

		public override void Unlisten()
		{
			_music.Unlisten();
			_sound.Unlisten();
			_back.Unlisten();
			_menu.Unlisten();
		}

		private void SetLogoTo4x3()
		{
			// Only the first call under 4:3 changes the layout; the logo offset is relative, so
			// the flag prevents repeated 65-unit shifts.
			if (AspectRatioUtils.Aspect() == AspectRatio.R4X3 && !_move3x4)
			{
				_background.transform.localScale = new Vector3(1f, 0.8f, 1f);
				_logo.transform.localPosition -= new Vector3(0f, 65f, 0f);
				_move3x4 = true;
			}
		}
	}
}
