// Stand-in for Unity's InputField: a selectable text entry; the game only checks for its presence.
namespace UnityEngine.UI
{
    public class InputField : Selectable { }
}
