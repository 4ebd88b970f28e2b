/*
 * Sets a room's wall, floor, door and plinth sprites by number. Load builds Resources paths from a
 * Background's indices and assigns the sprites it loads, and both plinth renderers share one
 * sprite. Release clears all five renderers and then asks Unity to unload assets that are no
 * longer referenced.
 */
using UnityEngine;

namespace Obneria.Gameplay
{
    public class RoomBackground : MonoBehaviour
    {
        #region Background
        
        /// <summary>
        /// Serializable set of sprite indices that a room scene keeps in the inspector and passes
        /// to Load.
        /// </summary>
        [System.Serializable]
        public class Background
        {
            public int Wall;
            public int Floor;
            public int Door;
            public int Plinth;
        }

        #endregion
                
        [SerializeField]
        private SpriteRenderer _wall;

        [SerializeField]
        private SpriteRenderer _floor;

        [SerializeField]
        private SpriteRenderer _door;

        [SerializeField]
        private SpriteRenderer _plinthLeft;

        [SerializeField]
        private SpriteRenderer _plinthRight;

        public void Load(RoomBackground.Background background)
        {
            // For example, Wall = 3 loads Background/Walls/wall_3. A missing asset loads as null,
            // which leaves the renderer without a sprite.
            _wall.sprite 		= Resources.Load<Sprite>("Background/Walls/wall_" + background.Wall);
            _floor.sprite 		= Resources.Load<Sprite>("Background/Floors/floor_" + background.Floor);
            _door.sprite 		= Resources.Load<Sprite>("Background/Doors/door_" + background.Door);
            _plinthLeft.sprite 	= Resources.Load<Sprite>("Background/Plinths/plinth_" + background.Plinth);
            _plinthRight.sprite = _plinthLeft.sprite;
        }

        public void Release()
        {
            _wall.sprite 		= null;
            _floor.sprite 		= null;
            _door.sprite 		= null;
            _plinthLeft.sprite 	= null;
            _plinthRight.sprite = null;
    
            // Because every renderer is cleared first, UnloadUnusedAssets can free these sprites,
            // provided nothing else still references them.
            Resources.UnloadUnusedAssets();
        }
    }
}
