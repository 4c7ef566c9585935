using System;
using System.IO;
using GameAnalyticsSDK;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine, room server and data folder, with the example's scenes.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Engine.Reset();
        PhotonNetwork.Reset();
        GameAnalytics.DesignEvents.Clear();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Application.persistentDataPath);
        Application.version = "1.0.0";
        Application.installerName = "";
        Scenes.Register();
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(Application.persistentDataPath, true);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Runs count frames and returns what they wrote to standard output.
    /// </summary>
    protected static string LoggedFrames(int count)
    {
        TextWriter stdout = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Frames(count);
        Console.SetOut(stdout);
        return log.ToString();
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static NetworkManager LoadLogin()
    {
        SceneManager.LoadScene("Login");
        Engine.Frame();
        return Find<NetworkManager>("NetworkManager");
    }

    /// <summary>
    /// Logs in as name, joins the level's room and loads it; returns the level's UIManager.
    /// </summary>
    protected static UIManager EnterLevel(string level = "森林防火大会", string name = "Alice")
    {
        NetworkManager login = LoadLogin();
        Find<InputField>("Textname").text = name;
        login.Connect();
        Frames(2);
        PhotonNetwork.JoinOrCreateRoom(level);
        SceneManager.LoadScene(level);
        Frames(2);
        return Find<UIManager>("GameManager");
    }

    protected static void Enter(PlayerController player, string fixture)
    {
        Engine.TriggerEnter(player.GetComponent<PolygonCollider2D>(), Find<Collider2D>(fixture));
    }

    protected static void Exit(PlayerController player, string fixture)
    {
        Engine.TriggerExit(player.GetComponent<PolygonCollider2D>(), Find<Collider2D>(fixture));
    }

    /// <summary>
    /// One finger on the screen, lifted the next frame, then the hook's flight.
    /// </summary>
    protected static void Release(Vector2 position)
    {
        Input.SetTouch(0, position, TouchPhase.Began);
        Frames(1);
        Input.SetTouch(0, position, TouchPhase.Ended);
        Frames(15);
    }
}
