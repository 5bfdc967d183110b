// Stand-in for Unity's engine services as the game's scripts call them: Time, Screen, Input,
// Debug, Application, Resources, assets (TextAsset, Sprite, Texture2D), PlayerPrefs, and a plain
// 2D hit test for Camera, Physics, BoxCollider and LayerMask. There is no renderer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    /// The example sets the screen size.
    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public enum KeyCode { None, Escape }

    /// The example sets button 0 and the Escape key frame by frame.
    public static class Input
    {
        private static bool _isDown, _isHeld, _isUp, _isEscape;

        public static Vector3 mousePosition { get; private set; }

        public static void SetFrame(Vector3 inPosition, bool inIsDown, bool inIsHeld, bool inIsUp, bool inIsEscape)
        {
            mousePosition = inPosition;
            _isDown = inIsDown;
            _isHeld = inIsHeld;
            _isUp = inIsUp;
            _isEscape = inIsEscape;
        }

        public static bool GetMouseButtonDown(int inButton) { return inButton == 0 && _isDown; }
        public static bool GetMouseButton(int inButton) { return inButton == 0 && _isHeld; }
        public static bool GetMouseButtonUp(int inButton) { return inButton == 0 && _isUp; }
        public static bool GetKeyDown(KeyCode inKey) { return inKey == KeyCode.Escape && _isEscape; }
    }

    public static class Debug
    {
        public static void Log(object inMessage) { Console.WriteLine(inMessage); }
    }

    public static class Application
    {
        /// Raised by Quit; the example ends its loop on it.
        public static event Action quitting;

        /// Setting GAME_DATA_PATH, else SaveData under the working folder.
        public static string persistentDataPath
        {
            get
            {
                string tempPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(tempPath)) tempPath = Path.Combine(Environment.CurrentDirectory, "SaveData");
                Directory.CreateDirectory(tempPath);
                return tempPath;
            }
        }

        public static void OpenURL(string inUrl) { Console.WriteLine("Application.OpenURL: " + inUrl); }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            if (quitting != null) quitting();
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object { }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }

        public Texture2D(int inWidth, int inHeight, TextureFormat inFormat, bool inMipChain)
        {
            width = inWidth;
            height = inHeight;
        }

        public void ReadPixels(Rect inSource, int inDestX, int inDestY) { }
        public void Apply() { }
    }

    /// Reads Resources/ beside the program: .txt as a TextAsset, .png as a Sprite.
    public static class Resources
    {
        public static Object Load(string inPath)
        {
            string tempPath = Path.Combine(AppContext.BaseDirectory, "Resources", inPath.Replace('\\', '/'));
            string tempName = Path.GetFileName(tempPath);
            if (File.Exists(tempPath + ".txt")) return new TextAsset { name = tempName, text = File.ReadAllText(tempPath + ".txt") };
            if (File.Exists(tempPath + ".png")) return new Sprite { name = tempName };
            return null;
        }

        public static T Load<T>(string inPath) where T : Object { return Load(inPath) as T; }
    }

    /// Kept in PlayerPrefs.json under persistentDataPath, written on each change.
    public static class PlayerPrefs
    {
        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, string> Read()
        {
            if (!File.Exists(FilePath)) return new Dictionary<string, string>();
            return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath));
        }

        public static string GetString(string inKey, string inDefault = "")
        {
            return Read().TryGetValue(inKey, out string tempValue) ? tempValue : inDefault;
        }

        public static void SetString(string inKey, string inValue)
        {
            Dictionary<string, string> tempPrefs = Read();
            tempPrefs[inKey] = inValue;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(tempPrefs));
        }

        public static void Save() { }
    }

    public class Camera : Behaviour
    {
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        /// An orthographic UI camera: one world unit a pixel, the screen's centre at the camera.
        public Ray ScreenPointToRay(Vector3 inScreenPoint)
        {
            return new Ray(transform.position + new Vector3(inScreenPoint.x - Screen.width / 2f, inScreenPoint.y - Screen.height / 2f, 0f));
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
    }

    public static class LayerMask
    {
        public static int NameToLayer(string inLayerName)
        {
            switch (inLayerName)
            {
                case "Default": return 0;
                case "UI": return 5;
                default: return -1;
            }
        }
    }

    public static class Physics
    {
        /// A hit test in the screen's plane against active, enabled box colliders on the mask's layers.
        public static bool Raycast(Ray inRay, float inMaxDistance, int inLayerMask)
        {
            foreach (BoxCollider tempCollider in Engine.FindAll<BoxCollider>())
            {
                if (!tempCollider.enabled || !tempCollider.gameObject.activeInHierarchy) continue;
                if ((inLayerMask & (1 << tempCollider.gameObject.layer)) == 0) continue;
                Vector3 tempCenter = tempCollider.transform.position + tempCollider.center;
                if (Math.Abs(inRay.origin.x - tempCenter.x) <= tempCollider.size.x / 2f && Math.Abs(inRay.origin.y - tempCenter.y) <= tempCollider.size.y / 2f) return true;
            }
            return false;
        }
    }
}
