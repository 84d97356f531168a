using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// The browser's frame over its pages: the address bar, and the loading screen shown between two pages.
/// Opened with UI_OobnetModal and closed with it.
/// </summary>
public class UI_OobnetOverlay : UI_Panel, IRecordInstance
{
    public static UI_OobnetOverlay instance;

    public TMP_Text addressBar;
    public GameObject loadingScreen;
    /// <summary>
    /// Grows along x from nothing to full while a page loads.
    /// </summary>
    public Transform loadingBar;
    public float loadTime = 0.5f;

    public void RecordInstance()
    {
        instance = this;
    }

    /// <summary>
    /// The frame never takes the input from the browser's pages.
    /// </summary>
    void Awake()
    {
        isModal = false;
    }

    public static void CloseIfInstanced()
    {
        if (instance != null && !instance.closing)
        {
            instance.BeginClose();
        }
    }

    public void SetAddress(string address)
    {
        addressBar.text = address;
    }

    /// <summary>
    /// Covers the page while the bar fills over loadTime, in unscaled time since the game waits in a cutscene
    /// state while the browser is open.
    /// </summary>
    public IEnumerator LoadingScreen()
    {
        loadingScreen.SetActive(true);
        for (float t = 0f; t < loadTime; t += Time.unscaledDeltaTime)
        {
            loadingBar.localScale = new Vector3(t / loadTime, 1f, 1f);
            yield return null;
        }
        loadingBar.localScale = Vector3.one;
        loadingScreen.SetActive(false);
    }
}
