// Stand-in for Unity's Addressables: an asset is loaded by its key from the files under Resources/ (AssetLoader,
// the key's extension dropped) and the handle is complete at once; releasing frees nothing (the loader keeps it).
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key)
        {
            Object loaded = AssetLoader.LoadAddressable(key?.ToString(), typeof(Object).IsAssignableFrom(typeof(TObject)) ? typeof(TObject) : typeof(Object));
            if (loaded is TObject result) return new AsyncOperationHandle<TObject>(result, AsyncOperationStatus.Succeeded);
            Debug.LogError("Addressables: no asset of type " + typeof(TObject).Name + " for key '" + key + "'");
            return new AsyncOperationHandle<TObject>(default, AsyncOperationStatus.Failed);
        }

        public static void Release(AsyncOperationHandle handle) { }
    }
}
