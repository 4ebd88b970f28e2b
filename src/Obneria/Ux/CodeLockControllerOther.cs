/*
 * Code lock controller. Digits from the view accumulate in _currentCode and are compared with the
 * password set through the SetPassword signal. A full-length wrong entry shows "Error" and clears.
 * A match marks the lock solved, fires OpenLock with "CodeOther", shows "Unlocked" and stops
 * listening for new passwords.
 */
using System;
using Acme.Gui;
using Obneria.Components;
using Obneria.Components.Interfaces;
using Obneria.Signals;
using Obneria.Ui.Codelock;
using UnityEngine;
using Zenject;

namespace Obneria.Ux
{
	public class CodeLockControllerOther : UxManager, IPuzzle
	{

		private readonly CodelockBase _view;

		private string _code;
		private bool _solved;

		private readonly NavigationSignal.OnBack _onBack;
		private readonly QuestSignal.OpenLock _openLock;
		private readonly QuestSignal.SetPassword _setPass;
		private readonly QuestSignal.LockInitialization _codelockInitialization;
		private readonly QuestSignal.LevelStart _levelStart;

		private string _currentCode = String.Empty;
		private bool _resetListened;

		[Inject]
		public CodeLockControllerOther(CodelockBase view, NavigationSignal.OnBack onBack, QuestSignal.OpenLock openLock,
			QuestSignal.SetPassword setPass, QuestSignal.LockInitialization codelockInitialization,
			QuestSignal.LevelStart levelStart) : base(view)
		{
			_onBack = onBack;
			_openLock = openLock;
			_setPass = setPass;
			_codelockInitialization = codelockInitialization;
			_levelStart = levelStart;
			_view = view;
		}

		public override void Listen()
		{
			// Subscribes only when not subscribed yet, so repeated Listen calls do not subscribe
			// twice; level start is shared with other locks, so its own subscription is tracked.
			if (_setPass.NumListeners == 0)
			{
				_setPass.Listen(SetPassword);
			}

			if (!_resetListened)
			{
				_levelStart.Listen(ResetPuzzle);
				_resetListened = true;
			}

			if (!_solved)
			{
				_codelockInitialization.Fire("CodeOther");
			}

			_view.Listen(AddDigit, ResetCode, _onBack.Fire);
		}

		public void SetPassword(string password)
		{
			_solved = false;
			_currentCode = String.Empty;
			_view.Reset();
			_code = password;
		}

		public void ResetCode()
		{
			if (_solved)
			{
				return;
			}

			_currentCode = String.Empty;
			_view.Reset();
		}

		public void ResetPuzzle()
		{
			_solved = false;
			_currentCode = String.Empty;
			_view.Reset();
			// Unsubscribes after one reset and clears the flag, so the next Listen subscribes
			// again.
			_levelStart.Unlisten(ResetPuzzle);
			_resetListened = false;
		}

		public void SetLock(LockTrigger trigger)
		{
		}
		public void AddDigit(string digit)
		{
			if (_solved)
			{
				return;
			}


			_currentCode += digit;
			
			// _code must be set first, since its Length is read here. Example: with password
			// "123", entry "12" shows "12", and "124" shows Error and clears. Entry "123" shows
			// itself, then the solve branch below replaces it with Unlocked.
			if (_currentCode.Length == _code.Length && _currentCode != _code)
			{
				_view.SetQueue("Error");
				_currentCode = String.Empty;
			}
			else
			{
				_view.SetQueue(_currentCode);
			}
			
			if (_currentCode != _code)
			{
				return;
			}

			_currentCode = String.Empty;
			_solved = true;
			_openLock.Fire("CodeOther");
			_view.SetQueue("Unlocked");

			// Once solved, a later SetPassword signal cannot reset the lock until Listen
			// subscribes again.
			if (_setPass.NumListeners != 0)
			{
				_setPass.Unlisten(SetPassword);
			}
		}
	}
}
