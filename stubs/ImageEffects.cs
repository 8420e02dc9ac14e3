// Stand-ins for the engine's image-effect assets (UnityStandardAssets.ImageEffects) and for the
// bleeding-screen asset BleedBehavior: they draw nothing and keep what the scripts set.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Fisheye : MonoBehaviour
    {
        public float strengthX, strengthY;
    }

    public class EdgeDetection : MonoBehaviour { }

    public class ScreenSpaceAmbientOcclusion : MonoBehaviour { }
}

public class BleedBehavior : MonoBehaviour
{
    public float BloodAmount;
}
