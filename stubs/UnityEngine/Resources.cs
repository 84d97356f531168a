// Stand-in for Unity's Resources: loads an asset by its load path from the files under Resources/ (AssetLoader);
// a missing file, or one that holds another type, gives null.
namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { return AssetLoader.Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return AssetLoader.Load(path, typeof(T)) as T; }
    }
}
