using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shared art: materials, meshes, sprites and effects that code picks, the text highlight colours, and the
/// helpers that highlight text, grey out UI and centre meshes for UI rendering. Reached through DataLibrary.
/// </summary>
public class GraphicsLibrary : ScriptableObject
{
	public const string highlightHex = "#FFC02B";

	public Material biggerSwatch;
	public Material environmentSwatch;
	public Material justForGummies;
	public Material maskableUIMaterial;
	public Material hairMaterial;
	public Material greyedOutOobletMat_printer;
	public Material greyedOutOobletMatC;
	public Material cloudsMaterial;

	public Mesh gummiesMesh;
	public Mesh[] sprayBottleMeshes;
	public Mesh[] clouds;
	public Mesh rock;
	public float rockTime = 1f;
	public float rockScale = 1f;

	public Sprite trafficCone;
	public Sprite fallbackSprite;

	public GameObject groundPuff_forRock;
	public GameObject deWeedFX;
	public GameObject findOob;
	public GameObject airShinies;
	public GameObject eatEffect;

	public CameraSetting miningCam;

	public Color[] rainbowText;
	public string yellowColour = highlightHex;
	public string redxColour = "#FF4343";
	public string gummigigiesPriceText = "x";

	static readonly Dictionary<Mesh, Mesh> centered = new Dictionary<Mesh, Mesh>();
	static readonly Dictionary<Graphic, Color> greyedOut = new Dictionary<Graphic, Color>();

	public static GraphicsLibrary Get()
	{
		return DataLibrary.Get().graphicsLibrary;
	}

	/// <summary>
	/// Colours the parts between [hl] and [/hl], or the whole text if it has no such marks (an empty text stays empty).
	/// </summary>
	public static string Highlight(string s)
	{
		if (s != "" && !s.Contains("[hl]"))
		{
			return "<color=" + highlightHex + ">" + s + "</color>";
		}
		return s.Replace("[hl]", "<color=" + highlightHex + ">").Replace("[/hl]", "</color>");
	}

	/// <summary>
	/// s in the colour hex ("#RRGGBB"); an empty hex leaves s as it is.
	/// </summary>
	public string HighlightRichText(string s, string hex)
	{
		if (string.IsNullOrEmpty(hex))
		{
			return s;
		}
		return "<color=" + hex + ">" + s + "</color>";
	}

	public string HighlightRichText_Yellow(string s)
	{
		return HighlightRichText(s, yellowColour);
	}

	/// <summary>
	/// A swatch material showing tex from offset.
	/// </summary>
	public Material GenerateMat(Texture2D tex, Vector2 offset)
	{
		Material mat = new Material(biggerSwatch);
		mat.mainTexture = tex;
		mat.mainTextureOffset = offset;
		return mat;
	}

	/// <summary>
	/// A copy of the mesh moved so that its bounds are centred on its origin (made once per mesh).
	/// </summary>
	public static Mesh GetCentered(Mesh mesh)
	{
		if (mesh == null)
		{
			return null;
		}
		Mesh copy;
		if (centered.TryGetValue(mesh, out copy) && copy != null)
		{
			return copy;
		}
		copy = Instantiate(mesh);
		Vector3 centre = mesh.bounds.center;
		Vector3[] vertices = mesh.vertices;
		for (int i = 0; i < vertices.Length; i++)
		{
			vertices[i] -= centre;
		}
		copy.vertices = vertices;
		centered[mesh] = copy;
		return copy;
	}

	/// <summary>
	/// Greys out the images under root (and its texts with includeTexts; inactive ones too with includeInactive), or
	/// gives them back their colours.
	/// </summary>
	public static void GreyOut(GameObject root, bool grey, bool includeTexts = true, bool includeInactive = false)
	{
		foreach (Graphic graphic in root.GetComponentsInChildren<Graphic>(includeInactive))
		{
			if (!includeTexts && graphic is TMP_Text)
			{
				continue;
			}
			Color original;
			bool isGrey = greyedOut.TryGetValue(graphic, out original);
			if (grey && !isGrey)
			{
				greyedOut[graphic] = graphic.color;
				Color c = graphic.color;
				graphic.color = new Color(c.r * 0.5f, c.g * 0.5f, c.b * 0.5f, c.a);
			}
			else if (!grey && isGrey)
			{
				graphic.color = original;
				greyedOut.Remove(graphic);
			}
		}
	}
}
