/*
 * Sets up one isolated game run. It sets the environment variables for the save folder, user id
 * and server address, starts GameServer only when asked, captures Console output, then clears
 * static state by reflection before creating cExamplePlayer. Run returns only the text printed
 * during that call, while Restart closes the player and starts again at the current screen size.
 * Dispose closes the player, stops any server, restores the console and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game through the example's player, with its own save folder and captured output.
/// Start again with Restart; the server stand-in runs when asked for.
/// </summary>
public sealed class cTestGame : IDisposable
{
    /// <summary>
    /// A Guid name gives each instance its own folder, which Dispose removes.
    /// </summary>
    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    public cExamplePlayer Player { get; private set; }
    private readonly StringWriter _output = new StringWriter();
    /// <summary>
    /// Holds the original writer so Dispose can restore it after redirection.
    /// </summary>
    private readonly TextWriter _console = Console.Out;
    private GameServer _server = null;

    public cTestGame(int inWidth = 1080, int inHeight = 1920, bool inIsServer = false, string inUserID = "player1")
    {
        // Clears every failure switch that an earlier test may have left set in the process.
        foreach (string tempName in new[] { "GAMEBASE_INIT_FAIL", "GAMEBASE_LOGIN_FAIL", "MOPUB_NO_FILL", "MOPUB_CLOSE_VIDEO_EARLY" }) Environment.SetEnvironmentVariable(tempName, null);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
        Environment.SetEnvironmentVariable("GAMEBASE_USER_ID", inUserID);
        // A free port is picked even without a server, so the address always names localhost.
        Environment.SetEnvironmentVariable("GAMEBASE_SERVER_ADDRESS", "http://localhost:" + FreePort());
        if (inIsServer)
        {
            _server = new GameServer();
            _server.Start(Environment.GetEnvironmentVariable("GAMEBASE_SERVER_ADDRESS"));
        }
        Console.SetOut(_output);
        Start(inWidth, inHeight);
    }

    private static int FreePort()
    {
        // Port 0 makes the OS assign a free port; stopping the listener releases it for
        // GameServer.
        TcpListener tempListener = new TcpListener(IPAddress.Loopback, 0);
        tempListener.Start();
        int tempPort = ((IPEndPoint)tempListener.LocalEndpoint).Port;
        tempListener.Stop();
        return tempPort;
    }

    /// A new process: no singleton, no ad listener and no Facebook init survive.
    private void Start(int inWidth, int inHeight)
    {
        // Matches only types whose direct base is cSingleton<T>, and nulls that base's private
        // static _instance.
        foreach (Type tempType in typeof(cGameScene).Assembly.GetTypes().Where(t => t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(cSingleton<>)))
        {
            tempType.BaseType.GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }
        // Every non-public static field of MoPubManager is set to null.
        foreach (FieldInfo tempField in typeof(MoPubManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) tempField.SetValue(null, null);
        typeof(Facebook.Unity.FB).GetProperty("IsInitialized").SetValue(null, false);
        Player = new cExamplePlayer(inWidth, inHeight);
    }

    public void Restart(string inUserID = null)
    {
        Player.Close();
        _output.GetStringBuilder().Clear();
        if (inUserID != null) Environment.SetEnvironmentVariable("GAMEBASE_USER_ID", inUserID);
        // Reuses the screen size the previous start set up.
        Start(Screen.width, Screen.height);
    }

    /// Runs the commands and gives what they printed; Output holds all that the runs printed.
    public string Run(params string[] inCommands)
    {
        // The buffer length before the commands marks where this call's output begins; Output
        // keeps everything until Restart clears it.
        int tempStart = _output.GetStringBuilder().Length;
        foreach (string tempCommand in inCommands) Player.Execute(tempCommand);
        return _output.ToString().Substring(tempStart);
    }

    public string Show() { return Player.Show(); }
    public string Output { get { return _output.ToString(); } }

    public T UI<T>(eUIKey inKey) where T : cUIBase { return cUIManager_Game.Instance.GetUI<T>(inKey); }
    public static T Field<T>(object inTarget, string inName) { return cExampleScene.GetField<T>(inTarget, inName); }

    /// One kick: a touch off the UI dragged far enough, then released.
    public string Kick() { return Run("touch 540 900", "drag 540 1100", "release 540 1100"); }

    public void Dispose()
    {
        Player.Close();
        if (_server != null) _server.Stop();
        Console.SetOut(_console);
        // Deletes recursively, including any save files the run wrote.
        if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
    }
}
