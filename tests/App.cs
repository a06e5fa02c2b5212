using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

/// <summary>The example's scene against the replacement server, started once in this process.</summary>
public static class App
{
    static readonly string apiUrl = StartServer();
    public static readonly string QrPicture = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../example/table-qr.png"));

    static string StartServer()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return RestaurantServer.Start("http://127.0.0.1:" + port);
    }

    /// <summary>A fresh data folder and scene, as the example starts them, and a few frames.</summary>
    public static serverResponse Start(string webcamImage = null, Action before = null)
    {
        Environment.SetEnvironmentVariable("API_URL", apiUrl);
        Environment.SetEnvironmentVariable("WEBCAM_IMAGE", webcamImage);
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        before?.Invoke();
        Engine.Load(SceneBuilder.Build);
        Engine.Frames(3);
        return Manager;
    }

    /// <summary>Starts as the scene does after a scan of this table, and waits out the loading bar.</summary>
    public static serverResponse LoadTable(string uuid)
    {
        var sr = Start(before: () =>
        {
            new LocalDataService("goar2.db").CreateTable(new TableLocal { uuid = uuid });
            PlayerPrefs.SetString("qrscanned", "1");
        });
        Engine.Frames(120);
        return sr;
    }

    public static serverResponse Manager => Program.Find("Manager").GetComponent<serverResponse>();
    public static FoodController Food => Program.Find("Manager").GetComponent<FoodController>();

    /// <summary>Runs the example's commands, one a line; gives what they print.</summary>
    public static string Run(params string[] commands) => string.Concat(commands.Select(Program.Run));

    /// <summary>A file of the server's data.</summary>
    public static string Data(string uuid) => Path.Combine(AppContext.BaseDirectory, "data", "files", uuid);

    public static string Text(string path) => Program.Find(path).GetComponent<UnityEngine.UI.Text>().text;
}
