/*
 * Gives each MonoBehaviour type one instance, found lazily. The first access searches the scene
 * for a T; if there is none, it creates a GameObject with T added. Later accesses return the
 * cached instance.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));

                if (instance == null)
                {
                    GameObject singletonObj = new GameObject(typeof(T).ToString());
                    instance = singletonObj.AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
