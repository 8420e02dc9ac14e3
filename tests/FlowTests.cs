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
}
