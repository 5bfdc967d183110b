/*
 * Shakes a camera for a set time by moving its local position every LateUpdate, then snaps it back
 * to the position captured in Awake. StartCameraShake sets the strength and duration and arms the
 * shake. LateUpdate then adds a random offset inside a sphere of radius _shakeAmount and counts
 * the time down by the frame's delta time.
 */
using UnityEngine;

public class cCameraShake : cMonoBehaviourBase
{
    [Space(5.0f)]
    [Header("--- Property ---")]
    [SerializeField] private Camera _camera = null;
    
    float _shakeTime = 0.0f;

    bool m_IsStartShake = false;
    float _shakeAmount = 1.0f;
    float _decreaseFactor = 1.0f;

    Vector3 m_OriginalPos = Vector3.zero;

    protected override void Awake()
    {
        base.Awake();
        // Captured once, so the end of every shake restores this position rather than wherever the
        // camera was when the shake started.
        m_OriginalPos = _camera.transform.localPosition;
    }
    
    /// <summary>
    /// <param name="shakeAmount"> 흔드는 정도 </param>
    /// <param name="shakeTime"> 진행 시간 </param>
    /// </summary>
    public void StartCameraShake( float inShakeAmount, float inShakeTime = 0.2f )
    {
        if(_camera == null) return;

        _shakeAmount = inShakeAmount;
        _shakeTime = inShakeTime;
        m_IsStartShake = true;
    }

    private float GetDeltaTime()
    {
        return Time.deltaTime;
    }

    void UpdateShakePosition()
    {
        // The offset is added to the current position, not to the original one, so it builds up
        // over the frames until the reset.
        Vector3 shakePos = _camera.transform.localPosition + ( Random.insideUnitSphere * _shakeAmount );
        _camera.transform.localPosition = shakePos;
    }
    
    void LateUpdate()
    {
        if(m_IsStartShake == false) return;
        
        if(_camera == null) return;
        
        if(_shakeTime > 0)
        {
            UpdateShakePosition();
            // With the default 0.2 s at 60 fps, this runs about 12 frames before the else branch
            // restores the position.
            _shakeTime -= GetDeltaTime() * _decreaseFactor;
        }
        else
        {
            _shakeTime = 0.0f;
            m_IsStartShake = false;
            _camera.transform.localPosition = m_OriginalPos;
        }
    }
}
