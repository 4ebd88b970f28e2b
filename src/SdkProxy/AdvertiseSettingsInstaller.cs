/*
 * A settings asset, created from the Advertise/Settings menu, that binds its serialized video and
 * interstitial provider settings as instances so those providers can receive them by injection.
 */
using Acme.Ad;
using UnityEngine;
using Zenject;

namespace SdkProxy
{
    [CreateAssetMenu(fileName = "AdvertiseSettings", menuName = "Advertise/Settings")]
    public class AdvertiseSettingsInstaller : ScriptableObjectInstaller<AdvertiseSettingsInstaller>
    {
        [SerializeField] private AdVideoProvider.Settings _videoSettings;
        [SerializeField] private AdInterstitialProvider.Settings _interstitialSettings;

        public override void InstallBindings()
        {
            Container.BindInstance(_videoSettings);
            Container.BindInstance(_interstitialSettings);
        }
    }

}
