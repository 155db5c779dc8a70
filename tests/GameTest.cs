// Each test starts the host on a fresh save folder: the menu scene, the bundled database, no coins.
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected readonly string save = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        (typeof(DatabaseManager).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null) as DatabaseManager)?.Destroy();
        AssetManager.ReleaseAllAsset();
        Application.platform = RuntimePlatform.Android;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Screen.width = 1280;
        Screen.height = 720;
        Host.Start(save);
    }

    protected static string Run(params string[] commands) => string.Concat(commands.Select(Host.Run));

    protected static T Find<T>(string path) => GameObject.Find(path).GetComponent<T>();

    /// <summary>Chooses the saved battle ship in the shop and plays level 1.</summary>
    protected static UIPlayWindow ToBattle()
    {
        Run("shop", "battleship", "wait 1.2", "play 1");
        return UIPlay.Instance.ui;
    }
}
