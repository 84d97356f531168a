using UnityEngine;

/// <summary>
/// A page of the in-game browser (UI_OobnetModal): home, a shop, a message, or the buy popup. The address it
/// shows goes in the overlay's address bar.
/// </summary>
public class UI_OobnetPage : UI_Panel
{
    /// <summary>
    /// While false, cancel neither goes back home nor closes the browser.
    /// </summary>
    [System.NonSerialized]
    public bool canClose = true;

    /// <summary>
    /// The address this page last put in the bar.
    /// </summary>
    [System.NonSerialized]
    public string address = "";

    /// <summary>
    /// Every page opens closable; a page that must be finished first (the petition) sets canClose after.
    /// </summary>
    public virtual void Init()
    {
        canClose = true;
    }

    public void UpdateAddressBar(string newAddress)
    {
        address = newAddress;
        if (UI_OobnetOverlay.instance != null)
        {
            UI_OobnetOverlay.instance.SetAddress(newAddress);
        }
    }

    /// <summary>
    /// A page closing over the current one (the buy popup) gives the bar back to the page under it.
    /// </summary>
    public override void OnPanelIsClosing()
    {
        base.OnPanelIsClosing();
        UI_OobnetModal modal = UI_OobnetModal.instance;
        if (modal != null && modal.currentPage != null && modal.currentPage != this && !modal.currentPage.closing)
        {
            modal.currentPage.UpdateAddressBar(modal.currentPage.address);
        }
    }
}
