using UnityEngine;

public static class cUnityUtil
{
    /// <summary>
    /// Whether a screen point hits a collider on the named layer, seen through the camera.
    /// </summary>
    public static bool IsScreenToTouch(Camera inCamera, Vector3 inScreenPosition, string inLayerName)
    {
        Ray tempRay = inCamera.ScreenPointToRay(inScreenPosition);
        return Physics.Raycast(tempRay, Mathf.Infinity, 1 << LayerMask.NameToLayer(inLayerName));
    }

    /// <summary>
    /// Reads the whole screen into the texture.
    /// </summary>
    public static void GetScreenShotToTexture(ref Texture2D inTexture)
    {
        inTexture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
        inTexture.Apply();
    }

    /// <summary>
    /// Color from 0-255 components.
    /// </summary>
    public static Color ConvertColor(float inR, float inG, float inB, float inA)
    {
        return new Color(inR / 255f, inG / 255f, inB / 255f, inA / 255f);
    }
}

public static class cGameUtil
{
    /// <summary>
    /// Seconds as "MM:SS".
    /// </summary>
    public static void GetTimeToString_oms(int inSeconds, ref string outText)
    {
        outText = string.Format("{0:00}:{1:00}", inSeconds / 60, inSeconds % 60);
    }
}
