// Stand-ins for Unity's Standard Assets image effects (GlowEffect, BloomAndFlares, ColorCorrectionCurves,
// VortexEffect): camera components that keep their settings and draw nothing.
using UnityEngine;

public class GlowEffect : MonoBehaviour
{
    public float glowIntensity;
    public int blurIterations;
    public float blurSpread;
}

public class BloomAndFlares : MonoBehaviour
{
    public float bloomIntensity;
    public int bloomBlurIterations;
    public float sepBlurSpread;
    public float bloomThreshhold;
    public float useSrcAlphaAsMask;
}

public class ColorCorrectionCurves : MonoBehaviour
{
}

public class VortexEffect : MonoBehaviour
{
    public Shader shader;
    public Vector2 center;
    public float angle;
    public Vector2 radius;
}
