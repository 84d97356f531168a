/*
 * Builds a summary list of the non-timid herds in the starting region and in each wildlands region
 * the player has visited. Init collects one preview ooblet per herd into drawThese, removes
 * duplicates and fills the list through RenderOoblet. Update draws each entry's model into the
 * item's "hk" child every frame. DoneBtn closes the panel and passes control on to the day
 * summary.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;

public class UI_OobletSummary : UI_Panel, IRecordInstance {
    public static UI_OobletSummary instance;
    public Color gleamyTextColor, unusualTextColor;
    public ListBehaviourHandler lbh;
    public TMP_Text msg;
    /// <summary>
    /// Indexed in step with the list items; Update walks every item and reads the entry at the same
    /// index.
    /// </summary>
    public List<OobletDrawData> drawThese;

    /// <summary>
    /// Two entries with the same species type and rarity in the same biome are equal, whichever
    /// stats objects they hold.
    /// </summary>
    public class OobletDrawData {
        public OobletStats oobletStats;
        public Biome biomeType;

        public OobletDrawData(OobletStats newStats, Biome newBiome) {
            oobletStats = newStats;
            biomeType = newBiome;
        }

        public override bool Equals(object obj) {
            if (obj == null) { return false; }
            OobletDrawData other = obj as OobletDrawData;
            if (other == null) { return false; }
            return Equals(other);
        }

        public bool Equals(OobletDrawData other) {
            if (other == null) { return false; }
            return oobletStats.oobletType == other.oobletStats.oobletType
                && oobletStats.rarity == other.oobletStats.rarity
                && biomeType.Equals(other.biomeType);
        }
    }

    public void RecordInstance() {
        instance = this;
    }
    public void Init() {
        drawThese = new List<OobletDrawData>();

        // The starting region is always included; each other region is added only if it has been
        // visited.
        List<SceneTag> tags = new List<SceneTag>(){
            SceneTag.newBadgetown_whitebox
        };

        if (WildlandsChallenge.VisitedMamoonia()) {
            tags.Add(SceneTag.mamoonia);
        }
        if (WildlandsChallenge.VisitedNullwhere()) {
            tags.Add(SceneTag.nullwhereTrail);
        }
        if (WildlandsChallenge.VisitedPortforward()) {
            tags.Add(SceneTag.portForward);
        }
        if (WildlandsChallenge.VisitedPantsabearHill()) {
            tags.Add(SceneTag.pantsabearHill);
        }
        if (WildlandsChallenge.VisitedTippyTop()) {
            tags.Add(SceneTag.tippytop);
        }

        for (int j = 0; j < tags.Count; j++) {
            for (int i = 0; i < RegionLog.Get(tags[j]).herdLogs.Length; i++) {
                HerdLog hl = RegionLog.Get(tags[j]).herdLogs[i];
                // Timid herds are left out of the summary.
                if (hl.HerdIsTimid()) { continue; }

                // The herd's first ooblet stands in for the whole herd.
                OobletStats os = hl.ooblets[0];

                OobletStats ogOobletType = OobletLibrary.Get().GetOobletType(os.oobletType.species);

                // The rarity's enum value indexes the species' variation previews, so rarity value
                // 1 picks element 1.
                OobletStats ogVariation = ogOobletType.GetVariationPreviewHelpers()[(int)os.rarity];

                // Each entry gets its own clone, so the UI models it builds stay separate.
                OobletDrawData odd = new OobletDrawData(ogVariation.Clone(), OobletLibrary.GetBiomeForScene(tags[j]));

                drawThese.Add(odd);
            }
        }

        drawThese = HelperMonkey.ClearDuplicates(drawThese);

        // The render callback is registered before FillList so the list can use it to draw its
        // items.
        lbh.renderDelegate += RenderOoblet;
        lbh.FillList(drawThese.Count);
    }

    private void RenderOoblet(int index, Transform root) {
        OobletStats os = drawThese[index].oobletStats;

        // Species the player has not seen are frozen with the greyed material and labelled "?".
        bool wasSeen = Stats.LoggedOoblet.OobletWasSeen(os.oobletType.species);
        if (wasSeen) {
            os.UIOoblet(4, false, true).TryFreeze(false);
        } else {
            os.UIOoblet(4, false, true).TryFreeze(true, GraphicsLibrary.Get().greyedOutOobletMatC);
        }

        // Gleamy and unusual colouring apply only to seen ooblets. The [oob] placeholder is
        // wrapped in a colour tag and then replaced by the name, e.g. a red colour gives
        // "<color=#FF0000>Name</color>".
        bool isGleamy = wasSeen && os.rarity == OobletSpeciesData.SpeciesVariation.Rarity.gleamy;
        bool isUnusual = wasSeen && os.rarity == OobletSpeciesData.SpeciesVariation.Rarity.unusual;

        root.Find("gleamy").gameObject.SetActive(isGleamy);
        string text = (isGleamy ? "<color=#" + ColorUtility.ToHtmlStringRGB(gleamyTextColor) + ">[oob]</color>" : "[oob]");
        if (isUnusual) {
            text = "<color=#" + ColorUtility.ToHtmlStringRGB(unusualTextColor) + ">[oob]</color>";
        }

        text = text.Replace("[oob]", os.oobletType.visualName_obj);
        


        root.Find("oobletName").GetComponent<ContainedText>().SetText(wasSeen ? text : "?");
        
        // The region label is shown even for unseen species.
        string s = SceneInfo.BiomeName(drawThese[index].biomeType);
        root.Find("oobletRegion").GetComponent<ContainedText>().SetText(s);
    }

    public void Update() {
        for (int i = 0; i < lbh.uiList.items.Length; i++) {
            drawThese[i].oobletStats.UIOoblet(4, false, true).BeDrawn(lbh.uiList.items[i].transform.Find("hk"));
        }
    }

    public void DoneBtn() {
        // Ignores presses while the panel is animating open or shut.
        if (closing || opening) { return; }

        End();
    }
    /// <summary>
    /// After closing, it also closes any generic modal and lets the day summary continue.
    /// </summary>
    void End() {
        BeginClose();
        UI_GenericModal.CloseIfInstanced();
        UI_DaySummary.ActionIfApplicable();
    }
}
