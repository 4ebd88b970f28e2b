/*
 * Options screen. Set shows the current sound and music states on the toggles. Listen binds the
 * toggles to bool-returning callbacks and the back button to an action. On the first Listen under
 * 4:3, it squashes the background and lowers the logo by 65 units.
 */
using System;
using Acme.Gui;
using UnityEngine;
using Utils;
using Utils.Enums;
using Widgets;

namespace Obneria.Ui
{
	public class Options : Prefab
	{
		[SerializeField]
		private Button _back;
		[SerializeField]
		private ToggleButton _sound;
		[SerializeField]
		private ToggleButton _music;
		[SerializeField]
		private UISprite _background;
		[SerializeField]
		private UISprite _logo;


		private bool _move3x4;

		public void Set(bool sound, bool music)
		{
			_sound.SetState(sound);
			_music.SetState(music);
		}

		public void Listen(Func<bool> onMusic, Func<bool> onSound, Action onBack)
		{
			_music.Listen(onMusic);
			_sound.Listen(onSound);
			_back.Listen(onBack);
			SetBackTo4x3();
		}

		public override void Unlisten()
		{
			_music.Unlisten();
			_sound.Unlisten();
			_back.Unlisten();
		}

		private void SetBackTo4x3()
		{
			if (AspectRatioUtils.Aspect() == AspectRatio.R4X3 && !_move3x4)
			{
				_background.transform.localScale = new Vector3(1f, 0.8f, 1f);
				_logo.transform.localPosition -= new Vector3(0f, 65f, 0f);
				_move3x4 = true;
			}
		}
	}
}
