using UnityEngine;
using Xunit;

public class FlowTests : Scene
{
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
        Assert.Equal(new[] { x, y, w, h }, new[] { cam.rect.x, cam.rect.y, cam.rect.width, cam.rect.height }, (a, b) => System.Math.Abs(a - b) < 0.001);
    }

    [Fact]
    public void DeadPlayerBleedsThenFadesToTheNextLevelOnceNoPlayerIsLeft()
    {
        var cam = Level();
        var alpha = new GameObject("Alpha") { tag = "Alpha" };
        alpha.AddComponent<SceneFader>();
        Object.DontDestroyOnLoad(alpha);
        var survivor = Box("PlayerToKill", 5, 0);
        new GameObject("Dead").AddComponent<NextLevel>();
        Engine.Run(160);
        Assert.InRange(cam.GetComponent<BleedBehavior>().BloodAmount, 0.15f, 1.3f);
        Assert.Equal(0.8f, cam.GetComponent<UnityStandardAssets.ImageEffects.Fisheye>().strengthY);
        Assert.Equal((0, 0f), (Application.loadedLevel, GUI.color.a));

        Object.Destroy(survivor);
        new GameObject("Dead").AddComponent<NextLevel>();
        Engine.Run(170);
        Assert.Equal(0, Application.loadedLevel);
        Assert.InRange(GUI.color.a, 0.2f, 0.4f);
        Engine.Run(25);
        Assert.Equal(1, Application.loadedLevel);
        Assert.InRange(GUI.color.a, 0.3f, 0.6f);
        Engine.Run(50);
        Assert.Equal(0, GUI.color.a);
    }
}
