// Stand-in for TextMeshPro's TMP_InputField: a selectable text entry holding its text.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        public string text = "";
    }
}
