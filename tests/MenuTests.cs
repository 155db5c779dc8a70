/*
 * Exercises the menu-side services on a freshly started host: asset caching, audio volumes and
 * sources, ads and banner height, the device report over HTTP, the Escape prompt, UI scaling,
 * avatar dragging, background cycling and knots. Each test drives the host with Run commands, then
 * checks component state or the text log those commands return. The report test stands up a local
 * HTTP listener and points the HttpManager at it. Static state such as PlayerPrefs and the audio
 * fields is shared, which is why the assembly runs tests one at a time.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void AssetCacheKeepsAssetsUntilReleased()
    {
        UnityEngine.Object clip = AssetManager.InstantiateObject("Audio/bt");
        // Loading a path twice gives the very same object, so it is cached; after ReleaseAsset the
        // next load is a new object.
        Assert.Same(clip, AssetManager.InstantiateObject("Audio/bt"));
        AssetManager.ReleaseAsset("Audio/bt");
        Assert.NotSame(clip, AssetManager.InstantiateObject("Audio/bt"));
        var parent = new GameObject("parent");
        parent.transform.position = new Vector3(5, 0, 0);
        // The copy is parented, sits at the parent's world position (5,0,0) with identity
        // rotation, and carries the prefab's CameraPosition child.
        GameObject ship = AssetManager.Instantiate("Prefab/Ship/Frigate", parent);
        Assert.Same(parent.transform, ship.transform.parent);
        Assert.Equal(new Vector3(5, 0, 0), ship.transform.position);
        Assert.Equal(Quaternion.identity, ship.transform.rotation);
        Assert.NotNull(ship.transform.FindChild("CameraPosition"));
        Assert.Equal(new Vector3(1, 2, 3), AssetManager.Instantiate("Prefab/Ship/Frigate", new Vector3(1, 2, 3)).transform.position);
        AssetManager.LoadUiAsset();
        // A second LoadUiAsset without a release throws ArgumentException; ReleaseAllAsset makes
        // it loadable again.
        Assert.Throws<ArgumentException>(AssetManager.LoadUiAsset);
        AssetManager.ReleaseAllAsset();
        AssetManager.LoadUiAsset();
    }

    [Fact]
    public void AudioPlaysClipsAtTheSavedVolumes()
    {
        // Opening the shop puts the Main Camera with its music AudioSource into the scene.
        Run("shop");
        PlayerPrefs.SetInt("Music", 1);
        PlayerPrefs.SetInt("Sound", 1);
        AudioManager.InitVolume();
        AudioSource music = Find<AudioSource>("Main Camera");
        Assert.Equal(1f, music.volume);
        AudioManager.Instance.PlayMusic("bg1");
        Assert.True(music.clip.name == "bg1" && music.loop && music.isPlaying);
        AudioManager.Instance.StopMusic();
        Assert.False(music.isPlaying);
        AudioManager.MusicVolume(0.5f);
        Assert.Equal(0.5f, music.volume);
        // An unknown clip name leaves the source with no clip and stopped.
        AudioManager.Instance.PlayMusic("nothing");
        Assert.Null(music.clip);
        Assert.False(music.isPlaying);

        var speaker = new GameObject("speaker");
        // PlayEffects adds an AudioSource to the given object: one-shot, at full saved volume.
        AudioManager.Instance.PlayEffects(speaker, "bt");
        AudioSource effect = speaker.GetComponent<AudioSource>();
        Assert.True(effect.volume == 1 && !effect.loop && effect.clip.name == "bt");
        // The same source is reused, now looping at the requested 0.3.
        AudioManager.Instance.PlaylongEffects(speaker, "shipfire", 0.3f);
        Assert.True(effect.volume == 0.3f && effect.loop);
        PlayerPrefs.SetInt("Sound", 0);
        AudioManager.InitVolume();
        Assert.Equal(0f, effect.volume);
        // With Sound saved as 0, a requested 0.3 still plays at 0.
        AudioManager.Instance.PlayEffects(speaker, "bt", 0.3f);
        Assert.Equal(0f, effect.volume);
        AudioManager.Instance.RemoveSource(speaker);
        // The source is removed only after host time passes, hence the wait.
        Run("wait 0.02");
        Assert.Null(speaker.GetComponent<AudioSource>());
        // Clears the private static music source so StopMusic must cope with none.
        typeof(AudioManager).GetField("m_audioMusic", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        AudioManager.Instance.StopMusic();
    }

    [Fact]
    public void AdsInitialiseShowInterstitialsAndSizeTheBanner()
    {
        ADManger.Instance.Init();
        Assert.True(ADManger.ShowInterstitial());
        string log = Run("wait 0");
        Assert.Contains("log: InitAD", log);
        // Split returns one more piece than there are matches, so 3 pieces means the phrase was
        // logged exactly twice.
        Assert.Equal(3, log.Split("interstitial ad shown").Length);
        Screen.height = 1440;
        ADManger.Show();
        Assert.Equal(50, ADManger.ADHight);
        Application.platform = RuntimePlatform.IPhonePlayer;
        // At height 1440 the banner is 50 on Android and 100 once the platform reads as iPhone.
        Assert.Equal(100, ADManger.ADHight);
        ADManger.Hide();
        Assert.Equal(0, ADManger.ADHight);
    }

    [Fact]
    public async Task WithoutNetworkNoAdsAndTheDeviceReportGoesOnceOverLan()
    {
        // Binding to port 0 lets the OS pick a free port, which is released and then reused for
        // the HTTP listener.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        using var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        // Pending until the report reaches the listener.
        var request = listener.GetContextAsync();
        Find<HttpManager>("HttpManager").strDomain = "http://127.0.0.1:" + port;

        Application.internetReachability = NetworkReachability.NotReachable;
        ADManger.Instance.Init();
        Assert.False(ADManger.ShowInterstitial());
        string log = Run("report", "wait 0.2");
        Assert.DoesNotContain("InitAD", log);
        Assert.DoesNotContain("interstitial ad shown", log);
        // Carrier data, like no network, sends no report; only LAN does.
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Run("report", "wait 0.2");
        Assert.False(request.IsCompleted);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Run("report");
        WaitFor(() => request.IsCompleted);
        HttpListenerContext sent = await request;
        // The report path is the device's unique identifier.
        Assert.Equal("/" + SystemInfo.deviceUniqueIdentifier, sent.Request.Url.AbsolutePath);
        sent.Response.Close();
        FieldInfo login = typeof(HttpManager).GetField("m_BeLogin", BindingFlags.NonPublic | BindingFlags.Static);
        // Waits for the private login flag to clear after the response closes, before checking
        // that no second report goes out.
        WaitFor(() => !(bool)login.GetValue(null));
        request = listener.GetContextAsync();
        Run("report", "wait 0.2");
        Assert.False(request.IsCompleted);
    }

    /// <summary>Lets host frames pass, in real time, until the condition holds, for at most 10 s.</summary>
    private static void WaitFor(Func<bool> condition)
    {
        // 100 tries at 0.1 s give the 10 s cap; the check runs once more so a timeout fails the
        // assert.
        for (int i = 0; i < 100 && !condition(); i++)
            Run("wait 0.1");
        Assert.True(condition());
    }

    [Fact]
    public void EscapeAsksTheCrossPromotionForTheExitPrompt()
    {
        // Pressing Escape logs the cross-promotion exit call.
        Assert.Contains("log: com.jcyggame.crosspromotion.ZYCrossPromotion.showExitCP", Run("key Escape"));
    }

    [Fact]
    public void PadScreensScaleTheUi()
    {
        Run("screen 1024 768");
        // Scaling is set at start, so the host restarts on the same save after each resize: 4:3
        // gives 0.85, 16:9 gives 1.
        Host.Start(save);
        Assert.Equal(Vector3.one * 0.85f, GameObject.Find("UI Root").transform.localScale);
        Run("screen 1920 1080");
        Host.Start(save);
        Assert.Equal(Vector3.one, GameObject.Find("UI Root").transform.localScale);
    }

    [Fact]
    public void DraggingTheAvatarTurnsItsModel()
    {
        // The model turns opposite to the drag: 30 becomes -30.
        Assert.Contains("avatar turn: -30", Run("drag 30"));
    }

    [Fact]
    public void BackgroundCyclesItsTexturesAndWraps()
    {
        Texture2D[] list = Find<BackGroundNpc>("Background").m_list;
        Material material = Find<MeshRenderer>("Background").material;
        // Each 0.02 s step advances one texture, from index 1 to 2, then wraps to 0.
        Assert.Same(list[1], material.mainTexture);
        Run("wait 0.02");
        Assert.Same(list[2], material.mainTexture);
        Run("wait 0.02");
        Assert.Same(list[0], material.mainTexture);
    }

    [Fact]
    public void KnotKeepsItsPositionAndInvalidateResetsTheDistance()
    {
        var knot = new Knot(new Vector3(1, 2, 3)) { distanceFromStart = 5 };
        // Invalidate keeps the position but resets the distance to -1.
        knot.Invalidate();
        Assert.Equal(new Vector3(1, 2, 3), knot.position);
        Assert.Equal(-1f, knot.distanceFromStart);
        Assert.Equal(11, knot.subKnots.Length);
    }
}
