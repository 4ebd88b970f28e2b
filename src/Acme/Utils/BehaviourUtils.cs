/*
 * Finds or creates a component of a given type. InstantiateIfNotExists searches the loaded scenes
 * and, if it finds none, adds the component to a new GameObject under the given root.
 * GetOrAddComponentTo works on a GameObject that it finds or creates by name.
 */
using UnityEngine;

namespace Acme.Utils
{
  public class BehaviourUtils
  {

    public static T InstantiateIfNotExists<T> (Transform root) where T : MonoBehaviour
    {
      // FindObjectOfType returns only active objects, so an inactive one leads to a new instance
      // being created.
      T instance = Object.FindObjectOfType<T>();

      if (instance == null)
      {
        var gameObject = new GameObject();
        gameObject.transform.SetParent(root);
        return gameObject.AddComponent<T>();
      }

      return instance;
    }

    public static T InstantiateIfNotExists<T>(Transform root, string name) where T : MonoBehaviour
    {
        T instance = Object.FindObjectOfType<T>();

        if (instance == null)
        {
            var gameObject = new GameObject();
            if (!string.IsNullOrEmpty(name))
                gameObject.name = name;
            gameObject.transform.SetParent(root);
            return gameObject.AddComponent<T>();
        }

        // An existing instance is renamed as well, not only a newly created one.
        if (!string.IsNullOrEmpty(name))
        {
            instance.gameObject.name = name;       
        }


        return instance;
    }

    public static T GetOrAddComponentTo<T> (string rootName) where T : MonoBehaviour
    {
      // GameObject.Find also skips inactive objects, and a new root is created at the top level of
      // the scene.
      var root = GameObject.Find (rootName);
      if (root == null) {
        root = new GameObject ();
        root.name = rootName;
      }

      T component = root.GetComponent<T> ();

      if (component == null) {
        component = root.AddComponent<T> ();
      }

      return component;
    }

  }
}
