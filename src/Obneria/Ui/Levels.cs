/*
 * Level selection screen. Listen binds back to the menu action and labels each level button with a
 * 1-based number. A button is enabled only up to one past the highest opened level stored in
 * PlayerPrefs. A one-time 4:3 layout shift follows.
 */
using System;
using Acme.Gui;
using Obneria.Helpers;
using Obneria.Widgets;
using Utils;
using Utils.Enums;
using UnityEngine;
using Widgets;

namespace Obneria.Ui
{
	public class Levels : Prefab
	{
		[SerializeField]
		private Button _back;

		[SerializeField]
		private LevelButton[] _levels;

		[SerializeField]
		private UISprite _buttonBack;

		[SerializeField]
		private UIPanel _levelsPanel;

		private bool _move3x4;

		public void Listen(Action<int> onSelect, Action onMenu)
		{
			_back.Listen(onMenu);

			var i = -1;

			foreach (var button in _levels)
			{
				i++;
				
				// Copies the counter so each click lambda captures its own index.
				var index = i;
				var maxOpenedLevel = PlayerPrefs.GetInt(RoomController.MaxLevelKey);

				D.Log("SetLevelLabel", index + 1);
				
				// Example: with a stored max of 2, indices 0..2 (levels 1..3) are open; a missing
				// key reads as 0, opening only level 1.
				button.Set(index + 1, index < maxOpenedLevel + 1);
				button.Listen(() => { onSelect(index); });
			}
			
			SetButtonBackTo4x3();
		}

		public override void Unlisten()
		{
			_back.Unlisten();

			foreach (var button in _levels)
			{
				button.Unlisten();
			}
		}


		private void SetButtonBackTo4x3()
		{
			if (AspectRatioUtils.Aspect() == AspectRatio.R4X3 && !_move3x4)
			{
				_buttonBack.transform.localPosition -= new Vector3(30f, 30f, 0);
				_buttonBack.transform.localScale = new Vector3(0.75f, 0.75f, 1);
				_levelsPanel.baseClipRegion -= new Vector4(0, -75, 0, 200);
				// Stops repeated Listen calls from shifting the button and clip region again.
				_move3x4 = true;
			}
		}
	}
}
