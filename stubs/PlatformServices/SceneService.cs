// Stand-in for the platform layer's SceneService: loads scenes through SceneManager and assets through
// Addressables.
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;

namespace SoldeNix.PlatformServices
{
    public class SceneService
    {
        public void LoadScene(string sceneName, LoadSceneMode mode)
        {
            SceneManager.LoadScene(sceneName, mode);
        }

        public AsyncOperationHandle LoadAsset<T>(string address)
        {
            return Addressables.LoadAssetAsync<T>(address);
        }
    }
}
