/*
 * Shows a saving or deleting message, runs whatever is subscribed to action after a short delay,
 * then shows a completion message and closes the panel. The recorded static instance backs
 * ClosingOrClosed, which treats a missing panel as closed.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class UI_Saving : UI_Panel, IRecordInstance
{
    public static UI_Saving instance;

    public delegate void DoThis();
    public event DoThis action;

    public void RecordInstance()
    {
        UI_Saving.instance = this;
    }

    public void Go()
    {
        gameObject.GetComponentInChildren<TMP_Text>().text = "Saving...";
        StartCoroutine(Go_Routine("Game saved!"));
    }

    public void Go_Generic(string msg)
    {
        gameObject.GetComponentInChildren<TMP_Text>().text = msg;
    }

    public void Go_Delete()
    {
        gameObject.GetComponentInChildren<TMP_Text>().text = "Deleting...";
        StartCoroutine(Go_Routine("Save deleted!"));
    }

    /// <summary>
    /// All waits use real time, so the sequence keeps going when time scale is zero. action is
    /// cleared after it runs, so handlers added for one save do not run again on the next one.
    /// </summary>
    IEnumerator Go_Routine(string msg)
    {
        yield return new WaitForSecondsRealtime(0.5f);
        action();
        action = null;
        yield return new WaitForSecondsRealtime(0.35f);
        this.GetComponentInChildren<TMP_Text>().text = msg;
        yield return new WaitForSecondsRealtime(0.35f);
        BeginClose();
    }

    public static bool ClosingOrClosed()
    {
        if (instance == null) { return true; }
        if (instance.closing) { return true; }
        return false;
    }
}
