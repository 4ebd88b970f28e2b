/*
 * Tile of a four-column grid. It keeps a serialized number, forwards clicks with a caller-given
 * index to a callback, and slides to the cell for a given position number.
 */
using Acme.Utils;
using DG.Tweening;
using UnityEngine;
using Zenject;
using Quaternion = UnityEngine.Quaternion;

namespace Widgets.Buttons
{
    public class ButtonBarleyBreak : MonoBehaviour
    {
        [SerializeField] private int _number;

        public void Listen(System.Action<int> callback, int index)
        {
            UIEventListenerHelper.ListenClick(gameObject, callback, index);
        }

        public void Unlisten()
        {
            UIEventListenerHelper.UnlistenClick(gameObject);
        }

        public int GetNumber ()
        {
            return _number;
        }

        public void SetPosition(int number)
        {
            // Cell = number % 4 across and number / 4 down, 156 units apart; for example, 6 gives
            // (312, -156). The 0.5-second tween starts only when the tile is not already at that
            // point.
            if (transform.localPosition != new Vector3(number%4*156, (-number/4)*156,0))
            {
                transform.DOLocalMove(new Vector3(number % 4 * 156, (-number / 4) * 156, 0), 0.5f, false);
            }
        }
    }
}
