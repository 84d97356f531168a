/*
 * Stub achievement manager: its debug GUI only reports that Steam is unavailable, and
 * initialization does nothing.
 */
using UnityEngine;

public class AchievementManager : ManagerSingleton<AchievementManager> {

    public static void Static_DebugGUI() {
        GUILayout.Box("Steam not available on this platform...", new GUILayoutOption[0]);
    }

    protected override void Init() { }
}
