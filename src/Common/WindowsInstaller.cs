/*
 * Base of the games' scene installers: binds each window view through its factory and enters the
 * first screen through CodePoint.
 */
using Acme.Gui;
using UnityEngine;
using Zenject;

namespace Common
{
    public abstract class WindowsInstaller : MonoInstaller
    {
        /// <summary>
        /// Binds the starting IUx only for CodePoint&lt;T&gt;. NonLazy makes CodePoint be built as
        /// soon as the container starts.
        /// </summary>
        protected void EnterTo<T>() where T : IUx
        {
            Container.Bind<IUx>()
                .To<T>()
                .WhenInjectedInto<CodePoint<T>>();

            Container.Bind<CodePoint<T>>()
                .To<CodePoint<T>>()
                .AsSingle()
                .NonLazy();
        }

        /// <summary>
        /// The raw prefab is visible only to WindowsViewFactory&lt;T&gt;. Everyone else who asks
        /// for T gets one shared instance built by that factory.
        /// </summary>
        protected void BindWindow<T>(T prefab)
            where T : Object
        {
            Container.Bind<T>()
                .FromMethod(x => prefab)
                .WhenInjectedInto<WindowsViewFactory<T>>();

            Container.Bind<T>()
                .FromFactory<WindowsViewFactory<T>>()
                .AsSingle();
        }
    }
}
