/*
 * Runs a terminal-style screen for a server encounter. Init waits, then turns on the intro, win or
 * lose text and subscribes to its TerminalSequence finishing. The intro either ends the screen or
 * opens the battle planner with a forced server battle. Win and lose end the screen through
 * EventChain_BungleHQ. Update watches for the battle planner closing, so a cancelled battle also
 * ends the screen.
 */
using UnityEngine;
using System.Collections;

public class UI_SecurityServer : UI_Panel, IRecordInstance
{
    public static UI_SecurityServer instance;
    public delegate void DoThis();
    public GameObject introText;
    public GameObject winText;
    public GameObject loseText;
    public event DoThis serverTextDone;

    /// <summary>
    /// Holds the battle planner's open state from the previous frame, so Update acts only on a
    /// change.
    /// </summary>
    bool wasOpen;

    public void RecordInstance()
    {
        UI_SecurityServer.instance = this;
    }

    public void Init(DisplayTypes displayType, float textDelay)
    {
        StartCoroutine(WaitBeforeShowingText(displayType, textDelay));
    }

    IEnumerator WaitBeforeShowingText(DisplayTypes displayType, float textDelay)
    {
        // wait
        yield return new WaitForSecondsRealtime(textDelay);

        // activate text
        switch (displayType)
        {
            case DisplayTypes.intro:

                introText.SetActive(true);

                // If the server battle has more entries than NumberOfFollowBabies(true) returns,
                // the sequence shows its extra entries and then ends the screen. Otherwise it
                // shows no extra entries and leads into ShowBattle.
                if (EventLibrary.Get().bungleHq_serverBattle.Length > ManagerSingleton<OobletManager>.I().NumberOfFollowBabies(true))
                {
                    introText.GetComponent<TerminalSequence>().includeOtherEntries = true;
                    introText.GetComponent<TerminalSequence>().sequenceDone += ExitScreen;
                    break;
                } else
                {
                    introText.GetComponent<TerminalSequence>().includeOtherEntries = false;
                    introText.GetComponent<TerminalSequence>().sequenceDone += ShowBattle;
                }
                
                break;
            case DisplayTypes.win:
                winText.SetActive(true);
                winText.GetComponent<TerminalSequence>().sequenceDone += ExitScreen;
                break;
            case DisplayTypes.lose:
                loseText.SetActive(true);
                loseText.GetComponent<TerminalSequence>().sequenceDone += ExitScreen;
                break;
        }
    }

    public void ShowBattle()
    {
        BattlePlan plan = new BattlePlan();
        plan.shouldBeChallengingBattle = true;
        // Uses the length of bungleHq_serverBattle as the count, so the forced battle covers every
        // entry in that list.
        plan.CreateBattlePlan_ForceEvent(EventLibrary.Get().bungleHq_serverBattle.Length, EventLibrary.Get().bungleHq_serverBattle, BattlePlan.BattleType.ochServer);
        plan.CreatePreviewScene(GameObject.Find("previewSpawn").transform);
        ManagerSingleton<UIManager>.I().GetPanel<UI_BattlePlanner>().Init_Attack(plan);
        plan.EndSFS();
    }

    public void ExitScreen()
    {
        EventChain_BungleHQ.instance.ServerUIDone();
    }

    private void Update()
    {
        bool battlePlannerIsOpen = ManagerSingleton<UIManager>.I().GetOpenPanel<UI_BattlePlanner>() != null;
        if (wasOpen == battlePlannerIsOpen) { return; }
        wasOpen = battlePlannerIsOpen;

        // Only a change from open to closed, with playerCancelledBattle set, ends the screen.
        // Because wasOpen starts false, frames where the planner was never open do nothing.
        if (battlePlannerIsOpen == false && ManagerSingleton<OobletManager>.I().playerCancelledBattle == true)
        {
            ExitScreen();
        }
    }

    public enum DisplayTypes { intro, win, lose };
}
