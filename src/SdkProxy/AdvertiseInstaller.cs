/*
 * Zenject installer for advertising. It declares the completion and no-ads signals and binds the
 * ad SDK component on a new GameObject under this installer's parent. It also binds the
 * interstitial, video and banner providers and the advertising controllers, each as a single
 * instance.
 */
using Acme.Advertise;
using Acme.Ad;
using Acme.Utils;
using Zenject;

namespace SdkProxy
{
    using Acme.Advertise;
    using Acme.Ad;

    public class AdvertiseInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            InstallSignals();
            InstallProviders();
            Container.BindInterfacesAndSelfTo<BannerController>().AsSingle();
            Container.BindInterfacesAndSelfTo<AdvertiseController>().AsSingle();
            Container.BindInterfacesAndSelfTo<PaidAdvertise>().AsSingle();
            Container.BindInterfacesAndSelfTo<Obneria.Bullshit>().AsSingle();
        }

        private void InstallProviders()
        {
            // NonLazy creates the CrashHandler when the container starts, even if nothing asks for
            // it.
            Container.BindInterfacesAndSelfTo<CrashHandler>().AsSingle().NonLazy();

            Container.Bind<AdSdk>().FromNewComponentOnNewGameObject().UnderTransform(transform.parent).AsSingle();
            // Two bindings to IAdvertiseProvider register both providers, so an injected list of
            // providers receives both of them.
            Container.Bind<IAdvertiseProvider>().To<AdInterstitialProvider>().AsSingle();
            Container.Bind<IAdvertiseProvider>().To<AdVideoProvider>().AsSingle();
            Container.Bind<IBannerProvider>().To<AdBannerProvider>().AsSingle();
        }

        private void InstallSignals()
        {
            Container.DeclareSignal<Acme.Advertise.Signals.OnComplete>();
            Container.DeclareSignal<Acme.Advertise.Signals.OnNoAdsObtained>();
        }

    }

}
