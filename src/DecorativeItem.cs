/*
 * Lets decor items (paint, flooring, wallpaper) set the materials on their rendered mesh according
 * to decorData's type. Each decor type puts the decor texture, built with GenerateMat, and the
 * shared swatch material into the renderer's material slots in its own order. UI rendering calls
 * the base renderer first, then repaints the result for wallpaper.
 */
using UnityEngine;

public class DecorativeItem : CollectableItem
{
    public PlayerBuildingDecor decorData;

    public enum DecorativeCategory
	{
        NotApplicable,
        Paint,
        Flooring,
        Wallpaper
    }

    public override void SpecialMeshRender(GameObject renderedMesh)
    {
		if (decorData.type == PlayerBuildingDecor.DecorType.outerWalls)
		{
			// Outer walls put the overlay in the first material slot with the texture offset
			// doubled. Unity matches material slots to submeshes by index, so the order decides
			// which part gets which material.
			Material overlayMat = GraphicsLibrary.Get().GenerateMat(decorData.texture, decorData.textureOffset * 2);
			Material[] mats = new Material[]
			{
				overlayMat,
				GraphicsLibrary.Get().biggerSwatch
			};
			renderedMesh.GetComponent<MeshRenderer>().materials = mats;
		}


        if (decorData.type == PlayerBuildingDecor.DecorType.flooring || decorData.type == PlayerBuildingDecor.DecorType.innerWalls)
        {
            // Flooring and inner walls put the swatch first and the overlay second, at the plain
            // offset.
            Material overlayMat = GraphicsLibrary.Get().GenerateMat(decorData.texture, decorData.textureOffset);
            Material[] mats = new Material[]
            {
                GraphicsLibrary.Get().biggerSwatch,
                overlayMat
            };
            renderedMesh.GetComponent<MeshRenderer>().materials = mats;
        }
    }

	public override void RenderUIMesh(RenderUIMesh msh)
	{
        // The base call must run first so GetRendereredMesh has a mesh to repaint.
        base.RenderUIMesh(msh);

        GameObject uiRendered = msh.GetRendereredMesh();
		
        if(decorData.type == PlayerBuildingDecor.DecorType.innerWalls)
		{
            RenderWallpaperOnMesh(GraphicsLibrary.Get(), uiRendered.GetComponent<MeshRenderer>());
		}
    }

    public void RenderWallpaperOnMesh(GraphicsLibrary gl, MeshRenderer mr)
    {
        // The UI copy uses three quarters of the texture offset and tints the material with
        // decorData.color.
        Material texturedMat = gl.GenerateMat(decorData.texture, decorData.textureOffset * 0.75f);
        texturedMat.color = decorData.color;

        Material[] mats = new Material[]
        {
            gl.biggerSwatch,
            texturedMat
        };

        mr.materials = mats;
    }

    public bool IsWallpaper()
	{
        return decorData.type == PlayerBuildingDecor.DecorType.innerWalls;
	}

    public bool IsFlooring()
    {
        return decorData.type == PlayerBuildingDecor.DecorType.flooring;
    }

    public bool IsPaint()
    {
        return decorData.type == PlayerBuildingDecor.DecorType.outerWalls;
    }

    /// <summary>
    /// NotApplicable, and any other value, returns false.
    /// </summary>
    public bool IsGivenCategory(DecorativeCategory category)
	{
        switch(category)
		{
            case DecorativeCategory.Flooring:
                return IsFlooring();
            case DecorativeCategory.Paint:
                return IsPaint();
            case DecorativeCategory.Wallpaper:
                return IsWallpaper();
        }

        return false;
	}
}
