using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads from Resources once per path; Destroy clears the cache.
/// </summary>
public static class cResourceManager
{
    private static Dictionary<string, Object> _resourceDic = null;

    public static void Initialize()
    {
        if (_resourceDic == null)
        {
            _resourceDic = new Dictionary<string, Object>();
        }
    }

    public static T Load<T>(string inPath) where T : Object
    {
        Object tempResource = null;
        if (!_resourceDic.TryGetValue(inPath, out tempResource))
        {
            tempResource = Resources.Load<T>(inPath);
            _resourceDic.Add(inPath, tempResource);
        }
        return tempResource as T;
    }

    public static void Destroy()
    {
        if (_resourceDic != null)
        {
            _resourceDic.Clear();
            _resourceDic = null;
        }
    }
}

/// <summary>
/// Sprites under Resources/Sprite.
/// </summary>
public class cSpriteResourceManager : cSingleton<cSpriteResourceManager>
{
    public Sprite GetSprite(string inSpriteName)
    {
        return cResourceManager.Load<Sprite>("Sprite/" + inSpriteName);
    }
}

public class cEffectManager : cSingleton<cEffectManager>
{
    public void Initialize()
    {
    }

    public void Destroy()
    {
    }
}
