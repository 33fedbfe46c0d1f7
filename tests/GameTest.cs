using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a new scene built as the example builds it, with no saved PlayerPrefs and a
/// new DataManager, against the game server stand-in on a free loopback port.
/// </summary>
public abstract class GameTest
{
    protected static readonly string serverUrl = "http://127.0.0.1:" + StartServer();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Restart();
    }

    /// <summary>
    /// A new scene and DataManager; PlayerPrefs stay, as over a restart of the game.
    /// </summary>
    protected static void Restart()
    {
        Host.Clear();
        typeof(Singleton<DataManager>).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Scene.Build(serverUrl);
        Host.Frame();
    }

    protected static DataManager Data => Singleton<DataManager>.Instance;

    protected static T Find<T>(string path) where T : Component => GameObject.Find(path).GetComponent<T>();

    protected static string Text(string path) => Find<UILabel>(path).text;

    protected static bool IsOpen(string popup) => GameObject.Find($"/UI Root/Popup/{popup}/Popup").activeSelf;

    protected static void Click(string path, string method, object value = null)
    {
        GameObject.Find(path).SendMessage(method, value);
        Host.Frame();
    }

    protected static void FramesUntil(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            Host.Frame();
            Thread.Sleep(5);
        }
        Assert.True(done());
    }

    protected static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static int StartServer()
    {
        int port = FreePort();
        GameServer.Server.Start(port, Path.Combine(AppContext.BaseDirectory, "players.json"));
        return port;
    }
}
