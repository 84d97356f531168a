/*
 * Shows candy with a random mesh variation and keeps the junk size at 1.
 */
using UnityEngine;

public class HalloweenCandyItem : NurnyItem
{
    public override Mesh GetUIMesh(bool center = false)
    {
        if (center)
        {
            // Centres a copy of one random variation, so the shared mesh is left unchanged.
            Mesh centeredMesh = Instantiate(GetUIMesh());
            CenterObjectPivot(centeredMesh);
            return centeredMesh;
        }

        return meshes[GetRandomVariation()];
    }

    public override float GetJunkGetSizeMultiplier()
    {
        return 1;
    }
}
