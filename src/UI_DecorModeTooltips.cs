/*
 * Shows decoration-mode button hints next to whatever the place helper is working on. Each frame
 * the panel turns the helper's world point into a screen position for the tooltip root and chooses
 * which hints to show from the helper's mode. While no place helper exists, the decorate button
 * starts select mode.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Rewired;

public class UI_DecorModeTooltips : UI_Panel, IRecordInstance {
	public static UI_DecorModeTooltips instance;
	public void RecordInstance() {
		instance = this;
	}
	[System.NonSerialized]
	public bool doingSomethingInWorld;
	public RectTransform tooltipsRoot;
	public GameObject deleteTooltip, editTooltip, rotateTooltip, placeTooltip;
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update() {
		if (closing) {
			return;
		}
		Vector3 worldPosition = WorldTooltipPosition();
		// The world point becomes an anchored position on this panel's own Canvas, so the root
		// moves with the object across frames.
		Vector2 screenPosition = ManagerSingleton<UIManager>.I().ScreenPosition(worldPosition, true, GetComponent<Canvas>());
		tooltipsRoot.anchoredPosition = screenPosition;
		
		if (!ManagerSingleton<PlaceItemHelper>.HasInstance) {
			InputController.GetInputObjects(out var conn, out var player);		
			if (conn.DecorateBtn(player)) {
				ManagerSingleton<PlaceItemHelper>.I().EnterSelectMode();
			}
		}
		ToggleTooltips();
	}
	private void ToggleTooltips() {
		// All hints are switched off first, so only the ones that fit the current mode and
		// selection stay on.
		deleteTooltip.SetActive(false);
		editTooltip.SetActive(false);
		rotateTooltip.SetActive(false);
		placeTooltip.SetActive(false);
		switch (ManagerSingleton<PlaceItemHelper>.I().mode) {
			// Placing and moving both show only the rotate and place hints.
			case (PlaceItemHelper.EditMode.place): case (PlaceItemHelper.EditMode.move): {
					rotateTooltip.SetActive(true);
					placeTooltip.SetActive(true);
				}
			break;
			case (PlaceItemHelper.EditMode.select): {
					// In select mode, delete and edit show only while something is under
					// selection.
					if (ManagerSingleton<PlaceItemHelper>.I().selectionCandidate != null) {
						deleteTooltip.SetActive(true);
						editTooltip.SetActive(true);
					}
				}
				break;
		}
	}
	Vector3 WorldTooltipPosition() {
		if (ManagerSingleton<PlaceItemHelper>.HasInstance) {
			switch (ManagerSingleton<PlaceItemHelper>.instance.mode) {
				case (PlaceItemHelper.EditMode.place): case (PlaceItemHelper.EditMode.move): {
					if (ManagerSingleton<PlaceItemHelper>.instance.unSnappedCursor != null) {
						// While placing or moving, the hints follow the snapped position of the
						// cursor rather than its raw position.
						return ManagerSingleton<PlaceItemHelper>.instance.SnappedPosition(ManagerSingleton<PlaceItemHelper>.instance.unSnappedCursor.position);
					}
					}
				break;
				case (PlaceItemHelper.EditMode.select): {
					if (ManagerSingleton<PlaceItemHelper>.I().selectionCandidate != null) {
						return ManagerSingleton<PlaceItemHelper>.I().selectionCandidate.position;
					}
					}
				break;
			}
		}
		// The fallback point is (-1000, -1000, -1000), used when there is no helper, no cursor, no
		// candidate or another mode.
		return Vector3.one * -1000;
	}

	public static void Close(){
		// Closing twice or with no instance is a no-op.
		if (instance != null) {
			if (!instance.closing) {
				instance.BeginClose();
			}
		}
	}
}
