/*
 * Sticker item that draws its shared mesh and replacement texture and shows smaller in the UI.
 */
using UnityEngine;

public class StickerItem : OobletsItem
{
	public override Mesh GetMesh(int itemVariation = 0)
	{
		return mesh;
	}

	public override Texture2D GetTexture()
	{
		return replacementTexture;
	}

	public override float GetJunkGetSizeMultiplier()
	{
		// Gives a UI size of 2 × 0.6 = 1.2 in RenderUIMesh, against 3 for the default.
		return 0.6f;
	}
}
