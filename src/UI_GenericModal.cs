/*
 * Modal backdrop with a tintable image. On close, its particle systems are detached and destroyed
 * after a delay, so they outlive the panel.
 */
using Prime31.ZestKit;
using UnityEngine;
using UnityEngine.UI;

public class UI_GenericModal : UI_Panel, IRecordInstance{
	public static UI_GenericModal instance;

	public Color[] randomizedColors;
	public Image modalImage;
	public ParticleSystem[] particles;

	public void RecordInstance(){
		instance = this;
	}
	public void RandomizeColor(){
		// The integer Range excludes its upper bound, so any colour in the array can be picked.
		SetColor(randomizedColors[UnityEngine.Random.Range(0,randomizedColors.Length)]);
	}
	public void SetColor(Color col){
		// Without an image, the colour is ignored.
		if(modalImage == null){ return; }
		modalImage.color = col;
	}

	public static void CloseIfInstanced(){
		if(instance && !instance.closing){
			instance.BeginClose();
		}
	}
	public override void OnPanelIsClosing(){
		ReleaseParticles();
	}

	void ReleaseParticles(){
		foreach(var one in particles){
			one.transform.parent = null;
			NewAutoDestroy.Particles(one, 1);
		}
	}
}
