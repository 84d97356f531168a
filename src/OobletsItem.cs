/*
 * Base data for every item. It holds the mesh, sprite, textures and text, and virtual hooks let
 * subclasses change how the item is shown. Display text goes through TextObject, keyed by object
 * name plus UUID, with the serialized strings as fallback text. RenderUIMesh ties the hooks
 * together: it reads the size multiplier, texture, material and mesh overrides to draw the item in
 * the UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class OobletsItem : ReferenceableObject
{
	public bool unusedAsset;

	public Mesh mesh;

	public Texture2D replacementTexture;

	public Texture2D forSale_replacementTexture;

	public Material replacementMaterial;

	public Sprite sprite;

	public Vector3 rotationForIcon;

	public string description;

	public string todoNotes;

	public string dispName;

	public string dispName_p;

	/// <summary>
	/// Each key joins the name and UUID, so two items that share a name still get separate text
	/// entries.
	/// </summary>
	public string description_obj => TextObject.Create("oobletsItem/description_" + name + "_" + referenceUUID, description).ToString();

	public string displayName_obj => TextObject.Create("oobletsItem/displayName_" + name + "_" + referenceUUID, dispName).ToString();

	public string displayName_plural_obj => TextObject.Create("oobletsItem/displayName_plural" + name + "_" + referenceUUID, dispName_p).ToString();

	public virtual Sprite Sprite => sprite;

	public virtual bool useReplacementTexture => replacementTexture != null;

	public virtual bool useReplacementTextureInShop => TextureInShop() != null;

	public virtual bool useReplacementMaterial => replacementMaterial != null;

	/// <summary>
	/// The sale texture wins over the general replacement texture. The result is null when neither
	/// is set.
	/// </summary>
	public Texture2D TextureInShop()
	{
		if (forSale_replacementTexture != null)
		{
			return forSale_replacementTexture;
		}
		if (replacementTexture != null)
		{
			return replacementTexture;
		}
		return null;
	}

	public virtual string GetDescription(bool appendDetails = true)
	{
		return "";
	}

	public virtual Mesh GetMesh(int itemVariation = 0)
	{
		return mesh;
	}

	/// <summary>
	/// Any amount other than exactly 1 asks for the plural, so 0 items reads as plural too.
	/// </summary>
	public string QuantifiedName(int amt)
	{
		return DisplayName(amt != 1);
	}

	public virtual Texture2D GetTexture()
	{
		return replacementTexture;
	}

	public virtual float GetJunkGetSizeMultiplier()
	{
		return 1.5f;
	}

	public virtual float GetSparkleSpendMultiplier()
	{
		return 1f;
	}

	public virtual Mesh GetUIMesh(bool center = false)
	{
		return mesh;
	}

	/// <summary>
	/// An empty plural text falls back to the singular name.
	/// </summary>
	public virtual string DisplayName(bool plural = false)
	{
		if (!plural)
		{
			return displayName_obj;
		}
		if (!(displayName_plural_obj == ""))
		{
			return displayName_plural_obj;
		}
		return displayName_obj;
	}

	/// <summary>
	/// Plain OobletsItem instances always get false. Only CollectableItem subclasses tagged
	/// junkGetFaceForward face forward.
	/// </summary>
	public bool JunkGet_FaceForward()
	{
		if (!(this is CollectableItem collectableItem))
		{
			return false;
		}
		if (collectableItem == null)
		{
			return false;
		}
		if (!collectableItem.IsTaggedAs(ItemTag.junkGetFaceForward))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// The UI size is twice the junk size multiplier: 3 with the default 1.5, or 1.2 for a
	/// sticker's 0.6. The texture path passes a null material. Otherwise the replacement material
	/// is used, or the shared swatch when there is none.
	/// </summary>
	public virtual void RenderUIMesh(RenderUIMesh msh)
	{
		msh.sizeMultiplier = 2f * GetJunkGetSizeMultiplier();
		if (useReplacementTexture)
		{
			msh.Render(GetUIMesh(center: true), null, GetTexture());
		}
		else
		{
			msh.Render(GetUIMesh(center: true), useReplacementMaterial ? replacementMaterial : GraphicsLibrary.Get().biggerSwatch);
		}
		if (JunkGet_FaceForward())
		{
			msh.FaceForward();
		}
	}

	public virtual void DrawSprite(Image img)
	{
		img.sprite = Sprite;
		img.transform.localScale = Vector3.one;
	}

	public virtual bool PreciousOrRare()
	{
		return false;
	}
}
