using UnityEngine;

/// <summary>
/// Base for a manager that lives once in the scene: Instance is the one in the scene, or a new one
/// on its own object when there is none yet.
/// </summary>
public class MBSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return _instance;
        }
    }
}
