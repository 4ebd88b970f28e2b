/*
 * A scene node holding a string and an ordered list of neighbouring nodes, where neighbours are
 * matched by reference and a neighbour's place in the list serves as its direction.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CompassPoint : MonoBehaviour
{
    [SerializeField]
    private string _character;
    [SerializeField]
    private List<CompassPoint> _neighbours = new List<CompassPoint>();

    public string Character
    {
        get { return _character; }
    }

    /// <summary>
    /// Returns the index of the first list slot holding this point and skips empty slots. For
    /// example, a point in slot 2 gives 2, and a point not in the list gives -1.
    /// </summary>
    public int GetDirection(CompassPoint point)
    {
        for (int i = 0; i < _neighbours.Count; i++)
        {
            if (_neighbours[i] != null && _neighbours[i] == point)
            {
                return i;
            }
        }

        return -1;
    }

    public bool IsNeighbour(CompassPoint point)
    {
        return _neighbours.Any(neighbour => neighbour == point);
    }
}
