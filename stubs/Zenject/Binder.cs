// Replacement of Zenject: the fluent binding syntax the installers use.
using System;
using UnityEngine;

namespace Zenject
{
    public class Binder<TContract>
    {
        readonly Binding _binding;

        internal Binder(Binding binding) { _binding = binding; }

        public Binder<TContract> To<TConcrete>() where TConcrete : TContract
        {
            _binding.Concrete = typeof(TConcrete);
            return this;
        }

        public Binder<TContract> FromMethod(Func<InjectContext, TContract> method)
        {
            _binding.Method = context => method(context);
            return this;
        }

        public Binder<TContract> FromInstance(TContract instance) => FromMethod(context => instance);

        public Binder<TContract> FromComponentInHierarchy() =>
            FromMethod(context => (TContract)context.Container.FindInScene(typeof(TContract)));

        public Binder<TContract> FromNewComponentOnNewGameObject() =>
            FromMethod(context => (TContract)context.Container.NewComponent(typeof(TContract), _binding.Parent));

        public Binder<TContract> UnderTransform(Transform parent)
        {
            _binding.Parent = parent;
            return this;
        }

        public Binder<TContract> FromFactory<TFactory>() where TFactory : IFactory<TContract> =>
            FromMethod(context => ((TFactory)context.Container.Instantiate(typeof(TFactory))).Create());

        public Binder<TContract> WhenInjectedInto<T>()
        {
            _binding.WhenInto = typeof(T);
            return this;
        }

        public Binder<TContract> AsSingle()
        {
            _binding.Single = true;
            return this;
        }

        /// <summary>
        /// Returns nothing, so the chain ends here, whereas Zenject's NonLazy returns a binder for
        /// further calls.
        /// </summary>
        public void NonLazy() => _binding.NonLazy = true;
    }
}
