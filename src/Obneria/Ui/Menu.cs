/*
 * Main menu screen that binds the play, levels and settings buttons to caller actions. On the
 * first Listen under a 4:3 aspect, it squashes the background vertically and lowers the logo by 60
 * units.
 */
using System;
using Acme.Gui;
using UnityEngine;
using Utils;
using Utils.Enums;
using Widgets;

namespace Obneria.Ui
{
	public sealed class Menu : Prefab
	{
		[SerializeField]
		private Button _play;

		[SerializeField]
		private Button _levels;

		[SerializeField]
		private Button _settings;

		[SerializeField]
		private UISprite _logo;

		private bool _move3x4;

		[SerializeField]
		private UISprite _background;

		public void Listen(Action onPlay, Action onLevels, Action onSettings)
		{
			_play.Listen(onPlay);
			_settings.Listen(onSettings);
			_levels.Listen(onLevels);
			SetBackTo4x3();
		}

		public override void Unlisten()
		{
			_play.Unlisten();
			_settings.Unlisten();
			_levels.Unlisten();
		}

		private void SetBackTo4x3()
		{
			if (AspectRatioUtils.Aspect() == AspectRatio.R4X3 && !_move3x4)
			{
				_background.transform.localScale = new Vector3(1f, 0.8f, 1f);
				_logo.transform.localPosition -= new Vector3(0f, 60f, 0f);
				// The logo offset is relative, so this flag keeps it from accumulating on later
				// Listen calls.
				_move3x4 = true;
			}
		}
	}
}
