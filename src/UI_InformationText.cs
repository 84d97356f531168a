/*
 * Shows one of three information popups: text only, text with a sprite, or text with a rendered
 * mesh. Each Go_ method activates its group, fills the titles and message and starts Ready, which
 * blocks closing until one unscaled second has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Rewired;
using Fabric;
using Prime31.ZestKit;

public class UI_InformationText : UI_Panel, IRecordInstance {
	public static UI_InformationText instance;

	public TMP_Text[] simple_title, mesh_title, graphic_title;
	
	public TMP_Text mesh_message, simple_message, graphic_message;
	
	public Image graphic_sprite;
	
	public RenderUIMesh msh; 
	
	public GameObject simpleGrp, meshGrp, graphicGrp;
	
	/// <summary>
	/// Set by Ready; until then Update and Done do not close the panel.
	/// </summary>
	bool ready;
	public void RecordInstance() {instance = this;}
	public void Go_Simple(string title, string message)
	{
		simpleGrp.SetActive(true);
		
		foreach(TMP_Text t in simple_title)
			t.text = title;
		
		simple_message.text = message;
		
		StartCoroutine(Ready());
	}
	
	public void Go_Graphic(string title, string message, Sprite graphic)
	{
		graphicGrp.SetActive(true);
		
		foreach(TMP_Text t in graphic_title)
			t.text = title;
		
		graphic_message.text = message;
		
		graphic_sprite.sprite = graphic;
		
		StartCoroutine(Ready());
	}
	
	public void Go_Mesh(string title, string message, Mesh mesh)
	{
		meshGrp.SetActive(true);
		
		foreach(TMP_Text t in mesh_title)
			t.text = title;
		
		mesh_message.text = message;
		
		msh.Render(mesh, GraphicsLibrary.Get().biggerSwatch);
		
		StartCoroutine(Ready());
	}
	
	IEnumerator Ready()
	{
		// Realtime wait, so the delay still ends while the game's time scale is zero.
		yield return new WaitForSecondsRealtime(1f);
		
		ready = true;
	}
	
	
	public override void OnPanelIsClosing()
	{
		foreach(RenderUIMesh msh in GetComponentsInChildren<RenderUIMesh>())
		{
			msh.End();
		}
	}
	
	public void Update()
	{
		if(closing)
			return;
			
		if(!ready)
			return;
		
		InputController con; Rewired.Player player;
		InputController.GetInputObjects(out con, out player);
		
		
		// Either the cancel or the confirm button closes the panel.
		if (con.CancelBtn(player) || con.ConfirmButton(player))
			BeginClose();
	}
	
	public static bool ClosingOrClosed()
	{
		// A missing instance counts as closed, so callers can poll this before or after the panel
		// exists.
		if(instance==null)
			return true;
		
		if(instance.closing)
			return true;
			
		return false;
	}
	
	public void Done()
	{
		if(!ready)
			return;
			
		BeginClose();
	}
}
