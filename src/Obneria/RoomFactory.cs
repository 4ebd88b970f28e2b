/*
 * Builds room instances from prefabs through the Zenject container, so injected members resolve,
 * and parents them under the scene's GameRoom.
 */
using Obneria.Signals;
using UnityEngine;
using Zenject;
using Obneria.Gameplay;

namespace Obneria
{
    public class RoomFactory
    {
        private readonly DiContainer   _container;
        private readonly GameRoom      _parent;
        
        [Inject]
        public RoomFactory(DiContainer container, GameRoom parent)
        {
            _container = container;
            _parent = parent;
        }


        public RoomScene Create(RoomScene roomScene)
        {
            // Returns the RoomScene component of the new copy, not the prefab.
            return _container
                .InstantiatePrefab(roomScene, _parent.transform)
                .GetComponent<RoomScene>();
        }
    }
}
