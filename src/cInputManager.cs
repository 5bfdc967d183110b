using System;
using UnityEngine;

/// <summary>
/// Turns mouse button 0 (a touch) and the back key into events, once a frame.
/// </summary>
public class cInputManager : cSingleton<cInputManager>
{
    public Action<Vector3> OnTouchBegin = null;
    public Action<Vector3> OnTouchDrag = null;
    public Action<Vector3> OnTouchEnd = null;
    public Action OnEscapeEvent = null;

    public void Initialize()
    {
    }

    public void LateUpdate()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (OnTouchBegin != null) OnTouchBegin(Input.mousePosition);
        }
        else if (Input.GetMouseButton(0))
        {
            if (OnTouchDrag != null) OnTouchDrag(Input.mousePosition);
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (OnTouchEnd != null) OnTouchEnd(Input.mousePosition);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (OnEscapeEvent != null) OnEscapeEvent();
        }
    }

    public void Destroy()
    {
        OnTouchBegin = null;
        OnTouchDrag = null;
        OnTouchEnd = null;
        OnEscapeEvent = null;
    }
}
