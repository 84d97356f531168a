// Stand-in for the input library's controller extensions: a joystick added with one (ReInput.controllers.AddJoystick)
// gives it through GetExtension<T>(). The DualShock 4 light holds the colour and flash set; nothing lights up.
using UnityEngine;

namespace Rewired.ControllerExtensions
{
    public abstract class ControllerExtension
    {
    }

    public sealed class DualShock4Extension : ControllerExtension
    {
        public Color lightColor { get; private set; }
        public float lightFlashOnTime { get; private set; }
        public float lightFlashOffTime { get; private set; }
        public bool lightFlashing { get; private set; }

        public void SetLightColor(Color color)
        {
            lightColor = color;
        }

        public void SetLightFlash(float flashOnDuration, float flashOffDuration)
        {
            lightFlashOnTime = flashOnDuration;
            lightFlashOffTime = flashOffDuration;
            lightFlashing = true;
        }

        public void StopLightFlash()
        {
            lightFlashing = false;
        }
    }
}

// The game names this namespace in a using line and uses nothing from it. An empty namespace does not reach
// the assembly's metadata, so it holds one internal marker type.
namespace Rewired.UI.ControlMapper
{
    internal static class NamespaceMarker
    {
    }
}
