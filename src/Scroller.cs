using System.Collections;
using System.Collections.Generic;
using Prime31.ZestKit;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Scrolls content by whole cells so the selected button stays between minPosition and maxPosition.
/// With keyboard and mouse the wheel drives it instead.
/// </summary>
public class Scroller : MonoBehaviour
{
	public Canvas cvs;
	UnityEngine.UI.Button[] buttons;
	public Transform maxPosition;
	public Transform minPosition;
	public float cellSize;
	public bool switchDirectionDebug;
	bool isScrolling = false;
	public RectTransform scrollRect;
	public Image theresMoreUpArrow;
	public Image theresMoreDownArrow;
	public int rowsOnScreen; //how many rows fit on the mask?
	public int totalRows; //how many rows are there in total?
	public float scrollTime = 0.3f; public EaseType ease = EaseType.SineInOut;
	public bool horizontal = false;

	EventSystem es;

	void Start()
	{
		cvs = GetComponentInParent<Canvas>();
		FetchButtons();
	}

	public void FetchButtons ()
	{
		buttons = GetComponentsInChildren<UnityEngine.UI.Button>();
	}

	public void CalculateRows(int totalItems, int itemsPerRow, int onScreen)
	{
		// Example: 10 items at 3 per row make 4 rows. rowsOnScreen is capped at totalRows, so
		// MaxScroll is never negative. Buttons are fetched again because the items may have
		// changed.
		var rowCountFl = (totalItems * 1f) / (itemsPerRow * 1f);
		totalRows = Mathf.CeilToInt(rowCountFl);
		rowsOnScreen = onScreen;
		if (rowsOnScreen > totalRows)
			rowsOnScreen = totalRows;

		FetchButtons();
	}

	public void KBMouse_Update()
	{
		//scroll wheel
		InputController controller;
		Rewired.Player player;
		InputController.GetInputObjects(out controller, out player);

		var sAxis = -controller.ScrollAxis(player);
		sAxis *= NumberLibrary.Get().scrollspeed;

		var moveBy = scrollRect.anchoredPosition;
		// A horizontal scroller ignores the wheel. A vertical one is clamped between 0 and
		// MaxScroll.
		if (!horizontal)
		{
			moveBy += (Vector2.up * sAxis) * Time.unscaledDeltaTime;
			if (moveBy.y < 0) moveBy.y = 0;
			if (moveBy.y > MaxScroll()) moveBy.y = MaxScroll();
		}
		scrollRect.anchoredPosition = moveBy;
	}

	/// <summary>
	/// Example: cellSize 100 with 12 rows and 5 on screen gives 700.
	/// </summary>
	public float MaxScroll()
	{
		return cellSize * (totalRows - rowsOnScreen);
	}

    public float HeightOfScrollView()
    {
		//take full cell size, then multiply by howe many can fit on mask
		return rowsOnScreen * cellSize;
    }

    public float HeightOfScrollRect()
    {
		//take full cell size, then multiply by the total number of rows
		return cellSize * totalRows;
    }

    void Update()
	{
		Arrows();



		if (MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse)
		{
			KBMouse_Update();
			return;
		}

		// Waits for a running scroll to finish so that steps do not stack on top of each other.
		if (!AButtonIsSelected()) return;
		if (isScrolling) return;

		if (!horizontal)
		{
			//Dn
			if (ES().currentSelectedGameObject.transform.position.y > maxPosition.position.y)
			{
				float distance = ES().currentSelectedGameObject.transform.position.y - maxPosition.position.y;
				// Converted from world units by scaleFactor * 0.01, then snapped to cells.
				// Example: 130 with cellSize 100 becomes 100.
				distance /= (cvs.scaleFactor * 0.01f);
				distance = Mathf.Round(distance / cellSize) * cellSize; //round to closest cell
				if (distance == 0) distance = cellSize; //rounding sometimes makes this 0, which can throw the scroller out of bounds.
				StartCoroutine(BeginScroll(distance));
			}

			//Up
			if (ES().currentSelectedGameObject.transform.position.y < minPosition.position.y)
			{
				float distance = ES().currentSelectedGameObject.transform.position.y - minPosition.position.y;
				distance /= (cvs.scaleFactor * 0.01f);
				distance = Mathf.Round(distance / cellSize) * cellSize; //round to closest cell
				if (distance == 0) distance = -cellSize; //rounding sometimes makes this 0, which can throw the scroller out of bounds.
				StartCoroutine(BeginScroll(distance));
			}
		}
		else
		{
			//right
			if (ES().currentSelectedGameObject.transform.position.x > maxPosition.position.x)
			{
				float distance = ES().currentSelectedGameObject.transform.position.x - maxPosition.position.x;
				distance /= (cvs.scaleFactor * 0.01f);
				distance = Mathf.Round(distance / cellSize) * cellSize; //round to closest cell
				if (distance == 0) distance = cellSize; //rounding sometimes makes this 0, which can throw the scroller out of bounds.
				StartCoroutine(BeginScroll(distance));
			}

			//left
			if (ES().currentSelectedGameObject.transform.position.x < minPosition.position.x)
			{
				float distance = ES().currentSelectedGameObject.transform.position.x - minPosition.position.x;
				distance /= (cvs.scaleFactor * 0.01f);
				distance = Mathf.Round(distance / cellSize) * cellSize; //round to closest cell
				if (distance == 0) distance = -cellSize; //rounding sometimes makes this 0, which can throw the scroller out of bounds.
				StartCoroutine(BeginScroll(distance));
			}
		}
	}

	/// <summary>
	/// The up arrow shows while any active button lies beyond maxPosition, the down arrow while one
	/// lies before minPosition; horizontal lists use x. Only buttons cached by FetchButtons are
	/// checked.
	/// </summary>
	void Arrows ()
	{
		if (theresMoreDownArrow == null || theresMoreUpArrow == null) return;

		bool showUp = false;
		bool showDn = false;
		for (int i = 0; i < buttons.Length; i++)
		{
			if (buttons[i] == null) continue;
			if (!buttons[i].gameObject.activeSelf) continue;
			if (!buttons[i].IsActive()) continue;


			if (!horizontal)
			{
				if (buttons[i].transform.position.y < minPosition.position.y)
					showDn = true;
				if (buttons[i].transform.position.y > maxPosition.position.y)
					showUp = true;
			}
			else
			{
				if (buttons[i].transform.position.x < minPosition.position.x)
					showDn = true;
				if (buttons[i].transform.position.x > maxPosition.position.x)
					showUp = true;
			}
			
		}

		theresMoreUpArrow.enabled = showUp;
		theresMoreDownArrow.enabled = showDn;
	}

	IEnumerator BeginScroll(float distance)
	{
		isScrolling = true;

		// The distance is negated unless switchDirectionDebug is set. The tween ignores the time
		// scale, so it still runs while the game is paused.
		float dist = (switchDirectionDebug == true ? 1f : -1f) * distance;
		var moveBy = scrollRect.anchoredPosition + ((horizontal ? Vector2.right : Vector2.up) * dist);
		var tween = scrollRect.ZKanchoredPositionTo(moveBy, scrollTime).setEaseType(ease).setIsTimeScaleIndependent();
		tween.start();

		while (tween.isRunning())
			yield return null;

		isScrolling = false;
		// The arrows are refreshed once the content has settled.
		Arrows();
	}

	bool AButtonIsSelected ()
	{
		if (buttons == null) return false;

		for (int i = 0; i < buttons.Length; i++)
		{
			if (buttons[i] == null) continue;
			if (ES().currentSelectedGameObject == buttons[i].gameObject)
				return true;
		}

		return false;
	}

	EventSystem ES()
	{
		// The EventSystem is looked up on first use and cached.
		if (es == null)
			es = FindObjectOfType<EventSystem>();
		return es;
	}
}
