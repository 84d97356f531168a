/*
 * Closes the current cutscene frame panel from anywhere through the instance recorded at creation.
 */
using UnityEngine;
using TMPro;
using Rewired;
using DG.Tweening;

public class UI_CutsceneFrame : UI_Panel, IRecordInstance {
	public static UI_CutsceneFrame instance;	
	public void RecordInstance(){
		instance = this;
	}
	
	public static void CloseLatest(){
		// Does nothing when no frame exists or when it is already closing.
		if (!instance) {
			return;
		}
		if (instance.closing) {
			return;
		}
		instance.BeginClose();
	}

}
