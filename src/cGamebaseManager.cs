/*
 * Initializes the Gamebase SDK and logs in through the "google" provider, keeping init and login
 * flags, the launching info and the server address. Initialize resets the flags and the retry
 * count. On success it stores the launching info and server address before calling the caller's
 * callback. Login returns true at once when already logged in. Otherwise it stores the access
 * token and user ID in cUserInfoData on success, and retries itself on failure.
 */
using System;
using UnityEngine;
using Toast.Gamebase;
using Toast.Gamebase.LitJson;
using UnityEngine.Networking;

public class cGamebaseManager : cSingleton<cGamebaseManager>
{
	private bool _isInit = false; 					/// 게임 베이스 로드 성공 여부
	private bool _isLogin = false; 					/// 로그인 되어있는지 여부 
	private int _retryCount = 0;					// 재시도 횟수
	private GamebaseResponse.Launching.LaunchingInfo _launchingInfo = null;
	private string _serverAddress = string.Empty;

	public GamebaseNetworkType NetworkType{ get{ return Gamebase.Network.GetNetworkType(); } }
	
	public void Initialize( Action<bool, GamebaseResponse.Launching.LaunchingInfo> inInitCallback )
	{
		_isInit = false;
		_isLogin = false;
		_retryCount = 0;

        Gamebase.Initialize( delegate( GamebaseResponse.Launching.LaunchingInfo inLaunchingInfo, GamebaseError inError )
        {
			/// 1. 초기화 성공했을 경우
			if( Gamebase.IsSuccess( inError ) )
            {
				_isInit = true;
				_launchingInfo = inLaunchingInfo;
				// GetServerAddress returns an empty string until this succeeds.
				_serverAddress = inLaunchingInfo.launching.app.accessInfo.serverAddress;

				if(inInitCallback != null) inInitCallback(true, inLaunchingInfo);
			}
			/// 2. 초기화 실패했을 경우
			else
			{
				_isInit = false;

				if(inInitCallback != null) inInitCallback(false, null);
			}
		});
	}

	public void Login(Action<bool> inCallback)
	{
		if(_isLogin == true)
		{
			if(inCallback != null) inCallback(true);
			return;
		}
		
		string providerType = "google";
		Gamebase.Login( providerType, delegate( GamebaseResponse.Auth.AuthToken inAuthToken, GamebaseError inError )
        {
			/// 1. 로그인 성공했을 경우
			if( Gamebase.IsSuccess( inError ) )
            {
				_isLogin = true;
				cUserInfoData.SetToken(Gamebase.GetAccessToken());
				cUserInfoData.SetUserID(Gamebase.GetUserID());
				if(inCallback != null) inCallback(true);
			}
			/// 2. 로그인 실패했을 경우
			else
			{
				_isLogin = false;

				// The count is reset only in Initialize. After a fresh Initialize, failures at
				// counts 0 to 3 each retry, so the attempt at count 4 is the fifth and last before
				// false is reported. Later calls without a new Initialize get one attempt each.
				if(_retryCount > 3)
				{
					if(inCallback != null) inCallback(false);
					return;
				}

				_retryCount++;
				Login(inCallback);
			}
		});
	}

	///////////////////////////////////////
	public bool IsInit()
	{
		return _isInit;
	}
	
	public bool IsLogin()
	{
		return _isLogin;
	}
	
	public string GetServerAddress()
	{
		return _serverAddress;
	}
	
	public void Destroy()
	{
	}
}
