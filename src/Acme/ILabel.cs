/*
 * Text label contract: installed on a GameObject, with read-write text.
 */
using UnityEngine;

namespace Acme
{
    public interface ILabel
    {
        void Install(GameObject gameObject);    
        
        string Text { get; set; }
    }
}
