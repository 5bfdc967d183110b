using System;
using UnityEngine;



/// <summary>
/// 상속되는 옵젝의 상태
/// </summary>
/// <typeparam name="T"> 상속되는 옵젝의 타입 </typeparam>
public abstract class cState<T>
{
    protected readonly T _parent = default(T);
    protected Action _endEventCallback = null;

    public abstract void OnEnter();
    public abstract void OnExit();

    public cState(T inParent)
    {
        _parent = inParent;
        _endEventCallback = null;
    }

    public virtual void OnUpdate() {}
    public virtual void OnFixedUpdate() {}
    public virtual void OnDestroy() {}

	/// <summary>
    /// 한 프레임이 끝나고 상태가 바뀌기 전 호출
    /// </summary>
    public void SetEndEventCallback(Action inEndEventCallback)
    {
        _endEventCallback = inEndEventCallback;
    }
    
    /// <summary>
    /// 콜백 호출
    /// </summary>
    public void ExcuteEndEvent()
    {
        if(_endEventCallback == null) return;

        _endEventCallback();
        _endEventCallback = null;
    }
}



/// <summary>
/// 상속되는 옵젝의 상태 머신
/// </summary>
public class cStateMachine<T> where T : class
{
    protected readonly T _parent = null;    /// 상속되는 옵젝 참조

    private cState<T> _curState = null;     /// 현재 상태
    private int _curKey = default(int);     /// 현재 상태의 Key
    private int _prevKey = default(int);    /// 이전 상태의 Key

    /// 옵젝이 갖고 있는 상태 목록들
    protected cState<T>[] _stateArray = null;

    /// 상태 초기화가 되었는지 여부
    private bool _isInit = false;
    
    public cStateMachine(T inParent)
    {
        _parent = inParent;
        _isInit = false;
    }

    public void Destroy()
    {
        if(_curState != null)
        {
            _curState.ExcuteEndEvent();
            _curState.OnDestroy();
        }
        _curState = null;
        // Throws if no state array was set. The machine cannot be used after Destroy.
        System.Array.Clear(_stateArray, 0, _stateArray.Length);
        _stateArray = null;
    }

    /// <summary>
    /// 상태 변경 함수
    /// </summary>
    /// <param name="key"> 변경할("바뀔") 옵젝의 상태 key </param>
    /// <param name="inEndEventCallback"> 상태 머신 끝나는 시점에서의 이벤트 설정할 콜백 </param>
    public void ChangeState( int inKey, Action inEndEventCallback = null )
    {
        int currentKey = _curKey;

        /// 1. 초기 설정 상태면 스킵
        if(_isInit == false)
        {
            _isInit = true;
            _prevKey = currentKey;
            _curState = _stateArray[inKey];
            _curKey = inKey;
            _curState.SetEndEventCallback(inEndEventCallback);
            _curState.OnEnter();
        }
        /// 2. InitState에서 변경하려는 상태가 같으면 스킵
        else if(inKey == currentKey)
        {
            // Asking for the current state does nothing, and the new end callback is dropped.
            return;
        }
        /// 3. 현재 상태와 변경하려는 상태 변경
        else
        {
            if(_curState != null)
            {
                // The end callback runs before OnExit, and it is cleared so it runs only once.
                _curState.ExcuteEndEvent();
                _curState.OnExit();
            }

            _prevKey = currentKey;
            _curState = _stateArray[inKey];
            _curKey = inKey;
            _curState.SetEndEventCallback(inEndEventCallback);
            _curState.OnEnter();
        }
    }

    /// <summary>
    /// 현재 상태의 Update를 실행시키는 루틴
    /// </summary>
    public void Update()
    {
        if(_curState == null) return;

        _curState.OnUpdate();
    }

    /// <summary>
    /// 현재 상태의 FixedUpdate를 실행시키는 루틴
    /// </summary>
    public void FixedUpdate()
    {
        if(_curState == null) return;

        _curState.OnFixedUpdate();
    }

    
    /// <summary>
    /// 현재 상태를 리턴
    /// </summary>
    public cState<T> GetCurState()
    { 
        return _curState;
    }
    
    /// <summary>
    /// 현재 상태의 키를 리턴
    /// </summary>
    public int GetCurStateKey()
    { 
        return _curKey;
    }
    
    /// <summary>
    /// 이전 상태의 키를 리턴
    /// </summary>
    public int GetPrevStateKey()
    {
        return _prevKey;
    }
}
