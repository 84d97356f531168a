using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The feel of a button: it grows while pointed at or selected, can be shown disabled (greyed; the panels check
/// IsDisabled before acting on a click), and can repeat an action while held down.
/// </summary>
public class AltButtonJuice2 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler,
	IPointerDownHandler, IPointerUpHandler
{
	public float highlightScale = 1.1f;
	public Color disabledTint = new Color(0.6f, 0.6f, 0.6f, 1f);
	public float fadeTime = 0.15f;
	/// <summary>
	/// A held button repeats its action first after repeatDelay, then every repeatInterval (unscaled seconds).
	/// </summary>
	public float repeatDelay = 0.4f;
	public float repeatInterval = 0.1f;
	public float backingPadding = 40f;

	bool disabled;
	bool pointedAt;
	bool selected;
	bool held;
	float heldFor;
	float nextRepeat;
	Action repeatAction;
	Vector3 baseScale;
	bool baseScaleKnown;
	Color enabledColor = Color.white;
	bool enabledColorKnown;
	Coroutine fade;

	public bool IsDisabled()
	{
		return disabled;
	}

	/// <summary>
	/// Shows the button disabled; instant skips the fade.
	/// </summary>
	public void Disable(bool instant = false)
	{
		if (disabled)
		{
			return;
		}
		disabled = true;
		held = false;
		Tint(instant);
	}

	public void UnDisable(bool instant = false)
	{
		if (!disabled)
		{
			return;
		}
		disabled = false;
		Tint(instant);
	}

	void Tint(bool instant)
	{
		Image image = GetComponent<Image>();
		if (image == null)
		{
			return;
		}
		if (!enabledColorKnown)
		{
			enabledColor = image.color;
			enabledColorKnown = true;
		}
		Color target = disabled ? enabledColor * disabledTint : enabledColor;
		if (fade != null)
		{
			StopCoroutine(fade);
			fade = null;
		}
		if (instant || fadeTime <= 0f || !gameObject.activeInHierarchy)
		{
			image.color = target;
			return;
		}
		fade = StartCoroutine(Fade(image, target));
	}

	IEnumerator Fade(Image image, Color target)
	{
		Color from = image.color;
		for (float t = 0f; t < fadeTime; t += Time.unscaledDeltaTime)
		{
			image.color = Color.Lerp(from, target, t / fadeTime);
			yield return null;
		}
		image.color = target;
		fade = null;
	}

	/// <summary>
	/// While the button is held down the action repeats (the click itself is the first step, through the button).
	/// </summary>
	public void SetRepeatAction(Action action)
	{
		repeatAction = action;
	}

	/// <summary>
	/// Fits the button's backing to the width of its text.
	/// </summary>
	public void ResizeBacking()
	{
		RectTransform backing = transform as RectTransform;
		TMP_Text text = GetComponentInChildren<TMP_Text>();
		if (backing == null || text == null)
		{
			return;
		}
		backing.sizeDelta = new Vector2(text.GetPreferredValues().x + backingPadding, backing.sizeDelta.y);
	}

	/// <summary>
	/// Adds an EventTrigger entry to go (and the EventTrigger if it has none) that calls action on that event.
	/// </summary>
	public static void AddUIEvent(UnityAction<BaseEventData> action, EventTriggerType type, GameObject go)
	{
		EventTrigger trigger = go.GetComponent<EventTrigger>();
		if (trigger == null)
		{
			trigger = go.AddComponent<EventTrigger>();
		}
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = type;
		entry.callback.AddListener(action);
		trigger.triggers.Add(entry);
	}

	void Juice()
	{
		if (!baseScaleKnown)
		{
			baseScale = transform.localScale;
			baseScaleKnown = true;
		}
		transform.localScale = (pointedAt || selected) && !disabled ? baseScale * highlightScale : baseScale;
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		pointedAt = true;
		Juice();
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		pointedAt = false;
		held = false;
		Juice();
	}

	public void OnSelect(BaseEventData eventData)
	{
		selected = true;
		Juice();
	}

	public void OnDeselect(BaseEventData eventData)
	{
		selected = false;
		held = false;
		Juice();
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (repeatAction == null || disabled || eventData.button != PointerEventData.InputButton.Left)
		{
			return;
		}
		held = true;
		heldFor = 0f;
		nextRepeat = repeatDelay;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		held = false;
	}

	void Update()
	{
		if (!held || repeatAction == null || disabled)
		{
			return;
		}
		heldFor += Time.unscaledDeltaTime;
		if (heldFor >= nextRepeat)
		{
			nextRepeat += repeatInterval;
			repeatAction();
		}
	}
}
