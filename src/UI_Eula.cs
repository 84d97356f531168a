/*
 * Shows the licence text until the player agrees. Agreement is stored in the save table of
 * contents and written to disk, so OpenIfNeverAgreed skips the panel on later launches.
 */
using Prime31.ZestKit;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_Eula:UI_Panel,IRecordInstance{
	public static UI_Eula instance;
	public TMP_Text t;
	public TextAsset eulaText;

	public void RecordInstance(){
		instance = this;
	}
	/// <summary>
	/// Opens the panel when the table of contents isn't loaded or the flag is still false.
	/// </summary>
	public static void OpenIfNeverAgreed(){
		if(OobletsTOCHolder.Loaded() && OobSave.OobletsTOC.Get().eulaAgreed){
			return;
		}
		UIManager.instance.GetPanel<UI_Eula>();
	}
	public void ApplyText(){
		t.text = EulaText();
	}
	/// <summary>
	/// Turns the [hl] and [hl2] markers into bold and italic coloured rich-text tags.
	/// </summary>
	string EulaText(){
		return eulaText.text
			.Replace("[hl]","<b><color=#FF5533>")
			.Replace("[/hl]","</b></color>")
			.Replace("[hl2]","<i><color=#C65887>")
			.Replace("[/hl2]","</i></color>")
			;
	}
	public void Agree(){
		OobSave.OobletsTOC.Get().eulaAgreed = true;
		OobSave.NewSaveManager.WriteFile_TOC();
		BeginClose();
	}
	/// <summary>
	/// The panel stays open; a centred, word-wrapped tip is shown for 4 seconds instead.
	/// </summary>
	public void Disagree(){
		UIManager.instance.GetPanel<UI_ErrorTip>().Init_CenterOfScreen("To play Ooblets, you must read and agree to the End User License Agreement. If you don't wish to agree, please close the application.",true,4);
	}
}
