/*
 * Keeps a HUD indicator over a reconstitooter's top point and shows that machine's slurry total
 * and its progress on the current item. Init must run before Update, because Update reads both
 * stored references on every frame.
 */
using UnityEngine;
using Rewired;
using RewiredConsts;
using TMPro;
public class UI_ReconstitooterHUD : UI_Panel, IRecordInstance
{

    public static UI_ReconstitooterHUD instance;
    public Canvas cvs;
    NewReconstitooter rec;
    RegionData.ReconstitooterData recDat;
    public TMP_Text slurryNum;
    public UI_LinearMeter meter;
    public RectTransform indicator;

    public void RecordInstance()
    {
        instance = this;
    }
    public static bool ClosedOrClosing()
    {
        return instance == null || instance.closing;
    }
    public void Init(NewReconstitooter r, RegionData.ReconstitooterData dat)
    {
        rec = r;
        recDat = dat;
    }

    private void Update()
    {
        // Converts the machine's world position into a position on this canvas on every frame.
        indicator.anchoredPosition = ManagerSingleton<UIManager>.I().ScreenPosition(rec.top.position,false, cvs);
        slurryNum.text = recDat.slurry.ToString();

        // The meter shows progress against the first queued item's slurry value; with nothing
        // queued it reads 0 of 1.
        if (recDat.processingItems != null && recDat.processingItems.Count > 0)
            meter.SetValues(recDat.currentItem_progress, recDat.processingItems[0].slurryValue);
        else
            meter.SetValues(0, 1);
    }


}
