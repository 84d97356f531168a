using System.Collections;
using UnityEngine;

/// <summary>
/// The wildlands deposit spot: the player leaves following ooblets here (they wander around it), opens the
/// wildlands panel, and brings back the ooblet found for a find-an-ooblet challenge to be scanned.
/// </summary>
public class OobletDepositInteractor : MonoBehaviour, IInteractable
{
	public Transform depositHook;
	public Transform scanHook;
	/// <summary>
	/// Bounces over the spot while the wildlands challenge is ready to be handed in.
	/// </summary>
	public GameObject bounce;

	public static TextObject depositHeader;

	static void LocalizeIfNeeded()
	{
		if (depositHeader == null)
			depositHeader = TextObject.Create("UI_Wildlands/depositHeader", "leave an ooblet in the wildlands");
	}

	void Start()
	{
		TryRefreshBounce();
		// The ooblets left here are about the spot again when the player comes back.
		foreach (OobletStats o in ManagerSingleton<OobletManager>.I().depositedOobletsInWildlands)
		{
			if (o.oobletInWorld == null)
			{
				o.oobletType.SpawnOoblet(o, transform.position, transform.rotation);
				Deposit(o);
			}
		}
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
			i.completeAction += OpenWildlands;
	}

	public bool CanBeInteractedWith()
	{
		return true;
	}

	public string[] FetchHeaders()
	{
		return new string[] { };
	}

	void OpenWildlands(PlayerInteraction i)
	{
		ManagerSingleton<UIManager>.I().GetPanel<UI_Wildlands>().Init();
	}

	public static void TryRefreshBounce()
	{
		OobletDepositInteractor dip = FindObjectOfType<OobletDepositInteractor>();
		if (dip == null || dip.bounce == null)
			return;
		WildlandsChallenge c = ManagerSingleton<QuestManager>.I().wildlandsC;
		dip.bounce.SetActive(c != null && c.ReadyToBeDone());
	}

	/// <summary>
	/// The player picks a following ooblet to leave here; it wanders around the spot from then on.
	/// </summary>
	public IEnumerator ChooseOobletRoutine_UI()
	{
		LocalizeIfNeeded();
		OobletStats chosen = null;
		bool done = false;
		UI_GenericOobletList list = ManagerSingleton<UIManager>.I().GetPanel<UI_GenericOobletList>();
		list.Init(depositHeader.ToString(), o => { chosen = o; done = true; }, o => { done = true; }, true, false);
		while (!done && UI_GenericOobletList.instance != null && !UI_GenericOobletList.instance.closing)
			yield return null;
		if (UI_GenericOobletList.instance != null && !UI_GenericOobletList.instance.closing)
			UI_GenericOobletList.instance.BeginClose();
		if (chosen != null)
			Deposit(chosen);
		if (UI_Wildlands.instance != null)
		{
			// The panel's list shows the ooblet just left, the latest first as when it opened.
			System.Collections.Generic.List<OobletStats> left = new System.Collections.Generic.List<OobletStats>(ManagerSingleton<OobletManager>.I().depositedOobletsInWildlands);
			left.Reverse();
			UI_Wildlands.instance.oobletList.Refresh(left);
			UI_Wildlands.instance.Refresh();
		}
	}

	void Deposit(OobletStats o)
	{
		OobletManager om = ManagerSingleton<OobletManager>.I();
		if (om.depositedOobletsInWildlands == null)
			om.depositedOobletsInWildlands = new System.Collections.Generic.List<OobletStats>();
		if (!om.depositedOobletsInWildlands.Contains(o))
			om.depositedOobletsInWildlands.Add(o);
		o.status = OobletStats.Status.inWildlands;
		OobletController oc = o.OC();
		if (oc == null)
			return;
		Transform hook = depositHook != null ? depositHook : transform;
		oc.transform.position = hook.position;
		oc.BecomeBehaviour<DepositedOoblet>();
	}

	/// <summary>
	/// The found ooblet is scanned at the spot and goes home; for the wildlands challenge, the wildlands panel
	/// then opens with the challenge done.
	/// </summary>
	public IEnumerator Scan_Routine(FollowBaby fb, OobletStats found, bool wildlandsChallenge)
	{
		ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.cutscene, 0f);
		OobletController oc = fb == null ? null : fb.OC();
		if (oc != null)
		{
			fb.doFollow = false;
			Transform hook = scanHook != null ? scanHook : transform;
			oc.GoHere(hook, false);
			OobletManager.Timeout tm = new OobletManager.Timeout();
			while (!oc.ReachedTarget() && !tm.TimedOut(4f))
				yield return null;
			oc.PlayStarjump();
		}
		yield return new WaitForSeconds(2f);
		if (oc != null)
			oc.PoofDestroy();
		if (found != null && ManagerSingleton<OobletManager>.I().hidingWildlandsOoblet == found)
			ManagerSingleton<OobletManager>.I().hidingWildlandsOoblet = null;
		ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.normal, 0f);
		if (wildlandsChallenge)
		{
			UI_Wildlands.CloseIfNotClosed();
			yield return null;
			ManagerSingleton<UIManager>.I().GetPanel<UI_Wildlands>().Init(true);
		}
		TryRefreshBounce();
	}
}
