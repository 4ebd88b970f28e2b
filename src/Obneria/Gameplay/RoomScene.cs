/*
 * Room content that, when loaded, applies its background indices to the given RoomBackground,
 * stores the end callback and activates itself. EndLevel runs that callback at most once.
 */
using System;
using Helpers;
using UnityEngine;

namespace Obneria.Gameplay
{
    [Serializable]
    public class RoomScene : MonoBehaviour
    {
        [SerializeField]
        private RoomBackground.Background _background;

        private Action _endLevel;
        private bool _triggered;
        
        /// <summary>
        /// Load must come before EndLevel, which calls the stored callback.
        /// </summary>
        public void Load(RoomBackground background, Action onEnd)
        {
            _endLevel = onEnd;
            background.Load(_background);

            gameObject.Activate();
        }

        public void EndLevel()
        {
            if (_triggered)
            {
                return;
            }
            _endLevel();
            _triggered = true;
        }
    }
}
