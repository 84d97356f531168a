// Stand-in for Unity's TextAsset: a plain text file; the asset loader sets its text.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        TextAsset() { }

        public string text { get; internal set; } = "";
    }
}
