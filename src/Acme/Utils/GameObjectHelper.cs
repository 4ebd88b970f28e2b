/*
 * Extension that places one GameObject under another with its local position, rotation and scale
 * reset.
 */
using UnityEngine;

namespace Acme.Utils
{
    public static class GameObjectHelper
    {
        public static void Add(this GameObject parent, GameObject children)
        {
            Transform transform = children.transform;

            transform.parent = parent.transform;

            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale    = Vector3.one;

            // Copies the layer to this object only; its own children keep their layers.
            children.layer = parent.layer;
        }
    }
}
