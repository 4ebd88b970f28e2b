/*
 * Registers the inventory services with Zenject: the signals, the Items asset set in the
 * inspector, one ContainersFactory, the value services, one StackContainer and one CellContainer.
 * Both managers come from the factory with Uid "Main". They therefore resolve to the same cached
 * Container and work on the same three cells.
 */
using UnityEngine;
using Zenject;

namespace Backpack
{
	public class InventoryInstaller : MonoInstaller
	{
		[SerializeField]
		private Items _items;

		public override void InstallBindings()
		{
			InstallSignals();
			
			Container.Bind<Items>().FromInstance(_items).AsSingle();
			
			Container.BindInterfacesAndSelfTo<ContainersFactory>().AsSingle();

			Container.Bind<Cola.ColaDataBase>().AsSingle();
			Container.BindInterfacesAndSelfTo<Cola.ValueManager>().AsSingle();

			// Built through the factory resolved from the context; AsSingle keeps one manager for
			// the whole install.
			Container.Bind<StackContainer>()
			         .FromMethod(
				         context =>
				         GetContainersFactory(context)
					         .Stack(new Container.Settings
					                {
						                Uid = "Main",
						                Size = 3
					                })
				        )
			         .AsSingle();
			D.Log("INSTALL BINDINGS");
			Container.Bind<CellContainer>()
			         .FromMethod(
				         context =>
				         GetContainersFactory(context)
					         .Cell(new Container.Settings
					               {
						               Uid = "Main",
						               Size = 3
					               })
				        )
			         .AsSingle();
		}

		private static ContainersFactory GetContainersFactory(InjectContext context)
		{
			// Resolving at call time lets the lambdas run after the factory binding exists.
			return context.Container.Resolve<ContainersFactory>();
		}

		private void InstallSignals()
		{
			Container.DeclareSignal<Signals.OnPickUp>();
			Container.DeclareSignal<Signals.OnUse>();
			Container.DeclareSignal<Cola.Signals.OnLocationSwapBegin>();
			Container.DeclareSignal<Cola.Signals.RegisterInteractable>();
			Container.DeclareSignal<Cola.Signals.RegisterValue>();
			Container.DeclareSignal<Cola.Signals.SaveValue>();
			Container.DeclareSignal<Cola.Signals.LoadValue>();
		}
	}
}
