/*
 * Drives the menus through text commands passed to Game.Execute, then checks the UI, audio, prefs
 * and recorded platform calls that result. Prefs are seeded before Launch because booting reads
 * them. A second Launch in the same test boots again over the same data folder, so stored prefs
 * carry over. The other-games test starts a local python3 HTTP server on a stubs/applist folder,
 * waits until its port accepts connections, and kills it in a finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// The launch, settings and sound, the store, sharing, the other games list, leaving and reloading.
public class MenuTests : GameTest
{
    static MenuButtonManager Menu { get { return MenuButtonManager.instance_; } }

    [Fact]
    public void LaunchShowsTheMainMenuWithScoresVideoButtonMusicAndBanner()
    {
        // Seeded before Launch so the boot reads them: Score ends up in the menu score text, while
        // TotalScore only appears in the printed output, which is why it is checked through log.
        PlayerPrefs.SetInt("Score", 42);
        PlayerPrefs.SetInt("TotalScore", 300);
        Launch();
        Assert.Equal(GameManager.GameStateManager.MAINMENU, GameManager.GameState);
        Assert.Equal("42", ScoreManager.instance_.menuScore.text);
        Assert.Contains("total score : 300", log.ToString());
        Assert.True(Menu.videoButtonID.videoButton.enabled);
        Assert.True(Find<GameManager>().musicloop.isPlaying);
        // Banners records every ad banner created; exactly one exists at launch and it is visible
        // on the menu, whereas RunTests checks that starting play hides it.
        Assert.Single(GoogleMobileAd.Banners);
        Assert.True(GoogleMobileAd.Banners[0].IsVisible);
    }

    [Fact]
    public void SettingsButtonsDriveThePanelMuteJumpButtonsAndTheSoundPref()
    {
        Launch();
        Assert.False(AudioListener.pause);
        UI_SettingsButton settings = Find<UI_SettingsButton>();
        Assert.Equal(settings.offColor, settings.buttonImage.color);
        // SetState is clicked twice so the panel opens and closes, recording the triggers start
        // then exit; after all four clicks the main loop is muted, the audio image shows offColor
        // and the button image onColor.
        Run("click UI_SettingsButton.SetState", "click UI_SettingsButton.SetState", "click UI_SettingsButton.Mute", "click UI_SettingsButton.HideButtons");
        Assert.Equal(new[] { "start", "exit" }, settings.GetComponent<Animator>().triggers);
        Assert.True(SoundManager.instance_.mainLoop.mute);
        Assert.Equal(settings.offColor, settings.audioImage.color);
        Assert.Equal(settings.onColor, settings.buttonImage.color);
        // Even with sound muted, a jump lifts blue above y 1.5 within ten frames; only the jump
        // sound stays silent, unlike the unmuted jump in RunTests.
        Run("click UI_StartGame.StartGame", "key UpArrow", "frames 10");
        Assert.True(Players.blueTransform.position.y > 1.5f);
        Assert.False(SoundManager.instance_.jumpSFx.isPlaying);
        Assert.True(Menu.blueButtonImage.activeSelf);
        // ToggleSound both pauses the AudioListener and stores Sound as 0, and TimeScale(0) stops
        // time; the relaunch below shows the pause coming back from that pref at boot.
        Run("click MainGUIButtonController.ToggleSettings", "click MainGUIButtonController.ToggleSound", "click TimeManager.TimeScale(0)");
        Assert.True(Find<MainGUIButtonController>().contentPanel.GetBool("isHidden"));
        Assert.True(AudioListener.pause);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(0f, Time.timeScale);
        Launch();
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void TheStoreOpensAndClosesHidingTheContinueItemsAndAPurchaseBlocksTouch()
    {
        Launch();
        // Each of the three openers adds a start trigger to storeMenuAnim and the exit click adds
        // exit, giving the four triggers checked below; while the store is open, every continue
        // item is disabled.
        Run("click UI_StoreButton.OpenStore", "click UI_StoreButton1.OpenStore", "click MenuButtonManager.StoreMenu(start)");
        Assert.False(Menu.continueCoinText.enabled || Menu.continueHide.Any(i => i.enabled));
        Run("click UI_StoreExit.ExitStore");
        Assert.True(Menu.continueCoinText.enabled && Menu.continueHide.All(i => i.enabled));
        Assert.Equal(new[] { "start", "start", "start", "exit" }, Menu.storeMenuAnim.triggers);
        // After a purchase and a 25-coin debit, starting the game leaves the touch blocker
        // enabled, so the click on BlueTouch is refused and the reason is logged instead of
        // reaching the runner.
        Run("click UI_PurchaseButton.Purchase", "click UI_DebitItem.DebitButtonTest(25)", "click UI_StartGame.StartGame", "click BlueTouch");
        Assert.True(Menu.touchBlocker.enabled);
        Assert.Contains("BlueTouch is not touchable: TouchBlocker is on top", log.ToString());
    }

    [Fact]
    public void ShareWritesAScreenPngAndSendsTheIntent()
    {
        Launch();
        Run("click Share.share");
        // Single also requires that sharing wrote exactly one png into the data folder.
        string png = Directory.GetFiles(data, "*.png").Single();
        byte[] bytes = File.ReadAllBytes(png);
        // The first four bytes must be the PNG signature; bytes 16 to 19 are the IHDR width read
        // big-endian, which must be 1280.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, bytes.Take(4).ToArray());
        Assert.Equal(1280, (bytes[16] << 24) | (bytes[17] << 16) | (bytes[18] << 8) | bytes[19]);
        // AndroidJavaObject.Calls records each Java call made: the file URI must name the exact
        // png path, and the last call must start the activity.
        Assert.Contains("android.net.Uri.parse(\"file://" + png + "\")", string.Join("\n", AndroidJavaObject.Calls));
        Assert.EndsWith("startActivity(android.content.Intent)", AndroidJavaObject.Calls.Last());
        // ShareButton goes through UM_ShareUtility instead, which records one share.
        Run("click ShareButton.ButtonDown");
        Assert.Single(UM_ShareUtility.Shares);
    }

    [Fact]
    public void TheOtherGamesListIsFetchedCachedAndShownInTurnAndAClickOpensTheStore()
    {
        // Walks up from the test binary folder until a parent holds stubs/applist; if no parent
        // does, GetDirectoryName eventually returns null and Path.Combine throws.
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "stubs", "applist"))) root = Path.GetDirectoryName(root);
        using Process server = Process.Start(new ProcessStartInfo("python3", "-m http.server 8000 --bind 127.0.0.1 --directory " + Path.Combine(root, "stubs", "applist"))
            { RedirectStandardError = true, RedirectStandardOutput = true });
        // Polls up to 50 times at 100 ms, about five seconds; if the server never listens, the
        // test still goes on and fails on the fetched list.
        for (int i = 0; i < 50 && !Listening(); i++) System.Threading.Thread.Sleep(100);
        try
        {
            // Passing the local URL replaces Launch's default file URL under a no-server folder,
            // so the game fetches from this server.
            Launch("http://127.0.0.1:8000/");
            Run("frames 5");
            // Five frames are enough for the fetched JSON to be cached in the appListText pref and
            // for the icon to be saved under Data.
            Assert.Contains("com.example.skyhopper", PlayerPrefs.GetString("appListText"));
            AppListUI ui = AppListUI.Instance;
            string first = ui.appNameText.text;
            Assert.True(ui.iconImage.enabled && ui.iconImage.texture != null);
            Assert.True(File.Exists(Path.Combine(data, "Data", "com.example.skyhopper.png")));
            // After 430 more frames the display must have moved on to another entry, and the
            // game's own title, Two Runner, appears in neither shown name.
            Run("frames 430");
            Assert.NotEqual(first, ui.appNameText.text);
            Assert.DoesNotContain("Two Runner", new[] { first, ui.appNameText.text });
            // A click reports one screen hit naming the shown app and opens its store page through
            // Application.OpenURL, which here is only logged.
            Run("click AppListUI.onClick");
            Assert.Equal(new[] { "android " + ui.appNameText.text }, SA.Analytics.Google.Manager.ScreenHits);
            Assert.Contains("Application.OpenURL: https://play.example/store/apps/details?id=com.example.", log.ToString());
        }
        finally { server.Kill(); }
    }

    /// <summary>
    /// Returns true once a TCP connect to port 8000 succeeds; a refused connection raises
    /// SocketException, which counts as not yet listening.
    /// </summary>
    static bool Listening()
    {
        try { using TcpClient c = new TcpClient("127.0.0.1", 8000); return true; }
        catch (SocketException) { return false; }
    }

    [Fact]
    public void WhenTheFetchFailsTheListCachedBeforeIsShown()
    {
        // The cached list points its icon at a real 2 by 2 png in the data folder, while Launch's
        // default list URL names a no-server folder, so the fetch fails.
        string icon = "file://" + Path.Combine(data, "icon.png");
        File.WriteAllBytes(Path.Combine(data, "icon.png"), new Texture2D(2, 2).EncodeToPNG());
        PlayerPrefs.SetString("appListText", "[{\"name\": \"Cached Game\", \"androidID\": \"com.example.cached\", \"androidStoreUrl\": \"https://store.example/cached\", \"iconUrl\": \"" + icon + "\"}]");
        Launch();
        Run("frames 5");
        // The cached entry is shown, and the failed fetch leaves the cached text in place.
        Assert.Equal("Cached Game", AppListUI.Instance.appNameText.text);
        Assert.Contains("Cached Game", PlayerPrefs.GetString("appListText"));
    }

    [Fact]
    public void EscapeReloadsTheGameKeepingItsPersistentObjectsAndQuitsFromTheMenu()
    {
        Launch();
        AppList appList = AppList.Instance;
        ConnectApi connect = ConnectApi.Instance;
        GameManager first = Find<GameManager>();
        // Escape during play reloads the game: the old GameManager is destroyed, so Unity's
        // overloaded bool makes it false, a new one exists, and AppList and ConnectApi stay the
        // same instances.
        Run("click UI_StartGame.StartGame", "frames 60", "key Escape", "frames 3");
        Assert.Equal(GameManager.GameStateManager.MAINMENU, GameManager.GameState);
        Assert.False(first);
        Assert.True(Find<GameManager>());
        Assert.Same(appList, AppList.Instance);
        Assert.Same(connect, ConnectApi.Instance);
        Assert.Same(appList, Find<AppList>());
        AudioSource music = Find<SoundUnitySingleton>().GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.loop);
        // Escape during play reloads instead of quitting, so no quit has been requested yet.
        Assert.False(Engine.QuitRequested);
        // Each of these three buttons must destroy the current GameManager within one frame.
        foreach (string button in new[] { "MenuButtonManager.Restart", "MenuButtonManager.loadGame", "GUIButtonControllerSimple.Restart" })
        {
            GameManager before = Find<GameManager>();
            Run("click " + button, "frames 1");
            Assert.False(before);
        }
        // Return resets a stopped time scale to 1; back on the menu, escape now requests a quit.
        Run("click TimeManager.TimeScale(0)", "click MenuButtonManager.Return");
        Assert.Equal(1f, Time.timeScale);
        Run("key Escape", "frames 2");
        Assert.True(Engine.QuitRequested);
    }
}
