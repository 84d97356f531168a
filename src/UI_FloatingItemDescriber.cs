/*
 * Floating item description box tied to a world transform. Position stores the transform, and
 * Update re-places the box every frame and draws a connector line from the box to the target. Most
 * setters return the panel, so calls can be chained, such as Position, then a mode, then
 * DescribeThis.
 */
using Rewired;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UI_FloatingItemDescriber:UI_Panel,IRecordInstance{
	public static UI_FloatingItemDescriber instance;
	public RectTransform root;
	public UI_SimpleItemDescriber describer;
	public RectTransform line;
	public override float fontSizeScale{
		get{
			return 1.2f;
		}
	}
	
	Transform cachedHk;
	RectTransform describerRtTr;
	Canvas mCachedCanvas;
	CanvasScaler mCachedScaler;

	public UI_FloatingItemDescriber Position(Transform hk){
		cachedHk = hk;
		Pos(hk);
		return this;
	}
	public UI_FloatingItemDescriber Mode_None(){
		describer.Mode_None();
		return this;
	}
	public UI_FloatingItemDescriber Mode_Inventory(){
		describer.Mode_Inventory();
		return this;
	}
	public UI_FloatingItemDescriber Mode_Slurry(){
		describer.Mode_Slurry();
		return this;
	}
	/// <summary>
	/// Does nothing when there is no instance or it is already closing; closes instantly by
	/// default.
	/// </summary>
	public static void CloseIfInstanced(bool instant = true){
		if(instance == null || instance.closing){
			return;
		}
		if(instant){
			instance.BeginInstantClose();
		}else{
			instance.BeginClose();
		}
	}

	StayOnScreenElement mSos;
	private void Awake()
    {
		mSos = GetComponent<StayOnScreenElement>();
    }

    private void Update(){
		if(cachedHk != null){
			Pos(cachedHk);
		}
	}

	void Pos(Transform hk){
		var screenPoint = ManagerSingleton<UIManager>.instance.UICam().WorldToScreenPoint(hk.position);
		mSos.UpdatePositionUICam(hk.position);
		line.position = hk.position;
		// The line is rotated toward the target and stretched along it, 20 units short; for
		// example, a distance of 120 gives a child height of 100.
		var dir = (Vector3)(line.anchoredPosition - mSos.sizeRectTr.anchoredPosition);
		dir.z = 0;
		var targetRotation = Quaternion.LookRotation(dir.normalized, Vector3.forward);
		line.localRotation = targetRotation;
		var rt = ( line.GetChild(0).transform as RectTransform);
		var n = rt.sizeDelta;
		n.y = dir.magnitude - 20f;
		rt.sizeDelta = n;
	}

	public UI_FloatingItemDescriber DescribeThis(CollectableItem itm){
		// A null item or an empty description hides both background images, while the describer
		// still renders.
		var isBlank = itm == null || itm.GetDescription() == "";
		(describer.transform.parent.GetComponent<Image>()).enabled = !isBlank;
		(describer.transform.parent.Find("bg").GetComponent<Image>()).enabled = !isBlank;
		describer.RenderDescription_Generic(itm);
		return this;
	}
	public void CustomDescription(string description, string header, OverallTag tag){
		describer.CustomDescription(description, header, tag);
	}
	public UI_FloatingItemDescriber HideTag(){
		describer.HideTag();
		return this;
	}
	public void RecordInstance(){
		instance = this;
	}
}
