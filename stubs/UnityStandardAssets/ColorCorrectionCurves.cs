// Stand-in for the standard assets' ColorCorrectionCurves image effect: a camera script that changes nothing.
namespace UnityStandardAssets.ImageEffects
{
    public class ColorCorrectionCurves : UnityEngine.MonoBehaviour { }
}
