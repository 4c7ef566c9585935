/*
 * Tests drive the "Update" scene against a local HTTP server from Serve, which answers
 * "/version.txt" with one string and every other path with another, and publishes its address
 * through the UPDATE_SERVER environment variable. The first test checks the scene outcome when the
 * served version matches, when it is newer, and when nothing is listening. The second checks which
 * URL gets opened and whether the app quits on download or give-up. Each server is disposed before
 * the next one starts.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class UpdateTests : GameTest
{
    [Fact]
    public void VersionCheckGoesToLoginWhenLatestOffersUpdateWhenNotAndLogsAndGoesToLoginWhenServerDown()
    {
        using (Serve("1.0.0", ""))
        {
            SceneManager.LoadScene("Update");
            Text result = Find<Text>("Versionresult");
            Frames(3);
            Assert.Equal("当前版本已经是最新版本", result.text);
            Assert.Equal("Login", SceneManager.GetActiveScene().name);
        }
        using (Serve("1.0.1", ""))
        {
            SceneManager.LoadScene("Update");
            Frames(3);
            Assert.True(Find("NewVersion_UI").activeSelf);
            Assert.Equal("Update", SceneManager.GetActiveScene().name);
        }
        // Starting and then closing a server leaves UPDATE_SERVER pointing at a port with no
        // listener, so the scene's version request fails.
        Serve("1.0.0", "").Close();
        SceneManager.LoadScene("Update");
        Text down = Find<Text>("Versionresult");
        Assert.Contains("Error: ", LoggedFrames(3));
        Assert.Equal("", down.text);
        Assert.Equal("Login", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DownloadOpensTapTapPageOrApkUrlOfTheUpdateServerAndQuitsAndGiveupQuits()
    {
        using (Serve("1.0.1", "http://127.0.0.1/game-1.0.1.apk"))
        {
            SceneManager.LoadScene("Update");
            Frames(3);
            UpdateVersionManager manager = Find<UpdateVersionManager>("UpdateVersionManager");
            Application.installerName = "com.taptap";
            manager.DonlowdNewestVersion();
            Frames(3);
            Assert.Equal(new[] { Find<taptap>("UpdateVersionManager").GamePageURL }, Application.OpenedURLs);
            Assert.False(Application.QuitCalled);

            Application.installerName = "";
            manager.DonlowdNewestVersion();
            Frames(3);
            // Index 1 is used because the first download call above recorded the game page URL at
            // index 0.
            Assert.Equal("http://127.0.0.1/game-1.0.1.apk", Application.OpenedURLs[1]);
            Assert.True(Application.QuitCalled);
        }
        Engine.Reset();
        using (Serve("1.0.1", "https://www.example.com/game-1.0.1.apk"))
        {
            SceneManager.LoadScene("Update");
            Frames(3);
            Find<UpdateVersionManager>("UpdateVersionManager").DonlowdNewestVersion();
            Frames(3);
            // Only the apk URL's host differs from the first block, so opening and quitting here
            // depend on that host.
            Assert.Empty(Application.OpenedURLs);
            Assert.False(Application.QuitCalled);
        }
        SceneManager.LoadScene("Update");
        Find<UpdateVersionManager>("UpdateVersionManager").Giveup();
        Assert.True(Application.QuitCalled);
    }

    /// <summary>
    /// Serves version.txt and apk.txt on a free local port and points the "Update" scene at it.
    /// </summary>
    static HttpListener Serve(string version, string apk)
    {
        // Binding to port 0 lets the operating system choose a free port; the probe is stopped so
        // HttpListener can bind that same port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        // HttpListener prefixes must end with "/", so the trailing slash is required.
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        HttpListener server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        Environment.SetEnvironmentVariable("UPDATE_SERVER", url);
        Task.Run(() =>
        {
            while (server.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // GetContext blocks until a request arrives and throws once the listener is
                    // closed, which ends this background loop.
                    context = server.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                // Any path other than "/version.txt", such as "/apk.txt", receives the apk string.
                byte[] body = Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath == "/version.txt" ? version : apk);
                context.Response.OutputStream.Write(body, 0, body.Length);
                // Closing the response sends it, so the client can finish reading the body.
                context.Response.Close();
            }
        });
        return server;
    }
}
