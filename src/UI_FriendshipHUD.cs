/*
 * Friendship meter HUD for one NPC. Init plays an animated gain: the fast meter jumps to the new
 * total and the slow meter follows half a second later. If a next-level amount is given, both
 * meters restart from zero toward it. cantClose holds the panel open until that routine ends, and
 * TalkingToDailyNPC shows a still meter instead. Once unlocked, Update closes the panel on the
 * first frame the game is not in dialogue.
 */
using UnityEngine;
using System.Collections;
using NewCancel;
using System;
using Rewired;
using UnityEngine.UI;
using TMPro;
using Prime31.ZestKit;

public class UI_FriendshipHUD : UI_Panel, IRecordInstance {
    public static UI_FriendshipHUD instance;
	public Image portrait;
    public UI_LinearMeter fastMeter;
    public UI_LinearMeter slowMeter;
	public TMP_Text[] npcName;
	public ContainedText npcName_container;
    public CanvasGroup tooltip;
    public ParticleSystem poof;

    bool cantClose = false;

    static TextObject progressTooltip;
    public void RecordInstance() {
        instance = this;
    }
    public static void LocalizeStrings() {
        progressTooltip = TextObject.Create("UI_Misc/friendshipHud_progressTooltip", "Progress towards next sticker");
    }
    public void Init(int initialPoints, int totalPoints, int totalPoints_nextLevel, NPCName npc) {
        tooltip.GetComponent<ContainedText>().text = progressTooltip.ToString();
        JustDusplay(npc, initialPoints);
        cantClose = true;
        StartCoroutine(FullRoutine(initialPoints, totalPoints, totalPoints_nextLevel));
    }

    /// <summary>
    /// Both meters get the same value, so no gain is shown.
    /// </summary>
    public void JustDusplay(NPCName npc, int currentPoints) {
        tooltip.GetComponent<ContainedText>().text = progressTooltip.ToString();
        UI_NewDialogueBubble.DrawNPCName(npc, npcName_container, npcName);
        portrait.sprite = StaticNPCData.Get(npc).portrait;
        Meter(currentPoints, currentPoints);

        portrait.SetNativeSize();
    }

    /// <summary>
    /// The fast meter shows the target and the slow meter shows the start, so the visible gap is
    /// the gain.
    /// </summary>
    public void Meter(int initialPoints, int totalPoints) {
        fastMeter.HardSet(totalPoints, 80);
        slowMeter.HardSet(initialPoints, 80);
    }

    /// <summary>
    /// Half a second in, particles play and the shake amplitude tweens from 0 to 1, then back to 0
    /// after another half second.
    /// </summary>
    IEnumerator IncFX() {
        yield return new WaitForSeconds(0.5f);
        poof.Play();
        GetComponentInChildren<NewNewTest>().TweenAmp(0, 1, 0.4f);
        yield return new WaitForSeconds(0.5f);
        GetComponentInChildren<NewNewTest>().TweenAmp(1, 0, 0.4f);
    }

    IEnumerator FullRoutine(int meter_from, int meter_to, int meter_to_andThenSome) {
        StartCoroutine(IncFX());

        Meter(meter_from, meter_to);
        yield return new WaitForSeconds(0.5f);
        slowMeter.SetValues(meter_to, 80);
        yield return new WaitForSeconds(1);
        tooltip.ZKalphaTo(0, 0.5f).start();
        // A value above zero runs a second fill from 0; zero or less skips it.
        if(meter_to_andThenSome > 0) {
            yield return new WaitForSeconds(1);
            StartCoroutine(IncFX());

            Meter(0, meter_to_andThenSome);
            yield return new WaitForSeconds(0.5f);
            slowMeter.SetValues(meter_to_andThenSome, 80);
        }
        yield return new WaitForSeconds(1);
        cantClose = false;
	}

    /// <summary>
    /// A panel opened only by JustDusplay never sets cantClose, so it closes as soon as dialogue
    /// ends.
    /// </summary>
    void Update(){
		if(cantClose) {
			return;
		}

        if (ServiceSingleton<GameManager>.I().currentState == GameManager.GameState.dialogue) {
			return;
		}
		BeginClose();
    }

    public static void TalkingToDailyNPC(NPCName npc, int currentPoints) {
        // Does nothing while the friendship system is switched off.
        if (!SystemToggle.Friendship()) { return; }
        UIManager.instance.GetPanel<UI_FriendshipHUD>().JustDusplay(npc, currentPoints);
    }
}
