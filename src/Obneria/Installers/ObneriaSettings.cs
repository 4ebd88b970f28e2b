/*
 * An installer asset whose fields are set in the inspector. It binds each field as an instance, so
 * the room list, tips, window views, button settings and sound settings can be injected by type,
 * such as RoomsData into RoomController and Windows into ObneriaInstaller.
 */
using UnityEngine;
using Zenject;
using Acme.Advertise;
using Obneria.Settings;
using Common;
using Widgets.Buttons;

namespace Obneria.Installers
{
	/// <summary>
	/// Adds an entry to Unity's asset create menu.
	/// </summary>
	[CreateAssetMenu (fileName = "ObneriaSettings", menuName = "Installers/ObneriaSettings")]
	public class ObneriaSettings : ScriptableObjectInstaller
	{
		[Header("Windows")]
		[SerializeField] private Windows          _windows;
		[Header("Datas")]
		[SerializeField] private RoomsData        _roomsData;
		[SerializeField] private TipsData         _tipsData;
		[Header("Widgets")]
		[SerializeField] private global::Widgets.Button.Settings       _buttonSettings;
		[Header("Sound")]
		[SerializeField] private MusicPlayer.Settings          _musicSettings;
		[SerializeField] private AudioPlayer.Settings          _audioSettings;

		public override void InstallBindings()
		{
			Container.BindInstance(_roomsData);
			Container.BindInstance(_tipsData);
			Container.BindInstance(_windows);
			Container.BindInstance(_buttonSettings);
			Container.BindInstance(_musicSettings);
			Container.BindInstance(_audioSettings);
		}
	}
}
