/*
 * Controls the hints popup, where a hint is paid for by watching a rewarded video. A click only
 * marks a video as wanted and shows a loading label. Tick, run as an ITickable while the view is
 * active, shows the video once the ad SDK reports it ready, and ResolveVideo handles the outcome,
 * showing the level's hint on success or a no-internet notice on network errors. The view is reset
 * only when the popup opens for a different room than the last time.
 */
using System;
using Acme.Advertise;
using Acme.Advertise.Enums;
using Acme.Gui;
using Acme.Localization.Controllers;
using Obneria.Helpers;
using Obneria.Settings;
using Obneria.Ui;
using UnityEngine;
using Zenject;

namespace Obneria.Ux
{
    public class Tips : UxManager, ITickable
    {
        readonly Ui.Tips _view;
        readonly NavigationSignal.OnBack _onBack;
        readonly TipsData _tipsData;
        private readonly LocalizationManager _localization;
        private readonly RoomController _roomController;
        private readonly PaidAdvertise      _adSdk;
        
        /// <summary>
        /// Holds the room index seen at the last Listen; it starts at 0, so opening the popup on
        /// room 0 the first time skips the view reset.
        /// </summary>
        private int _level;
        
        /// <summary>
        /// Set by a tip click and cleared when the video starts, finishes or fails, or when the
        /// popup is closed or listened again, so a video plays at most once per click.
        /// </summary>
        private bool _needShowVideo;

        public Tips(Ui.Tips view, NavigationSignal.OnBack onBack, TipsData tipsData, LocalizationManager localization, 
            RoomController roomController, PaidAdvertise adSdk) : base(view)
        {
            _view = view;
            _onBack = onBack;
            _tipsData = tipsData;
            _localization = localization;
            _roomController = roomController;
            _adSdk           = adSdk;
        }

        public override void Listen()
        {
            
            _view.Listen(OnGetTip, OnClose, OnNoInet);
            _adSdk.Preload(AdvertiseKind.Video);
            _needShowVideo = false;
            SetGetTipText();
            if (_level == _roomController.CurrentRoomIndex)
            {
                return;
            }
            _level = _roomController.CurrentRoomIndex;
            _view.Reset();
        }

        private void OnClose()
        {
            _needShowVideo = false;
            _onBack.Fire();
        }

        private void SetGetTipText()
        {
            _view.SetGetTipText(_localization.Get( "Tips", "Get"));
        }
        private void SetLoadingText()
        {
            _view.SetGetTipText(_localization.Get( "Tips", "Load"));
        }

        private void OnNoInet()
        {
            _view.ShowNoInet(false);
        }

        private void OnGetTip()
        {
            UnityEngine.Debug.Log("!!!!!!!!!!!!! Click get tip");
            SetLoadingText();
            _needShowVideo = true;
        }

        private void ResolveVideo(AdvertiseResult result)
        {
            switch (result)
            {
                
                case AdvertiseResult.Ok:
                    OnShowTip();
                    SetGetTipText();
                    _adSdk.Preload(AdvertiseKind.Video);
                    _needShowVideo = false;
                    break;
                // Network errors leave the flag as Tick cleared it, so the player must click again
                // to retry.
                case AdvertiseResult.TooManyRequests:
                case AdvertiseResult.NoInternet:
                    _view.ShowNoInet(true);
                    SetGetTipText();
                    break;
                case AdvertiseResult.NoAdvertise:
                case AdvertiseResult.BadProvider:
                    _adSdk.Preload(AdvertiseKind.Video);
                    _needShowVideo = false;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(result), result, null);
            }
        }

        private void OnShowTip()
        {
            // The key pads the one-based room number to two digits: room index 0 gives "Level01",
            // and index 11 gives "Level12".
            _view.ShowTip(_localization.Get("Hint", "Level"
                                                   + (_roomController.CurrentRoomIndex + 1).ToString("d2")));
        }

        public void Tick()
        {
            // Unity's bool conversion is false for a destroyed view, so ticks stop once the view
            // object is gone; inactive views are skipped too.
            if (!_view)
            {
                return;
            }

            if (_view == null || !_view.isActiveAndEnabled)
            {
                return;
            }

            if (_needShowVideo && _adSdk.IsReady(AdvertiseKind.Video))
            {
                UnityEngine.Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!tick");
                _needShowVideo = false;
                _adSdk.Show(AdvertiseKind.Video, ResolveVideo);
                
            }
        }
    }
}
