using UnityEngine;

/// <summary>
/// Base of the game's behaviours: caches its GameObject and Transform in Awake.
/// </summary>
public class cMonoBehaviourBase : MonoBehaviour
{
    protected GameObject _gameObject = null;
    protected Transform _transform = null;

    public GameObject GameObject { get { return _gameObject; } }
    public Transform Transform { get { return _transform; } }

    #region UnityFunction
    protected virtual void Awake()
    {
        _gameObject = gameObject;
        _transform = transform;
    }

    protected virtual void OnDestroy()
    {
    }
    #endregion UnityFunction

    public void SetActive(bool inIsActive)
    {
        _gameObject.SetActive(inIsActive);
    }

    public bool IsActive()
    {
        return _gameObject.activeSelf;
    }
}
