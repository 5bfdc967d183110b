using UnityEngine;

/// <summary>
/// The game's clock, read once a frame from Unity's.
/// </summary>
public static class cTime
{
    private static float _deltaTime = 0f;
    public static float DeltaTime { get { return _deltaTime; } }

    public static void Initialize()
    {
        _deltaTime = 0f;
    }

    public static void Update()
    {
        _deltaTime = Time.deltaTime;
    }

    public static void FixedUpdate()
    {
    }
}
