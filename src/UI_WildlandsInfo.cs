/*
 * Fills an area info panel from one of three keys, "spicy", "fishing" or "mine". It sets the area
 * name, replaces "[n]" in the inspector's descText with the level that opens the area, and closes
 * on cancel input.
 */
using Articy.OobletsAOWT.GlobalVariables;

using UnityEngine;
using TMPro;

public class UI_WildlandsInfo : UI_Panel
{
    [TextAreaAttribute]
    public string descText = "";
    public ContainedText header;
    public ContainedText desc;

    /// <summary>
    /// Any other key leaves both texts unchanged; the levels 2, 6 and 10 match the area cases in
    /// UI_Wildlands.RenderReward.
    /// </summary>
    internal void Init(string unlock)
    {
        switch (unlock)
        {
            case "spicy":
                header.SetText("Spicyspear Scrub");
                desc.SetText(descText.Replace("[n]", 2.ToString()));
                break;
            case "fishing":
                header.SetText("Droneydrip Pond");
                desc.SetText(descText.Replace("[n]", 6.ToString()));
                break;
            case "mine":
                header.SetText("Nurnycrop Crag");
                desc.SetText(descText.Replace("[n]", 10.ToString()));
                break;
        }
    }

    private void Update()
    {
        if (opening || closing) return;

        InputController.GetInputObjects(out InputController c, out Rewired.Player p);
        if (c.CancelBtn(p)) { BeginClose(); return; }
    }

}
