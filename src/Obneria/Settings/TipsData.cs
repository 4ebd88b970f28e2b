/*
 * Holds tip strings set in the inspector; Tips returns that same array.
 */
using UnityEngine;

namespace Obneria.Settings
{
    [CreateAssetMenu(menuName = "Data/TipsData", fileName = "TipsData")]
    public class TipsData : ScriptableObject
    {
        [SerializeField] private string[] _tips;

        public string[] Tips => _tips;
    }
}
