// Replacement of Zenject: installers and the SceneContext that runs them for a scene.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Zenject
{
    public abstract class MonoInstaller : MonoBehaviour
    {
        [Inject] DiContainer _container;

        protected DiContainer Container => _container;

        public abstract void InstallBindings();
    }

    public abstract class ScriptableObjectInstaller : ScriptableObject
    {
        [Inject] DiContainer _container;

        protected DiContainer Container => _container;

        public abstract void InstallBindings();
    }

    public abstract class ScriptableObjectInstaller<TDerived> : ScriptableObjectInstaller
        where TDerived : ScriptableObjectInstaller<TDerived>
    {
    }

    [DefaultExecutionOrder(-9999)]
    public class SceneContext : MonoBehaviour
    {
        public List<ScriptableObjectInstaller> ScriptableObjectInstallers = new List<ScriptableObjectInstaller>();
        public List<MonoInstaller> Installers = new List<MonoInstaller>();

        DiContainer _container;

        public DiContainer Container => _container;

        List<ITickable> _tickables = new List<ITickable>();
        List<IDisposable> _disposables = new List<IDisposable>();
        List<ILateDisposable> _lateDisposables = new List<ILateDisposable>();

        void Awake()
        {
            _container = new DiContainer();
            var scene = SceneManager.GetActiveScene().GetRootGameObjects()
                .SelectMany(g => g.GetComponentsInChildren<MonoBehaviour>(true))
                .Where(b => b != this && !(b is MonoInstaller i && Installers.Contains(i))).Cast<object>().ToList();
            _container.QueueForInject(scene);
            foreach (var installer in ScriptableObjectInstallers)
            {
                _container.Inject(installer);
                installer.InstallBindings();
            }
            foreach (var installer in Installers)
            {
                _container.Inject(installer);
                installer.InstallBindings();
            }
            _container.InjectQueued(scene);
            _container.ResolveNonLazy();
            // Initialize runs here during Awake; Zenject's SceneContext calls
            // IInitializable.Initialize later, from Start.
            foreach (var initializable in _container.ResolveAll<IInitializable>()) initializable.Initialize();
            _tickables = _container.ResolveAll<ITickable>();
            _disposables = _container.ResolveAll<IDisposable>();
            _lateDisposables = _container.ResolveAll<ILateDisposable>();
        }

        void Update()
        {
            foreach (var tickable in _tickables) tickable.Tick();
        }

        void OnDestroy()
        {
            foreach (var disposable in _disposables) Run(disposable.Dispose);
            foreach (var disposable in _lateDisposables) Run(disposable.LateDispose);
        }

        static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
