// Stand-in for Unity's CanvasScaler: the game only requires and passes it; the screen is not scaled.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour { }
}
