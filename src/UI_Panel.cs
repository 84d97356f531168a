using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The base of the game's UI panels. UIManager.GetPanel makes a panel from its view and opens it with a tween;
/// BeginClose plays the tween back out and destroys it.
/// </summary>
public class UI_Panel : MonoBehaviour
{
	/// <summary>
	/// A modal panel takes the input focus (UIManager.highestModal, modalOpen); HUDs, alerts, tooltips and backdrops
	/// set this false in their view.
	/// </summary>
	public bool isModal = true;

	[NonSerialized]
	public bool opening;
	[NonSerialized]
	public bool closing;
	[NonSerialized]
	public int priority;
	[NonSerialized]
	public bool interactionsBlocked;
	/// <summary>
	/// Set by a panel while a modal it opened on top holds its input.
	/// </summary>
	[NonSerialized]
	public bool blockedByModals;

	[NonSerialized]
	UIPanelTween tween;
	[NonSerialized]
	Vector2 restPosition;
	[NonSerialized]
	Vector3 restScale;
	[NonSerialized]
	Coroutine tweenRoutine;
	[NonSerialized]
	readonly List<Selectable> blockedSelectables = new List<Selectable>();

	/// <summary>
	/// With the enlarged UI setting on, the panel's text grows by this factor.
	/// </summary>
	public virtual float fontSizeScale { get { return 1f; } }

	/// <summary>
	/// With the enlarged UI setting on, the panel is scaled to this percentage.
	/// </summary>
	public virtual int panelSizeScale { get { return 100; } }

	/// <summary>
	/// Runs once when the panel starts closing, before its closing tween.
	/// </summary>
	public virtual void OnPanelIsClosing()
	{
	}

	/// <summary>
	/// Runs once just before the panel's object is destroyed.
	/// </summary>
	public virtual void OnPanelIsDestroyed()
	{
	}

	/// <summary>
	/// Called by UIManager once the panel is in place and awake.
	/// </summary>
	internal void Open(UIPanelTween t, int p)
	{
		tween = t ?? new UIPanelTween();
		priority = p;
		ApplyEnlargedUI();
		RectTransform rt = transform as RectTransform;
		restPosition = rt != null ? rt.anchoredPosition : Vector2.zero;
		restScale = transform.localScale;
		if (tween.duration <= 0f || !gameObject.activeInHierarchy)
		{
			return;
		}
		opening = true;
		Place(0f, true);
		tweenRoutine = StartCoroutine(Animate(true));
	}

	void ApplyEnlargedUI()
	{
		if (MetaManager.instance == null || !MetaManager.instance.UserPrefs().EnlargedUIToggled())
		{
			return;
		}
		transform.localScale *= panelSizeScale / 100f;
		foreach (TMP_Text text in GetComponentsInChildren<TMP_Text>(true))
		{
			text.fontSize *= fontSizeScale;
		}
	}

	/// <summary>
	/// k = 0 is the tween's out position, k = 1 the panel's rest position.
	/// </summary>
	void Place(float k, bool open)
	{
		float eased = k * k * (3f - 2f * k);
		RectTransform rt = transform as RectTransform;
		if (rt != null)
		{
			rt.anchoredPosition = restPosition + (open ? tween.openOffset : tween.closeOffset) * (1f - eased);
		}
		transform.localScale = restScale * Mathf.Lerp(open ? tween.openScale : tween.closeScale, 1f, eased);
		if (tween.fade)
		{
			CanvasGroup group = GetComponent<CanvasGroup>();
			if (group == null)
			{
				group = gameObject.AddComponent<CanvasGroup>();
			}
			group.alpha = eased;
		}
	}

	IEnumerator Animate(bool open)
	{
		for (float t = 0f; t < tween.duration; t += Time.unscaledDeltaTime)
		{
			float k = t / tween.duration;
			Place(open ? k : 1f - k, open);
			yield return null;
		}
		Place(open ? 1f : 0f, open);
		tweenRoutine = null;
		if (open)
		{
			opening = false;
		}
		else
		{
			Finish(false);
		}
	}

	/// <summary>
	/// Starts closing: the focus leaves the panel at once, its controls take no more input, and the panel is destroyed
	/// once its tween has played out.
	/// </summary>
	public void BeginClose()
	{
		if (!StartClosing())
		{
			return;
		}
		if (tween == null || tween.duration <= 0f || !gameObject.activeInHierarchy)
		{
			Finish(false);
			return;
		}
		tweenRoutine = StartCoroutine(Animate(false));
	}

	/// <summary>
	/// Closes without the tween; the object goes at the end of the frame.
	/// </summary>
	public void BeginInstantClose()
	{
		if (StartClosing())
		{
			Finish(false);
		}
	}

	/// <summary>
	/// Closes without the tween and destroys the object now.
	/// </summary>
	public void CloseImmediate()
	{
		if (StartClosing())
		{
			Finish(true);
		}
	}

	bool StartClosing()
	{
		if (closing || this == null)
		{
			return false;
		}
		closing = true;
		opening = false;
		if (tweenRoutine != null)
		{
			StopCoroutine(tweenRoutine);
			tweenRoutine = null;
		}
		BlockInteractions();
		OnPanelIsClosing();
		return true;
	}

	void Finish(bool now)
	{
		OnPanelIsDestroyed();
		if (ManagerSingleton<UIManager>.HasInstance)
		{
			ManagerSingleton<UIManager>.instance.PanelGone(this);
		}
		if (now)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Puts the panel amount layers further forward: it draws (and takes the modal focus) above the panels of
	/// lower priority.
	/// </summary>
	public void ModalLayerMoveForward(int amount)
	{
		priority += amount;
		Canvas canvas = GetComponent<Canvas>();
		if (canvas != null)
		{
			canvas.sortingOrder += amount;
		}
		if (ManagerSingleton<UIManager>.HasInstance)
		{
			ManagerSingleton<UIManager>.instance.Reorder(this);
		}
	}

	/// <summary>
	/// Makes the panel's controls not interactable until UnblockInteractions; with deselect, the selected control is
	/// let go too.
	/// </summary>
	public void BlockInteractions(bool deselect = false)
	{
		interactionsBlocked = true;
		foreach (Selectable s in GetComponentsInChildren<Selectable>(true))
		{
			if (s.interactable)
			{
				s.interactable = false;
				blockedSelectables.Add(s);
			}
		}
		if (deselect && EventSystem.current != null)
		{
			EventSystem.current.SetSelectedGameObject(null);
		}
	}

	/// <summary>
	/// Gives back to the controls that BlockInteractions took it from.
	/// </summary>
	public void UnblockInteractions()
	{
		interactionsBlocked = false;
		foreach (Selectable s in blockedSelectables)
		{
			if (s != null)
			{
				s.interactable = true;
			}
		}
		blockedSelectables.Clear();
	}

	/// <summary>
	/// Sets the text of the object named childName under root (a path, or a name anywhere below it), through its
	/// ContainedText if it has one.
	/// </summary>
	public static void SetText(string childName, Transform root, string text)
	{
		Transform child = root.Find(childName);
		if (child == null)
		{
			child = FindDeep(root, childName);
		}
		if (child == null)
		{
			Debug.LogError("SetText: no " + childName + " under " + root.name);
			return;
		}
		ContainedText contained = child.GetComponent<ContainedText>();
		if (contained != null)
		{
			contained.SetText(text);
			return;
		}
		TMP_Text tmp = child.GetComponent<TMP_Text>();
		if (tmp != null)
		{
			tmp.text = text;
		}
		else
		{
			Debug.LogError("SetText: " + childName + " has no text");
		}
	}

	static Transform FindDeep(Transform root, string childName)
	{
		foreach (Transform child in root)
		{
			if (child.name == childName)
			{
				return child;
			}
			Transform found = FindDeep(child, childName);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
