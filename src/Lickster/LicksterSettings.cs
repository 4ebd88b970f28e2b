/*
 * Editor-created settings asset that, as a Zenject installer, binds each serialized settings
 * object into the container as an instance. Classes that inject those types, such as PopUp and
 * PlayModeView, therefore receive the values set in this asset.
 */
using Common;
using Lickster.Ui;
using Widgets;
using Zenject;
using PopUp = Lickster.Ui.PopUp;

namespace Lickster
{
    using Settings;
    using UnityEngine;
    using UnityEngine.Serialization;

    [CreateAssetMenu(menuName = "Lickster/Options", fileName = "LicksterSettings")]
    public class LicksterSettings : ScriptableObjectInstaller<LicksterSettings>
    {
        [SerializeField] WindowsPrefabs _windowsPrefabs;
        [SerializeField] RoundButton.Settings _roundButton;
        /// <summary>
        /// Loads data saved under the former field name _share into _popUp.
        /// </summary>
        [FormerlySerializedAs("_share")]
        [SerializeField] PopUp.Settings _popUp;
        [SerializeField] PlayModeView.Settings _playMode;
        [SerializeField] MusicPlayer.Settings _music;

        public override void InstallBindings()
        {
            Container.BindInstance(_windowsPrefabs);
            Container.BindInstance(_roundButton);
            Container.BindInstance(_popUp);
            Container.BindInstance(_playMode);
            Container.BindInstance(_music);
        }
    }
}
