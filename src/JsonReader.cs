/*
 * Loads a Resources text asset, decrypts it with AES-256 and maps entries of the first top-level
 * JSON element to T. The list overload appends every entry to the caller's list. The single
 * overload overwrites the ref value with entry zero. Both return unchanged on an empty path or a
 * null target.
 */
using System.Collections.Generic;
using UnityEngine;
using Security;
using LitJson;

public class JsonReader
{
    public static void LoadTable<T>(string filePath, ref List<T> tableList)
    {
        if (string.IsNullOrEmpty(filePath))
            return;

        if (tableList == null)
            return;

        TextAsset tempTextAsset = Resources.Load(filePath) as TextAsset;
        string tempText = cAES.AESDecrypt256(tempTextAsset.text, "AES_KEY_PLACEHOLDER_32_BYTES_000");

        JsonData tempJsonData = JsonMapper.ToObject(tempText);
        JsonData tempJD = tempJsonData[0];

        for (int i = 0; i < tempJD.Count; i++)
        {
            // Each entry is serialized back to JSON text so that JsonMapper can map it to T.
            tableList.Add(JsonMapper.ToObject<T>(tempJD[i].ToJson()));
        }
    }

    public static void LoadTable<T>(string filePath, ref T excelData)
    {
        if (string.IsNullOrEmpty(filePath))
            return;

        if (excelData == null)
            return;

        TextAsset tempTextAsset = Resources.Load(filePath) as TextAsset;
        string tempText = cAES.AESDecrypt256(tempTextAsset.text, "AES_KEY_PLACEHOLDER_32_BYTES_000");

        JsonData tempJsonData = JsonMapper.ToObject(tempText);
        JsonData tempJD = tempJsonData[0];
        excelData = JsonMapper.ToObject<T>(tempJD[0].ToJson());
    }
}
