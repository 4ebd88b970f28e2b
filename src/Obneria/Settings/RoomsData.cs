/*
 * Room prefabs indexed the way RoomController loads them; GetLevel throws for an index outside the
 * array.
 */
using Obneria.Gameplay;
using UnityEngine;

namespace Obneria.Settings
{
    [CreateAssetMenu(fileName = "RoomsData", menuName = "Data/RoomsData")]
    public class RoomsData : ScriptableObject
    {
        [SerializeField]
        private RoomScene[] _levels;

        public RoomScene GetLevel(int index)
        {
            return _levels[index];
        }
    }
}
