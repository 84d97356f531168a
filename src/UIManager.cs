using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Holds the UI: its camera and canvas, the open panels in drawing order (priority, then the order they opened in),
/// the modal focus, the queue of alerts, and the slides and fades of panel sections.
/// A panel's view is the prefab at Resources "UI/&lt;panel class name&gt;" (src/Resources/UI/UI_ErrorTip.json).
/// </summary>
public class UIManager : ManagerSingleton<UIManager>
{
	public const string viewFolder = "UI/";

	[NonSerialized]
	public List<UI_QueuedAlert.Alert> alertQueue = new List<UI_QueuedAlert.Alert>();

	Camera uiCamera;
	Camera mainCameraCache;
	Transform uiRoot;
	Transform staging;
	readonly List<UI_Panel> openPanels = new List<UI_Panel>();
	readonly Dictionary<Type, GameObject> views = new Dictionary<Type, GameObject>();
	readonly Dictionary<UnityEngine.Object, Coroutine> sectionRoutines = new Dictionary<UnityEngine.Object, Coroutine>();

	public Camera mainCamera
	{
		get
		{
			if (mainCameraCache == null)
			{
				mainCameraCache = Camera.main;
			}
			return mainCameraCache;
		}
	}

	protected override void Init()
	{
		GameObject cam = new GameObject("UICam", typeof(Camera));
		cam.transform.SetParent(transform, false);
		// A camera-space canvas lies in front of its camera (at its plane distance).
		cam.transform.localPosition = new Vector3(0f, 0f, -100f);
		uiCamera = cam.GetComponent<Camera>();
		uiCamera.orthographic = true;

		GameObject canvas = new GameObject("UI", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler));
		canvas.transform.SetParent(transform, false);
		canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
		canvas.GetComponent<Canvas>().worldCamera = uiCamera;
		uiRoot = canvas.transform;
		// The engine sizes a camera-space canvas to its camera's view: a hundredth of a world unit a canvas unit.
		uiRoot.localScale = Vector3.one * 0.01f;
		// The panels' root holds the canvas settings too: a panel's part may look for its canvas at transform.root.
		Canvas rootCanvas = gameObject.AddComponent<Canvas>();
		rootCanvas.renderMode = RenderMode.ScreenSpaceCamera;
		rootCanvas.worldCamera = uiCamera;

		// New panels wait here, inactive, until their instance is recorded.
		staging = new GameObject("Staging").transform;
		staging.SetParent(transform, false);
		staging.gameObject.SetActive(false);

		if (EventSystem.current == null)
		{
			new GameObject("EventSystem", typeof(EventSystem)).transform.SetParent(transform, false);
		}
	}

	public Camera UICam()
	{
		return uiCamera;
	}

	/// <summary>
	/// The open panel of type T if there is one (not closing), or a new one made from its view: its instance is
	/// recorded before its Awake, and it opens with the tween (its default one if null). Higher priorities draw above.
	/// </summary>
	public T GetPanel<T>(UIPanelTween tween = null, int priority = 0) where T : UI_Panel
	{
		T panel = GetOpenPanel<T>();
		if (panel != null)
		{
			return panel;
		}
		GameObject view = GetPanelPrefabByType(typeof(T));
		if (view == null)
		{
			Debug.LogError("UIManager: no view for " + typeof(T).Name + " at Resources/" + viewFolder + typeof(T).Name);
			return null;
		}
		GameObject go = Instantiate(view, staging);
		go.name = view.name;
		panel = go.GetComponent<T>();
		if (panel == null)
		{
			Debug.LogError("UIManager: the view " + view.name + " has no " + typeof(T).Name);
			Destroy(go);
			return null;
		}
		panel.priority = priority;
		Insert(panel);
		IRecordInstance record = panel as IRecordInstance;
		if (record != null)
		{
			record.RecordInstance();
		}
		go.transform.SetParent(uiRoot, false);
		SortPanels();
		if (panel != null && !panel.closing)
		{
			panel.Open(tween, priority);
		}
		return panel;
	}

	/// <summary>
	/// The newest open panel of type T that is not closing, or null.
	/// </summary>
	public T GetOpenPanel<T>() where T : UI_Panel
	{
		for (int i = openPanels.Count - 1; i >= 0; i--)
		{
			T panel = openPanels[i] as T;
			if (panel != null && !panel.closing)
			{
				return panel;
			}
		}
		return null;
	}

	public GameObject GetPanelPrefabByType(Type panelType)
	{
		GameObject view;
		if (!views.TryGetValue(panelType, out view) || view == null)
		{
			view = Resources.Load<GameObject>(viewFolder + panelType.Name);
			views[panelType] = view;
		}
		return view;
	}

	/// <summary>
	/// Puts the panel after every open panel of its priority or lower.
	/// </summary>
	void Insert(UI_Panel panel)
	{
		int index = openPanels.Count;
		while (index > 0 && (openPanels[index - 1] == null || openPanels[index - 1].priority > panel.priority))
		{
			index--;
		}
		openPanels.Insert(index, panel);
	}

	/// <summary>
	/// Called by a panel whose priority changed.
	/// </summary>
	internal void Reorder(UI_Panel panel)
	{
		if (openPanels.Remove(panel))
		{
			Insert(panel);
			SortPanels();
		}
	}

	void SortPanels()
	{
		openPanels.RemoveAll(p => p == null);
		foreach (UI_Panel panel in openPanels)
		{
			if (panel.transform.parent == uiRoot)
			{
				panel.transform.SetAsLastSibling();
			}
		}
	}

	/// <summary>
	/// Called by a panel as it is destroyed.
	/// </summary>
	internal void PanelGone(UI_Panel panel)
	{
		openPanels.Remove(panel);
	}

	/// <summary>
	/// The topmost open modal panel that is not closing, or null.
	/// </summary>
	public UI_Panel highestModal
	{
		get
		{
			for (int i = openPanels.Count - 1; i >= 0; i--)
			{
				UI_Panel panel = openPanels[i];
				if (panel != null && panel.isModal && !panel.closing)
				{
					return panel;
				}
			}
			return null;
		}
	}

	public bool modalOpen
	{
		get { return highestModal != null; }
	}

	/// <summary>
	/// True when a modal panel that is not closing lies above this one.
	/// </summary>
	public bool NewerModalsExist(UI_Panel panel)
	{
		int index = openPanels.IndexOf(panel);
		if (index < 0)
		{
			return modalOpen && highestModal != panel;
		}
		for (int i = index + 1; i < openPanels.Count; i++)
		{
			if (openPanels[i] != null && openPanels[i].isModal && !openPanels[i].closing)
			{
				return true;
			}
		}
		return false;
	}

	public void CloseAllModals()
	{
		foreach (UI_Panel panel in openPanels.ToArray())
		{
			if (panel != null && panel.isModal && !panel.closing)
			{
				panel.BeginClose();
			}
		}
	}

	/// <summary>
	/// Closes every panel at once (a restart).
	/// </summary>
	public void CloseAllPanels()
	{
		foreach (UI_Panel panel in openPanels.ToArray())
		{
			if (panel != null)
			{
				panel.BeginInstantClose();
			}
		}
		alertQueue.Clear();
	}

	/// <summary>
	/// Selects the control on t, or else the first interactable one below it.
	/// </summary>
	public void SelectAButton(Transform t)
	{
		if (t == null || EventSystem.current == null)
		{
			return;
		}
		Selectable chosen = t.GetComponent<Selectable>();
		if (chosen == null || !chosen.IsInteractable())
		{
			chosen = null;
			foreach (Selectable s in t.GetComponentsInChildren<Selectable>())
			{
				if (s.IsInteractable())
				{
					chosen = s;
					break;
				}
			}
		}
		if (chosen != null)
		{
			EventSystem.current.SetSelectedGameObject(chosen.gameObject);
		}
	}

	/// <summary>
	/// Hides or shows the whole UI (its camera draws it or not).
	/// </summary>
	public void ToggleUI(bool show)
	{
		uiCamera.enabled = show;
	}

	public void ToggleUI()
	{
		ToggleUI(!uiCamera.enabled);
	}

	/// <summary>
	/// Moves section from where from is to where to is over duration (unscaled seconds). show says whether the
	/// section is interactable (through its CanvasGroup, if it has one).
	/// </summary>
	public void SlideSection(Transform section, Transform from, Transform to, bool show = true, float duration = 0.25f)
	{
		StopSectionRoutine(section);
		SetShown(section, show);
		sectionRoutines[section] = StartCoroutine(Slide(section, from.position, to.position, duration));
	}

	public void SlideSection_Instant(Transform section, Transform to, bool show = true)
	{
		StopSectionRoutine(section);
		SetShown(section, show);
		section.position = to.position;
	}

	public void FadeSection(CanvasGroup section, bool show, float duration = 0.25f)
	{
		StopSectionRoutine(section);
		section.interactable = show;
		sectionRoutines[section] = StartCoroutine(Fade(section, show ? 1f : 0f, duration));
	}

	void StopSectionRoutine(UnityEngine.Object section)
	{
		Coroutine running;
		if (sectionRoutines.TryGetValue(section, out running))
		{
			if (running != null)
			{
				StopCoroutine(running);
			}
			sectionRoutines.Remove(section);
		}
	}

	static void SetShown(Transform section, bool show)
	{
		CanvasGroup group = section.GetComponent<CanvasGroup>();
		if (group != null)
		{
			group.interactable = show;
		}
	}

	IEnumerator Slide(Transform section, Vector3 from, Vector3 to, float duration)
	{
		for (float t = 0f; t < duration; t += Time.unscaledDeltaTime)
		{
			if (section == null)
			{
				yield break;
			}
			float k = t / duration;
			section.position = Vector3.Lerp(from, to, k * k * (3f - 2f * k));
			yield return null;
		}
		if (section != null)
		{
			section.position = to;
			sectionRoutines.Remove(section);
		}
	}

	IEnumerator Fade(CanvasGroup section, float to, float duration)
	{
		float from = section.alpha;
		for (float t = 0f; t < duration; t += Time.unscaledDeltaTime)
		{
			if (section == null)
			{
				yield break;
			}
			section.alpha = Mathf.Lerp(from, to, t / duration);
			yield return null;
		}
		if (section != null)
		{
			section.alpha = to;
			sectionRoutines.Remove(section);
		}
	}

	/// <summary>
	/// Where a world point shows on the canvas, as an anchored position from the canvas's centre. With
	/// offscreenWhenBehind, a point behind the camera is put far off the canvas.
	/// </summary>
	public Vector2 ScreenPosition(Vector3 worldPosition, bool offscreenWhenBehind, Canvas canvas)
	{
		Camera cam = mainCamera;
		Vector3 screen = cam != null ? cam.WorldToScreenPoint(worldPosition) : worldPosition;
		if (offscreenWhenBehind && screen.z < 0f)
		{
			return new Vector2(-100000f, -100000f);
		}
		float scale = canvas != null && canvas.scaleFactor > 0f ? canvas.scaleFactor : 1f;
		return new Vector2((screen.x - Screen.width * 0.5f) / scale, (screen.y - Screen.height * 0.5f) / scale);
	}

	/// <summary>
	/// Queues an alert for UI_QueuedAlert, which shows the queue whenever no modal is open. color indexes the
	/// alert panel's colours; with durationAsMultiplierOfMessageLength the duration is seconds per character.
	/// </summary>
	public UI_QueuedAlert.Alert AlertWhenAppropriate(string msg, float duration, bool durationAsMultiplierOfMessageLength, int color)
	{
		if (durationAsMultiplierOfMessageLength)
		{
			duration *= msg.Length;
		}
		GameObject view = GetPanelPrefabByType(typeof(UI_QueuedAlert));
		UI_QueuedAlert alertView = view != null ? view.GetComponent<UI_QueuedAlert>() : null;
		NumberLibrary.ColourPairing colour = default(NumberLibrary.ColourPairing);
		if (alertView != null && alertView.colors.Length > 0)
		{
			colour = alertView.colors[Mathf.Clamp(color, 0, alertView.colors.Length - 1)];
		}
		UI_QueuedAlert.Alert alert = new UI_QueuedAlert.Alert(msg, duration, colour);
		alertQueue.Add(alert);
		ShowAlertsIfAppropriate();
		return alert;
	}

	void ShowAlertsIfAppropriate()
	{
		if (GetOpenPanel<UI_QueuedAlert>() == null && UI_QueuedAlert.ShouldAlert())
		{
			GetPanel<UI_QueuedAlert>();
		}
	}

	void Update()
	{
		// Alerts held back by a modal or a cutscene show once it is over.
		if (alertQueue.Count > 0)
		{
			ShowAlertsIfAppropriate();
		}
	}

	/// <summary>
	/// Cuts s to at most maxLength characters, ending in "..." when it was cut.
	/// </summary>
	public static string ElipsisTruncate(string s, int maxLength)
	{
		if (s == null || s.Length <= maxLength)
		{
			return s;
		}
		return s.Substring(0, Mathf.Max(0, maxLength - 3)) + "...";
	}
}
