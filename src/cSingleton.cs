using UnityEngine;

/// <summary>
/// Plain singleton, made on first use.
/// </summary>
public class cSingleton<T> where T : class, new()
{
    private static T _instance = null;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}

/// <summary>
/// Behaviour singleton: the scene's T, else a new GameObject holding T.
/// </summary>
public class cMonoSingleton<T> : cMonoBehaviourBase where T : cMonoBehaviourBase
{
    private static T _instance = null;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            if (_instance == null)
            {
                _instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return _instance;
        }
    }
}
