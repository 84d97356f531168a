/*
 * Shows an ooblet's dance moves as one card per move. Init stores the ooblet, registers RenderCard
 * and fills one row per move. RenderCard draws each card's mesh and shows either the move name or
 * "?" depending on whether it is unlocked. While the panel is not closing, Update draws the ooblet
 * model at the hook each frame. It closes the panel on cancel once opening is done and this panel
 * is the top modal. OnPanelIsClosing ends the mesh renderers under the panel.
 */
using System;
using UnityEngine;

public class UI_MovesViewer : UI_Panel, IRecordInstance
{
	public static UI_MovesViewer instance;

	public ListBehaviourHandler cardRenderers;

	public OobletStats oobletToView;

	public Mesh msh;

	public Texture2D tex;

	public ContainedText header;

	public Transform oobletHook;

	public void RecordInstance()
	{
		instance = this;
	}

	public void Update()
	{
		if (!closing)
		{
			oobletToView.UIOoblet().BeDrawn(oobletHook);
			// Cancel is read only when this panel is fully open and topmost, so a cancel meant for
			// another modal does not close it.
			if (!opening && ManagerSingleton<UIManager>.I().highestModal == this)
			{
				InputController.GetInputObjects(out InputController inputController, out Rewired.Player player);
				if (inputController.CancelBtn(player))
				{
					BeginClose();
				}
			}
		}
	}

	public override void OnPanelIsClosing()
	{
		// The default GetComponentsInChildren overload collects only active renderers under this
		// panel.
		RenderUIMesh[] componentsInChildren = GetComponentsInChildren<RenderUIMesh>();
		foreach (RenderUIMesh renderUIMesh in componentsInChildren)
		{
			renderUIMesh.End();
		}
	}

	public void Init(OobletStats ooblet)
	{
		oobletToView = ooblet;
		int moveCount = ooblet.moveSet.moves.Length;
		cardRenderers.renderDelegate += RenderCard;
		cardRenderers.FillList(moveCount);
		header.SetText(ooblet.NickName + "'s dance moves");
	}

	private void RenderCard(int index, Transform root)
	{
		RenderUIMesh cardMesh = root.GetComponentInChildren<RenderUIMesh>();
		BattleMove_New visual = oobletToView.moveSet.moves[index].moveObj;
		bool hasBeenUnlocked = oobletToView.moveSet.moves[index].hasBeenUnlocked;
		// Every card is drawn with the same mesh and texture; unlocked moves then get extra
		// rendering from their move object.
		cardMesh.Render(msh, null, tex);
		// Exactly one of the two name labels is active, chosen by unlock state.
		root.Find("nameOfCard_unlocked").gameObject.SetActive(hasBeenUnlocked);
		root.Find("nameOfCard_locked").gameObject.SetActive(!hasBeenUnlocked);
		if (hasBeenUnlocked)
		{
			root.Find("nameOfCard_unlocked").GetComponent<ContainedText>().SetText(visual.visualName_obj);
			OtugItem.SpecialMeshRender_Static(cardMesh.GetRendereredMesh(), visual);
		}
		else
		{
			root.Find("nameOfCard_locked").GetComponent<ContainedText>().SetText("?");
		}
	}
}
