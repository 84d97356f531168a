using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the look of a model of the player (the one in the world, or UIPlayer's in the menus): the hair and face fuzz
/// the player has chosen, in their colours, on the head bone. It follows the choices as they change, and finds the
/// model's bones by name. It also merges layers of textures (a skin under clothes, a photo under its frame).
/// </summary>
public class PlayerCreator : MonoBehaviour
{
	/// <summary>
	/// The creator of the player's model in the world.
	/// </summary>
	public static PlayerCreator worldInstance;

	/// <summary>
	/// The player's skin, an index into ItemLibrary.playerSkins.
	/// </summary>
	public int skinTone;
	public string headBone = "Head";
	/// <summary>
	/// How far along the hair material's palette one hair colour is.
	/// </summary>
	public Vector2 hairColourStep = new Vector2(1f / 16f, 0f);

	readonly Dictionary<string, Transform> bones = new Dictionary<string, Transform>();
	const string hairObjectName = "playerCreator_hair";
	const string facialHairObjectName = "playerCreator_facialHair";
	HairMeshItem shownHair;
	HairMeshItem shownFacialHair;
	int shownHairColour = -1;
	int shownFacialHairColour = -1;

	void Awake()
	{
		if (GetComponentInParent<Player>() != null)
			worldInstance = this;
	}

	void OnDestroy()
	{
		if (worldInstance == this)
			worldInstance = null;
	}

	void Start()
	{
		UpdateHair();
	}

	void LateUpdate()
	{
		if (!ManagerSingleton<InventoryManager>.HasInstance)
			return;
		InventoryManager inv = ManagerSingleton<InventoryManager>.instance;
		if (inv.hair != shownHair || inv.facialHair != shownFacialHair || inv.hairColor != shownHairColour || inv.facialHairColour != shownFacialHairColour)
			UpdateHair();
	}

	/// <summary>
	/// The bone of that name anywhere in the model; the model itself when it has none.
	/// </summary>
	public Transform GetBone(string boneName)
	{
		Transform bone;
		if (bones.TryGetValue(boneName, out bone) && bone != null)
			return bone;
		bone = FindDeep(transform, boneName);
		if (bone == null)
			return transform;
		bones[boneName] = bone;
		return bone;
	}

	static Transform FindDeep(Transform root, string boneName)
	{
		foreach (Transform child in root)
		{
			if (child.name == boneName)
				return child;
			Transform found = FindDeep(child, boneName);
			if (found != null)
				return found;
		}
		return null;
	}

	/// <summary>
	/// Puts the hair and face fuzz that the player has now on the head, in their colours.
	/// </summary>
	public void UpdateHair()
	{
		InventoryManager inv = ManagerSingleton<InventoryManager>.I();
		shownHair = inv.hair;
		shownFacialHair = inv.facialHair;
		shownHairColour = inv.hairColor;
		shownFacialHairColour = inv.facialHairColour;
		Replace(hairObjectName, shownHair, shownHairColour);
		Replace(facialHairObjectName, shownFacialHair, shownFacialHairColour);
	}

	/// <summary>
	/// Takes off the head the object of that name (a copy of a coiffed model has one too) and puts on the hair.
	/// </summary>
	void Replace(string objectName, HairMeshItem hair, int colour)
	{
		Transform head = GetBone(headBone);
		foreach (Transform child in head)
		{
			if (child.name == objectName)
				Destroy(child.gameObject);
		}
		if (hair == null || hair.mesh == null)
			return;
		Material material = new Material(GraphicsLibrary.Get().hairMaterial);
		material.mainTextureOffset = hairColourStep * colour;
		GameObject go = HelperMonkey.MakeMesh_CustomMaterial(hair.mesh, material);
		go.name = objectName;
		go.transform.SetParent(head, false);
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.layer = gameObject.layer;
	}

	/// <summary>
	/// The player's bare skin: the texture of their skin tone.
	/// </summary>
	public static Texture2D GetUndressedTexture()
	{
		int tone = worldInstance != null ? worldInstance.skinTone : 0;
		return ItemLibrary.Get().playerSkins[tone].texture;
	}

	/// <summary>
	/// Lays the textures over one another in order (each over the ones before, by its alpha; a missing one is
	/// skipped) at the size of the first, and puts the result in the render texture, which is made anew if it is
	/// missing or of another size.
	/// </summary>
	public static void MergeTextureArray(Texture2D[] textures, ref RenderTexture result)
	{
		Texture2D merged = Merge(textures);
		if (merged == null)
			return;
		if (result == null || result.width != merged.width || result.height != merged.height)
		{
			if (result != null)
				RenderTexture.ReleaseTemporary(result);
			result = RenderTexture.GetTemporary(merged.width, merged.height, 0);
		}
		Graphics.Blit(merged, result);
		Destroy(merged);
	}

	/// <summary>
	/// The layers merged into a new texture at the size of the first; null when there is none. A layer of another
	/// size is stretched over it.
	/// </summary>
	static Texture2D Merge(Texture2D[] textures)
	{
		Texture2D first = null;
		for (int i = 0; i < textures.Length && first == null; i++)
			first = textures[i];
		if (first == null)
			return null;
		int w = first.width;
		int h = first.height;
		Color[] pixels = new Color[w * h];
		for (int i = 0; i < textures.Length; i++)
		{
			Texture2D layer = textures[i];
			if (layer == null || layer.width == 0 || layer.height == 0)
				continue;
			Color[] src = layer.GetPixels(0);
			for (int y = 0; y < h; y++)
			{
				int sy = y * layer.height / h;
				for (int x = 0; x < w; x++)
				{
					Color over = src[sy * layer.width + x * layer.width / w];
					Color under = pixels[y * w + x];
					float a = over.a + under.a * (1f - over.a);
					Color c = a > 0f ? (over * over.a + under * (under.a * (1f - over.a))) * (1f / a) : Color.clear;
					c.a = a;
					pixels[y * w + x] = c;
				}
			}
		}
		Texture2D merged = new Texture2D(w, h, TextureFormat.RGBA32, false);
		merged.SetPixels(pixels);
		merged.Apply();
		return merged;
	}
}
