using UnityEngine;

/// <summary>
/// The scene's component of type T.
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance
    {
        get
        {
            return FindObjectOfType<T>();
        }
    }
}
