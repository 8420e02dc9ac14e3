using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class FlowTests : Scene
{
    /// <summary>
    /// The camera rect is expected to letterbox or pillarbox to 16:9. For 2520 by 1080 the 16:9
    /// width is 1920, so width is 1920 / 2520 = 0.762 and x is (600 / 2) / 2520 = 0.119. For 1440
    /// by 1080 the 16:9 height is 810, so height is 810 / 1080 = 0.75 and y is 135 / 1080 = 0.125.
    /// </summary>
    [Theory]
    [InlineData(1920, 1080, 0, 0, 1, 1)]
    [InlineData(2520, 1080, 0.119, 0, 0.762, 1)]
    [InlineData(1440, 1080, 0, 0.125, 1, 0.75)]
    public void AspectRatioBoxesTheCameraTo16By9(int width, int height, float x, float y, float w, float h)
    {
        Screen.width = width;
        Screen.height = height;
        var cam = Level();
        cam.gameObject.AddComponent<AspectRatio>();
        Engine.Frame();
        // The expected values are rounded to three places, hence the 0.001 tolerance.
        Assert.Equal(new[] { x, y, w, h }, new[] { cam.rect.x, cam.rect.y, cam.rect.width, cam.rect.height }, (a, b) => System.Math.Abs(a - b) < 0.001);
    }

    [Fact]
    public void DeadPlayerBleedsThenFadesToTheNextLevelOnceNoPlayerIsLeft()
    {
        var cam = Level();
        var alpha = new GameObject("Alpha") { tag = "Alpha" };
        alpha.AddComponent<SceneFader>();
        // The fader object is kept across loads so its alpha can still be read after level 1
        // loads.
        Object.DontDestroyOnLoad(alpha);
        var survivor = Box("PlayerToKill", 5, 0);
        // The first NextLevel, named Dead, is added while the PlayerToKill object still exists.
        // After 160 frames the camera is expected to bleed and its fisheye to be set, with no load
        // and no fade (alpha 0).
        new GameObject("Dead").AddComponent<NextLevel>();
        Engine.Run(160);
        Assert.InRange(cam.GetComponent<BleedBehavior>().BloodAmount, 0.15f, 1.3f);
        Assert.Equal(0.8f, cam.GetComponent<Fisheye>().strengthY);
        Assert.Equal((0, 0f), (Application.loadedLevel, GUI.color.a));

        // With the PlayerToKill object gone, a second NextLevel starts the fade. After 170 frames
        // alpha is about half and the level is still 0. After 25 more, level 1 is loaded with
        // alpha 0.8 to 0.9, and within 50 more the fade is back to 0.
        Object.Destroy(survivor);
        new GameObject("Dead").AddComponent<NextLevel>();
        Engine.Run(170);
        Assert.Equal(0, Application.loadedLevel);
        Assert.InRange(GUI.color.a, 0.4f, 0.6f);
        Engine.Run(25);
        Assert.Equal(1, Application.loadedLevel);
        Assert.InRange(GUI.color.a, 0.8f, 0.9f);
        Engine.Run(50);
        Assert.Equal(0, GUI.color.a);
    }

    [Fact]
    public void AlphaSurvivesLoadsPlaysMusicAndSavesLevelsFrom7AsProgress()
    {
        var go = new GameObject("Alpha");
        var music = go.AddComponent<AudioSource>();
        var alpha = go.AddComponent<Alpha>();
        alpha.clips = new[] { new AudioClip(0.1f) };
        alpha.levelLoadedaudio = go.AddComponent<AudioSource>();
        alpha.levelLoadedaudio.clip = new AudioClip(1);
        // Ten frames are enough for the expected defaults: quality level 0, ComicLook -1 and
        // ScreenSpaceAmbientOcclusion 1.
        Engine.Run(10);
        Assert.Equal((0, -1, 1), (QualitySettings.GetQualityLevel(), PlayerPrefs.GetInt("ComicLook"), PlayerPrefs.GetInt("ScreenSpaceAmbientOcclusion")));
        Assert.True(music.isPlaying);
        // Level 7 and then level 5 are loaded. LEVEL is expected to stay 7, so the lower level 5
        // is not saved over it.
        foreach (int level in new[] { 7, 5 })
        {
            Application.LoadLevel(level);
            Engine.Frame();
        }
        Assert.Equal((7, false, 1.5f, true), (PlayerPrefs.GetInt("LEVEL"), Cursor.visible, Time.timeScale, alpha.levelLoadedaudio.isPlaying));
        // After the sound is stopped, loading level 5 again must not restart it.
        alpha.levelLoadedaudio.Stop();
        Application.LoadLevel(5);
        Engine.Frame();
        Assert.False(alpha.levelLoadedaudio.isPlaying);
        // Unity's Object bool conversion is false for a destroyed object, so this checks that
        // Alpha outlived the three loads.
        Assert.True(go);
    }

    /// <summary>
    /// The expected mappings read off the data as follows. NewGame loads the saved LEVEL but never
    /// below 7: 6 gives 7 and 8 gives 8. SkipLevel loads saved + 1 from 7 on and level 0 below
    /// that: 6 gives 0 and 7 gives 8.
    /// </summary>
    [Theory]
    [InlineData("Settings", 0, 3)]
    [InlineData("ShowCredits", 0, 2)]
    [InlineData("Back", 0, 1)]
    [InlineData("BackToMainMenu", 0, 1)]
    [InlineData("Survive", 0, 4)]
    [InlineData("MiniGame", 0, 4)]
    [InlineData("EndlessRunner", 0, 5)]
    [InlineData("RestartGame", 0, 5)]
    [InlineData("NewGame", 6, 7)]
    [InlineData("NewGame", 7, 7)]
    [InlineData("NewGame", 8, 8)]
    [InlineData("SkipLevel", 6, 0)]
    [InlineData("SkipLevel", 7, 8)]
    [InlineData("SkipLevel", 8, 9)]
    public void MenuButtonsLoadTheirLevels(string button, int saved, int level)
    {
        PlayerPrefs.SetInt("LEVEL", saved);
        // SendMessage calls the method of that name as a UI button would, and the load is checked
        // after the next frame.
        new GameObject().AddComponent<CanvasScriptMine>().gameObject.SendMessage(button);
        Engine.Frame();
        Assert.Equal(level, Application.loadedLevel);
    }

    [Fact]
    public void MenuPausesSetsQualitySwapsObjectsAndQuits()
    {
        var menu = new GameObject().AddComponent<CanvasScriptMine>();
        (menu.objrestart, menu.deactivate, menu.activate) = (new GameObject(), new[] { new GameObject() }, new[] { new GameObject() });
        menu.objrestart.SetActive(false);
        menu.activate[0].SetActive(false);
        // All five buttons are sent and checked together before any frame runs.
        foreach (var button in new[] { "RestartGame2", "ChangeQuality", "QuitGame", "PauseGame", "LowQuality" }) menu.gameObject.SendMessage(button);
        Assert.Equal((true, true, false, true, 2), (menu.objrestart.activeSelf, menu.activate[0].activeSelf, menu.deactivate[0].activeSelf, Engine.quitRequested, QualitySettings.GetQualityLevel()));
        Engine.Run(5);
        // timeSinceLevelLoad does not grow over five frames, which shows the first PauseGame
        // stopped game time; the second PauseGame sets the time scale back to 1.5.
        Assert.Equal(0f, Time.timeSinceLevelLoad);
        menu.gameObject.SendMessage("PauseGame");
        menu.gameObject.SendMessage("NormalQuality");
        Assert.Equal((1.5f, 1), (Time.timeScale, QualitySettings.GetQualityLevel()));
        // Quality indexes run against the names: HighQuality is 0, NormalQuality 1 and LowQuality
        // 2.
        menu.gameObject.SendMessage("HighQuality");
        Assert.Equal(0, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void CanvasShowsTheLevelKeepsTheProfilerSettingAndRestarts()
    {
        int loads = 0;
        // The loader for build index 9 only counts loads. The first load here makes the count 1,
        // and R's reload should make it 2.
        Engine.scenes[9] = () => loads++;
        Application.LoadLevel(9);
        Engine.Frame();
        PlayerPrefs.SetInt("ShowProfiler", 1);
        var canvas = new GameObject().AddComponent<CanvasScriptMine>();
        (canvas.levelTxt, canvas.profiler1, canvas.profiler2) = (canvas.gameObject.AddComponent<Text>(), new GameObject(), new GameObject());
        // The canvas is created after level 9 has loaded. On its first frame it shows the level as
        // 3 and turns profiler2 on because ShowProfiler is saved as 1.
        Engine.Frame();
        Assert.Equal(("3", true), (canvas.levelTxt.text, canvas.profiler2.activeSelf));
        // F1 is expected to hide profiler2 and save 0, so the change outlasts the scene.
        Hold(KeyCode.F1);
        Assert.Equal((false, 0), (canvas.profiler2.activeSelf, PlayerPrefs.GetInt("ShowProfiler")));
        Hold(KeyCode.R);
        Assert.Equal(2, loads);
    }

    [Fact]
    public void ComicLookToggleShowsAndSwitchesTheEdgeEffect()
    {
        var edge = Level().GetComponent<EdgeDetection>();
        // ComicLook uses 1 for on and -1 for off. The toggle therefore starts off, and each
        // changeToggle flips both the saved value and EdgeDetection.
        PlayerPrefs.SetInt("ComicLook", -1);
        var toggle = new GameObject().AddComponent<Toggle>();
        var look = toggle.gameObject.AddComponent<ComicLookScript>();
        Engine.Frame();
        Assert.False(toggle.isOn);
        look.changeToggle();
        Assert.Equal((1, true), (PlayerPrefs.GetInt("ComicLook"), edge.enabled));
        look.changeToggle();
        Assert.Equal((-1, false), (PlayerPrefs.GetInt("ComicLook"), edge.enabled));
    }

    [Fact]
    public void CameraEffectsFollowTheSettingsAndZoomStaysWithin5And13()
    {
        var cam = Level();
        // With ScreenSpaceAmbientOcclusion saved as -1, CamScript is expected to disable that
        // effect. Each zoom key is held for 200 frames so the size settles at its limit before the
        // check.
        PlayerPrefs.SetInt("ScreenSpaceAmbientOcclusion", -1);
        cam.gameObject.AddComponent<CamScript>();
        Hold(KeyCode.KeypadMinus, 200);
        Assert.Equal((false, true), (cam.GetComponent<ScreenSpaceAmbientOcclusion>().enabled, cam.GetComponent<EdgeDetection>().enabled));
        Assert.InRange(cam.orthographicSize, 13.4f, 13.49f);
        Hold(KeyCode.KeypadPlus, 200);
        Assert.InRange(cam.orthographicSize, 4.91f, 5f);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void DeathStopsTheSurvivalTimerOnlyInLevel4(int level)
    {
        Application.LoadLevel(level);
        Engine.Frame();
        var cam = Level();
        var timer = new GameObject() { tag = "Timer" }.AddComponent<TimeCounter>();
        (timer.txt, timer.txt2, timer.uFailed) = (timer.gameObject.AddComponent<Text>(), timer.gameObject.AddComponent<Text>(), new GameObject());
        // Fifty frames read as 1.0 on the timer, so each frame counts as 0.02 s of game time.
        // uFailed stays hidden before any death.
        Engine.Run(50);
        Assert.Equal(("1.0", false), (timer.txt.text, timer.uFailed.activeSelf));
        // Adding TestKammerTot is expected to set fisheye strengthX to 1 in both levels. Only
        // level 4 shows uFailed and writes the score into txt2; in level 5, txt2 stays null.
        new GameObject().AddComponent<TestKammerTot>();
        Engine.Frame();
        Assert.Equal(1f, cam.GetComponent<Fisheye>().strengthX);
        Assert.Equal((level == 4, level == 4 ? "Score: 1.0" : null), (timer.uFailed.activeSelf, timer.txt2.text));
    }

    [Fact]
    public void GoBackLoadsTheMenuAndRestartTheSameLevel()
    {
        int loads = 0;
        // Level 6's loader counts loads. The LoadLevel here and the reload from Restart make 2,
        // and the level stays 6.
        Engine.scenes[6] = () => loads++;
        Application.LoadLevel(6);
        Engine.Frame();
        new GameObject().AddComponent<RestartLevel>().gameObject.SendMessage("Restart");
        Engine.Frame();
        Assert.Equal((6, 2), (Application.loadedLevel, loads));
        // GoBack is expected to load level 1, the menu.
        new GameObject().AddComponent<BackToMenu>().gameObject.SendMessage("GoBack");
        Engine.Frame();
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void WaitForRealTimeFinishesWhileTheGameIsPaused()
    {
        bool done = false;
        // The local iterator forwards each value the wait yields, so the engine steps it once per
        // frame, and it sets done only after the wait has finished.
        IEnumerator Wait()
        {
            var wait = CoroutineUtilities.WaitForRealTime(0.5f);
            while (wait.MoveNext()) yield return wait.Current;
            done = true;
        }
        // Game time is stopped, so only real time can end the wait. The 0.5 s has not passed after
        // 24 frames but has after 26, which matches 0.02 s per frame.
        Time.timeScale = 0;
        new GameObject().AddComponent<BackToMenu>().StartCoroutine(Wait());
        Engine.Run(24);
        Assert.False(done);
        Engine.Run(2);
        Assert.True(done);
    }
}
