/*
 * Shows the sign notification and closes it by itself after the given number of seconds of real
 * time.
 */
using System.Collections;
using UnityEngine;

public class UI_Oobnet_SignNotif : UI_Panel, IRecordInstance
{
    public static UI_Oobnet_SignNotif instance;
    public void RecordInstance()
    {
        instance = this;
    }
    public void Init(float notifTime)
    {
        StartCoroutine(HideAfterTime(notifTime));
    }
    /// <summary>
    /// Uses unscaled time, so the delay also passes while the game is paused.
    /// </summary>
    IEnumerator HideAfterTime(float notifTime)
    {
        yield return new WaitForSecondsRealtime(notifTime);
        BeginClose();
    }
}
