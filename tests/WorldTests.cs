using UnityEngine;
using Xunit;

public class WorldTests : Scene
{
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{actual}");

    [Theory]
    [InlineData(90, 0, 0, 0, -1, 0, 0, 0, 1)]
    [InlineData(0, 90, 0, 1, 0, 0, 0, 1, 0)]
    [InlineData(0, 0, 90, 0, 0, 1, -1, 0, 0)]
    public void RotateSpinsAboutEachAxis(int x, int y, int z, float fx, float fy, float fz, float ux, float uy, float uz)
    {
        var spin = new GameObject().AddComponent<ZenraVel.Rotate>();
        (spin.x, spin.y, spin.z) = (x, y, z);
        Engine.Run(50);
        Near(new Vector3(fx, fy, fz), spin.transform.forward);
        Near(new Vector3(ux, uy, uz), spin.transform.up);
    }
}
