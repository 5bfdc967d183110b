// Stand-in for the Toast Gamebase login service: no account service is reached. Initialize answers
// a launching info whose server address is the setting GAMEBASE_SERVER_ADDRESS (the ranking server
// stand-in on this machine, http://localhost:5080 when unset); Login answers the user ID from the
// setting GAMEBASE_USER_ID (player1 when unset) and a token made from it. GAMEBASE_INIT_FAIL=1 or
// GAMEBASE_LOGIN_FAIL=1 makes that call fail.
using System;

namespace Toast.Gamebase
{
    public enum GamebaseNetworkType { TYPE_NOT, TYPE_MOBILE, TYPE_WIFI }

    public class GamebaseError
    {
        public int code;
        public string message;
    }

    public class GamebaseResponse
    {
        public class Launching
        {
            public class LaunchingInfo
            {
                public LaunchingData launching = new LaunchingData();

                public class LaunchingData { public AppData app = new AppData(); }
                public class AppData { public AccessInfoData accessInfo = new AccessInfoData(); }
                public class AccessInfoData { public string serverAddress; }
            }
        }

        public class Auth
        {
            public class AuthToken
            {
                public string accessToken;
            }
        }
    }

    public static class Gamebase
    {
        private static string _userID = null;
        private static string _accessToken = null;

        private static string Setting(string inName, string inDefault)
        {
            string tempValue = Environment.GetEnvironmentVariable(inName);
            return string.IsNullOrEmpty(tempValue) ? inDefault : tempValue;
        }

        public static bool IsSuccess(GamebaseError inError) { return inError == null; }

        public static void Initialize(Action<GamebaseResponse.Launching.LaunchingInfo, GamebaseError> inCallback)
        {
            if (Setting("GAMEBASE_INIT_FAIL", "0") == "1")
            {
                Console.WriteLine("Gamebase: initialize failed");
                inCallback(null, new GamebaseError { code = 1, message = "initialize failed" });
                return;
            }

            GamebaseResponse.Launching.LaunchingInfo tempInfo = new GamebaseResponse.Launching.LaunchingInfo();
            tempInfo.launching.app.accessInfo.serverAddress = Setting("GAMEBASE_SERVER_ADDRESS", "http://localhost:5080");
            Console.WriteLine("Gamebase: initialized, server " + tempInfo.launching.app.accessInfo.serverAddress);
            inCallback(tempInfo, null);
        }

        /// <summary>
        /// The provider name is only printed here, whereas the real Gamebase Login signs in through
        /// that identity provider.
        /// </summary>
        public static void Login(string inProviderName, Action<GamebaseResponse.Auth.AuthToken, GamebaseError> inCallback)
        {
            if (Setting("GAMEBASE_LOGIN_FAIL", "0") == "1")
            {
                Console.WriteLine("Gamebase: login (" + inProviderName + ") failed");
                inCallback(null, new GamebaseError { code = 2, message = "login failed" });
                return;
            }

            _userID = Setting("GAMEBASE_USER_ID", "player1");
            _accessToken = "token-" + _userID;
            Console.WriteLine("Gamebase: logged in (" + inProviderName + ") as " + _userID);
            inCallback(new GamebaseResponse.Auth.AuthToken { accessToken = _accessToken }, null);
        }

        public static string GetAccessToken() { return _accessToken; }
        public static string GetUserID() { return _userID; }

        public static class Network
        {
            /// <summary>
            /// Always reports Wi-Fi here, whatever the connection; the real Gamebase reports the
            /// current network type.
            /// </summary>
            public static GamebaseNetworkType GetNetworkType() { return GamebaseNetworkType.TYPE_WIFI; }
        }
    }
}

namespace Toast.Gamebase.LitJson
{
}
