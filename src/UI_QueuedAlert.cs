/*
 * Shows alerts from UIManager.alertQueue one at a time. Update closes the panel whenever
 * ShouldAlert fails, and starts AlertRoutine when no alert is running and the queue is non-empty.
 * The routine slides the container in, colours it, writes the text, counts down the duration,
 * slides out, and then removes the alert from the queue. An alert shown again after being begun
 * skips its sound, slide-in and typing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31.ZestKit;
using UnityEngine.UI;
using TMPro;

public class UI_QueuedAlert : UI_Panel, IRecordInstance
{
	public static UI_QueuedAlert instance;

	[System.Serializable]
	public class Alert
	{
		public string msg;
		public float duration;
		/// <summary>
		/// Counts up only while ShouldAlert holds, until it reaches duration.
		/// </summary>
		public float durationSoFar;

		public NumberLibrary.ColourPairing colour;

		/// <summary>
		/// Set when the routine first shows the alert; if it is already true, the alert is redrawn
		/// in place instead of replayed.
		/// </summary>
		public bool began;

		public AudioSequence sound;

		public Alert(string a, float d, NumberLibrary.ColourPairing cp)
		{
			colour = cp;
			msg = a;
			duration = d;
			durationSoFar = 0;
		}

		/// <summary>
		/// Returns the alert itself so the call can be chained on the result of NewAlert_B.
		/// </summary>
		public Alert AddSound(AudioSequence clip)
		{
			sound = clip;
			return this;
		}
	}

	/// <summary>
	/// True from the start of AlertRoutine until its alert is removed, so only one routine runs at
	/// a time.
	/// </summary>
	bool alerting;

	public NumberLibrary.ColourPairing[] colors;

	public RectTransform container;

	public static TextObject recipePieceAlert;

	//tweening 
	public EaseType easeType1;
	public EaseType easeType2;
	public float tweenTime1;
	public float tweenTime2;
	public float waitTime2;
	//tweening

	NewScrollingText sc;

	/// <summary>
	/// CalculateHeight uses this as the fixed width and adds heightPadding to the measured text
	/// height.
	/// </summary>
	public const float width = 1000;
	public const float heightPadding = 40;

	public void RecordInstance()
	{
		instance = this;
	}

    public override float fontSizeScale => 1.2f;

    public override int panelSizeScale => 115;

    /// <summary>
    /// Hands the message and options to UIManager.AlertWhenAppropriate and returns the Alert it
    /// gives back.
    /// </summary>
    public static Alert NewAlert_B(string alert, float duration = 1.3f, bool durationAsMultiplierOfMessageLength = false, int color = 0)
	{
		return ManagerSingleton<UIManager>.I().AlertWhenAppropriate(alert, duration, durationAsMultiplierOfMessageLength, color);
	}

	public static void LocalizeStrings()
	{
		recipePieceAlert = TextObject.Create("UI_QueuedAlert/recipePieceAlert", "You have collected {0} recipe pieces!\nAssemble them in your inventory using {1}");
	}

	void Update()
	{
		if(closing)
		{
			return;
		}

		if(!ShouldAlert())
		{
			BeginClose();
			return;
		}

		if(alerting)
		{
			return;
		}

		if(ManagerSingleton<UIManager>.I().alertQueue.Count > 0)
		{
			StartCoroutine(AlertRoutine());
		}
	}

	/// <summary>
	/// Requires no open modal, the normal game state, and a non-null, non-empty queue.
	/// </summary>
	public static bool ShouldAlert()
	{
		return !ManagerSingleton<UIManager>.I().modalOpen && ServiceSingleton<GameManager>.I().currentState == GameManager.GameState.normal && ManagerSingleton<UIManager>.I().alertQueue != null && ManagerSingleton<UIManager>.I().alertQueue.Count > 0;
	}

	System.Collections.IEnumerator AlertRoutine()
	{
		// Takes the head of the queue without removing it; removal happens only at the end.
		Alert alert = ManagerSingleton<UIManager>.I().alertQueue[0];
		
		bool alreadyBegan = false;
		if(alert.began)
		{
			alreadyBegan = true;
		}
		alert.began = true;

		PlaySound(alert, alreadyBegan);

		alerting = true;

		// The container is reset to y 144 and then moved to y -112, by tween for a new alert or
		// directly for one already begun.
		container.anchoredPosition = new Vector2(0f, 144f);
		if(!alreadyBegan)
		{
			container.ZKanchoredPositionTo(new Vector2(0f, -112f), tweenTime1).setEaseType(easeType1).start();
		}
		else
		{
			container.anchoredPosition = new Vector2(0f, -112f);
		}

		container.GetComponent<Image>().color = alert.colour.A;
		container.Find("bg").GetComponent<Image>().color = alert.colour.B;

		CalculateHeight(alert.msg);

		ScrollingText().GetComponent<TMP_Text>().color = alert.colour.C;

		if(!alreadyBegan)
		{
			ScrollingText().BeginWrite(ManagerSingleton<UIManager>.I().alertQueue[0].msg, false);
		}
		else
		{
			ScrollingText().WriteFinished(ManagerSingleton<UIManager>.I().alertQueue[0].msg);
		}

		// Time counts only while ShouldAlert holds, so the alert stays on screen for its full
		// duration even if it is paused partway.
		while(alert.durationSoFar < alert.duration)
		{
			if(ShouldAlert())
			{
				alert.durationSoFar += Time.deltaTime;
			}
			yield return null;
		}

		container.ZKanchoredPositionTo(new Vector2(0f, 144f), tweenTime2).setEaseType(easeType2).start();
		yield return new WaitForSeconds(waitTime2);

		// Removed by reference after the slide-out wait, which clears alerting so Update can start
		// the next alert.
		ManagerSingleton<UIManager>.I().alertQueue.Remove(alert);
		alerting = false;
	}

	void PlaySound(Alert alert, bool alreadyBegan)
	{
		if(!alreadyBegan)
		{
			if(alert.sound != null)
			{
				ServiceSingleton<AudioManager>.I().PlaySequence(alert.sound);
			}
			else
			{
				ServiceSingleton<AudioManager>.I().PlaySequence(AudioLibrary.Get().genericAlert);
			}
		}
	}

	/// <summary>
	/// The child lookup runs once, and the result is cached in sc.
	/// </summary>
	NewScrollingText ScrollingText()
	{
		if(sc != null)
		{
			return sc;
		}

		sc = GetComponentInChildren<NewScrollingText>();
		return sc;
	}

	/// <summary>
	/// Measures the text height and adds 40; for example, a height of 60 sets the WobbleDriver
	/// dimensions to 1000 by 100.
	/// </summary>
	public void CalculateHeight(string text)
	{
		float h = ScrollingText().CalculateHeight(text).y;

		Vector2 dims = new Vector2(width, h + heightPadding);

		GetComponentInChildren<WobbleDriver>().OverrideDims(dims);
	}
}
