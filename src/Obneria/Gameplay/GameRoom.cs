/*
 * Finds the room's background among its children in Awake, and stores the room scene passed to
 * Load. Unload destroys that scene's object, so Load must have run first.
 */
using System;
using UnityEngine;
using Helpers;
using Obneria.Helpers;

namespace Obneria.Gameplay
{
    public class GameRoom : MonoBehaviour
    {
        private RoomBackground _background;
        private RoomScene _scene;
        
        private void Awake()
        {
            _background = GetComponentInChildren<RoomBackground>();
        }
        
        public void Load(RoomScene scene, Action onComplete)
        {
            _scene = scene;
        }

        public void Tick()
        {
            if (_scene != null)
            {

            }
        }
        
        public void Unload()
        {
            Destroy(_scene.gameObject);
        }
        
        /// <summary>
        /// An editor context-menu action that deletes every PlayerPrefs key, not only this room's.
        /// </summary>
        [ContextMenu("Clear Prefs Save")]
        private void ClearPrefs()
        {
            PlayerPrefs.DeleteAll();
        }
    }
}
