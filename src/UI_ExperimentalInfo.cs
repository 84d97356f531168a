/*
 * Panel that records itself as the static instance and opens the persistent data folder through a
 * file URL.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_ExperimentalInfo : UI_Panel, IRecordInstance
{
    public static UI_ExperimentalInfo instance;

    public void RecordInstance()
    {
        instance = this;
    }

    public void OpenFileLoc()
    {
        var applicationPath = Application.persistentDataPath;
        Application.OpenURL("file://" + applicationPath);
    }
}
