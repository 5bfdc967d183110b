using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the part of Unity's player: builds the scene, runs frames, and turns typed commands into
/// touches, button clicks and the back key. Show prints what the screen shows.
/// </summary>
public class cExamplePlayer
{
    public const float FRAME_TIME = 1f / 30f;

    public bool IsQuit { get; private set; }

    public cExamplePlayer(int inScreenWidth, int inScreenHeight)
    {
        Screen.width = inScreenWidth;
        Screen.height = inScreenHeight;
        Application.quitting += OnQuit;
        cExampleScene.Build();
        RunFrame();
    }

    private void OnQuit() { IsQuit = true; }

    /// <summary>
    /// Ends the run: every object is destroyed, as when the application closes.
    /// </summary>
    public void Close()
    {
        Application.quitting -= OnQuit;
        Engine.UnloadAll();
    }

    public void RunFrame()
    {
        Engine.RunFrame(FRAME_TIME);
        Input.SetFrame(Input.mousePosition, false, false, false, false);
    }

    public void Wait(float inSeconds)
    {
        for (float tempTime = 0f; tempTime < inSeconds && !IsQuit; tempTime += FRAME_TIME) RunFrame();
    }

    public void Execute(string inLine)
    {
        string[] tempWords = inLine.Trim().Split(' ', 2);
        string tempRest = tempWords.Length > 1 ? tempWords[1] : string.Empty;
        switch (tempWords[0])
        {
            case "": break;
            case "show": Console.Write(Show()); break;
            case "click": Click(tempRest); RunFrame(); break;
            case "input":
                UIInput tempInput = Engine.FindAll<UIInput>().FirstOrDefault(i => i.gameObject.activeInHierarchy);
                if (tempInput != null) tempInput.value = tempRest;
                break;
            case "touch": Touch(tempRest, true, true, false); break;
            case "drag": Touch(tempRest, false, true, false); break;
            case "release": Touch(tempRest, false, false, true); break;
            case "back":
                Input.SetFrame(Input.mousePosition, false, false, false, true);
                RunFrame();
                break;
            case "wait": Wait(float.Parse(tempRest, CultureInfo.InvariantCulture)); break;
            case "pause": Engine.SendMessageToAll("OnApplicationPause", true); RunFrame(); break;
            case "resume": Engine.SendMessageToAll("OnApplicationPause", false); RunFrame(); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("unknown command: " + inLine); break;
        }
    }

    private void Touch(string inPoint, bool inIsDown, bool inIsHeld, bool inIsUp)
    {
        float[] tempXY = inPoint.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        Input.SetFrame(new Vector3(tempXY[0], tempXY[1], 0f), inIsDown, inIsHeld, inIsUp, false);
        RunFrame();
    }

    /// <summary>
    /// "Type[n] Method": the n-th active component of that type (0 when left out), as an NGUI
    /// button calls its public method.
    /// </summary>
    private void Click(string inTarget)
    {
        string[] tempWords = inTarget.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string tempType = tempWords[0];
        int tempIndex = 0;
        int tempBracket = tempType.IndexOf('[');
        if (tempBracket >= 0)
        {
            tempIndex = int.Parse(tempType.Substring(tempBracket + 1).TrimEnd(']'));
            tempType = tempType.Substring(0, tempBracket);
        }

        MonoBehaviour tempTarget = Engine.FindAll<MonoBehaviour>().Where(b => b.GetType().Name == tempType && b.gameObject.activeInHierarchy).ElementAtOrDefault(tempIndex);
        MethodInfo tempMethod = tempTarget == null || tempWords.Length < 2 ? null : tempTarget.GetType().GetMethod(tempWords[1], BindingFlags.Instance | BindingFlags.Public, Type.EmptyTypes);
        if (tempMethod == null)
        {
            Console.WriteLine("no active " + inTarget);
            return;
        }
        tempMethod.Invoke(tempTarget, null);
    }

    /// <summary>
    /// Each active panel with its active widgets: label text, 2D sprite, input and progress values, buttons
    /// and plain objects; then the main camera's rect.
    /// </summary>
    public string Show()
    {
        StringBuilder tempBuilder = new StringBuilder();
        foreach (cUIBase tempPanel in Engine.FindAll<cUIBase>())
        {
            if (!tempPanel.gameObject.activeInHierarchy || tempPanel.UI_Key == eUIKey.None) continue;
            tempBuilder.Append('[').Append(tempPanel.UI_Key).Append("]\n");
            ShowChildren(tempPanel.transform, tempBuilder);
        }
        Camera tempCamera = UnityEngine.Object.FindObjectOfType<cCameraAspect>().GetComponent<Camera>();
        tempBuilder.Append("camera rect: ").Append(tempCamera.rect).Append('\n');
        return tempBuilder.ToString();
    }

    private static void ShowChildren(Transform inParent, StringBuilder inBuilder)
    {
        for (int i = 0; i < inParent.childCount; i++)
        {
            GameObject tempObject = inParent.GetChild(i).gameObject;
            if (!tempObject.activeSelf) continue;

            string tempDetail = Detail(tempObject);
            if (tempDetail != null) inBuilder.Append("  ").Append(tempObject.name).Append(tempDetail).Append('\n');
            ShowChildren(tempObject.transform, inBuilder);
        }
    }

    private static string Detail(GameObject inObject)
    {
        UILabel tempLabel = inObject.GetComponent<UILabel>();
        if (tempLabel != null) return ": " + tempLabel.text.Replace("\n", "\\n");
        UI2DSprite tempSprite = inObject.GetComponent<UI2DSprite>();
        if (tempSprite != null) return tempSprite.sprite2D == null ? null : ": sprite " + tempSprite.sprite2D.name;
        UIInput tempInput = inObject.GetComponent<UIInput>();
        if (tempInput != null) return ": " + tempInput.value;
        UIProgressBar tempBar = inObject.GetComponent<UIProgressBar>();
        if (tempBar != null) return ": " + tempBar.value.ToString("0.00", CultureInfo.InvariantCulture);
        UIWidget tempWidget = inObject.GetComponent<UIWidget>();
        if (tempWidget != null) return tempWidget.enabled ? string.Empty : null;
        if (inObject.GetComponent<BoxCollider>() != null)
        {
            Vector3 tempPosition = inObject.transform.position;
            return string.Format(CultureInfo.InvariantCulture, " (button at {0} {1})", tempPosition.x + Screen.width / 2f, tempPosition.y + Screen.height / 2f);
        }
        return inObject.transform.childCount == 0 ? string.Empty : null;
    }
}
