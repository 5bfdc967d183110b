// Stand-in for the AudioController sound plug-in: prints what plays and at what category volume.
// Sounds named BGM_* and music belong to the "BGM" category, the rest to "SFX".
using System;
using System.Collections.Generic;
using System.Globalization;

public static class AudioController
{
    private static readonly Dictionary<string, float> _categoryVolumes = new Dictionary<string, float>();

    public static void Play(string inAudioID)
    {
        Print("play", inAudioID, inAudioID.StartsWith("BGM_") ? "BGM" : "SFX");
    }

    public static void PlayMusic(string inAudioID)
    {
        Print("music", inAudioID, "BGM");
    }

    public static void SetCategoryVolume(string inCategory, float inVolume)
    {
        _categoryVolumes[inCategory] = inVolume;
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "AudioController: {0} volume {1}", inCategory, inVolume));
    }

    private static void Print(string inWhat, string inAudioID, string inCategory)
    {
        float tempVolume = _categoryVolumes.TryGetValue(inCategory, out float tempSet) ? tempSet : 1f;
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "AudioController: {0} {1} ({2} volume {3})", inWhat, inAudioID, inCategory, tempVolume));
    }
}
