using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's ooblets in two lists: those following, and all the others. The labels given to Init go by
/// position: following submit, following alternate, others submit, others alternate.
/// </summary>
public class UI_GenericOobletListModule : MonoBehaviour
{
	public OobletListRenderer followingList;
	public OobletListRenderer othersList;
	public CanvasGroup canvasGroup;

	public void Init(string[] labels, bool useStencilShader, bool sortByStatus)
	{
		followingList.Init(Following(), Label(labels, 0), Label(labels, 1), useStencilShader, sortByStatus);
		othersList.Init(Others(), Label(labels, 2), Label(labels, 3), useStencilShader, sortByStatus);
		RefreshLists();
	}

	static string Label(string[] labels, int i)
	{
		return labels != null && i < labels.Length ? labels[i] : "";
	}

	static List<OobletStats> Following()
	{
		List<OobletStats> res = new List<OobletStats>();
		foreach (PlayerOoblet po in ManagerSingleton<OobletManager>.I().playerOoblets)
		{
			if (po != null && po.stats != null && po.stats.status == OobletStats.Status.following)
				res.Add(po.stats);
		}
		return res;
	}

	static List<OobletStats> Others()
	{
		List<OobletStats> res = new List<OobletStats>();
		foreach (PlayerOoblet po in ManagerSingleton<OobletManager>.I().playerOoblets)
		{
			if (po != null && po.stats != null && po.stats.status != OobletStats.Status.following)
				res.Add(po.stats);
		}
		return res;
	}

	public void SetSubmitAction(Action<OobletStats> a)
	{
		followingList.SetSubmitAction(a);
		othersList.SetSubmitAction(a);
	}

	public void SetHoverAction(Action<OobletStats> a)
	{
		followingList.SetHoverAction(a);
		othersList.SetHoverAction(a);
	}

	public void SetAltSubmitAction(Action<OobletStats> a)
	{
		followingList.SetAltSubmitAction(a);
		othersList.SetAltSubmitAction(a);
	}

	/// <summary>
	/// The first following ooblet, or the first of the others when none follows.
	/// </summary>
	public void SelectFirstOoblet()
	{
		List<OobletStats> following = Following();
		if (following.Count > 0)
		{
			followingList.SelectFirstOoblet();
			SelectRow(followingList.TransformOfOoblet(following[0]));
		}
		else
		{
			List<OobletStats> others = Others();
			othersList.SelectFirstOoblet();
			if (others.Count > 0)
				SelectRow(othersList.TransformOfOoblet(others[0]));
		}
	}

	static void SelectRow(Transform row)
	{
		if (row != null)
			ManagerSingleton<UIManager>.I().SelectAButton(row);
	}

	/// <summary>
	/// Both lists are filled anew from the ooblets' current statuses, and stacked one under the other.
	/// </summary>
	public void RefreshLists()
	{
		followingList.Refresh(Following());
		othersList.Refresh(Others());
		HookToBase_Arr_S(new Transform[] { followingList.transform, othersList.transform }, 20f, false);
	}

	public Transform TransformOfOoblet(OobletStats oob)
	{
		Transform t = followingList.TransformOfOoblet(oob);
		return t != null ? t : othersList.TransformOfOoblet(oob);
	}

	public void MakeInteractable(bool interactable)
	{
		if (canvasGroup == null)
			canvasGroup = GetComponent<CanvasGroup>();
		if (canvasGroup != null)
			canvasGroup.interactable = interactable;
	}

	/// <summary>
	/// Lays the sections out one after another, each spacing past the end of the one before: downwards, or
	/// to the right when horizontal.
	/// </summary>
	public static void HookToBase_Arr_S(Transform[] sections, float spacing, bool horizontal)
	{
		for (int i = 1; i < sections.Length; i++)
		{
			RectTransform prev = sections[i - 1] as RectTransform;
			RectTransform cur = sections[i] as RectTransform;
			if (prev == null || cur == null)
				continue;
			if (horizontal)
				cur.anchoredPosition = prev.anchoredPosition + new Vector2(prev.sizeDelta.x + spacing, 0f);
			else
				cur.anchoredPosition = prev.anchoredPosition - new Vector2(0f, prev.sizeDelta.y + spacing);
		}
	}
}
