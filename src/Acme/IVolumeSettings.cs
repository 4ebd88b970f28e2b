/*
 * Read-write music and sound volume levels as floats.
 */
using UnityEngine;

namespace Acme
{
    public interface IVolumeSettings
    {
        float Music { get; set; }
        float Sound { get; set; }
    }
}
