using UnityEngine;

/// <summary>
/// A character's face: the brow, eyes and mouth shown as frames of the face material's textures, with a blink now and
/// then. A freeze frame holds one face (a photo pose, an ooblet's reaction); an ooblet's comes off again once its
/// controller's face override has run out.
/// </summary>
public class FaceAnimator : MonoBehaviour
{
	public Renderer faceRenderer;
	/// <summary>
	/// Frames side by side in each of the face's textures.
	/// </summary>
	public int framesPerTexture = 4;
	public float blinkInterval = 4f;
	public float blinkDuration = 0.15f;

	public int brow;
	public FaceData.EyeType eye = FaceData.EyeType.open;
	public FaceData.MouthType mouth = FaceData.MouthType.closed;

	public bool frozen;
	public bool blinkFrozen;

	int shownBrow;
	FaceData.EyeType shownEye;
	FaceData.MouthType shownMouth;
	float nextBlink;
	bool blinking;
	OobletController ooblet;

	void Awake()
	{
		if (faceRenderer == null)
			faceRenderer = GetComponent<Renderer>();
		ooblet = GetComponentInParent<OobletController>();
		nextBlink = Time.time + blinkInterval;
		Unfreeze();
	}

	/// <summary>
	/// Holds this face, without blinking, until it is let go.
	/// </summary>
	public void DisplayFreezeFrame(int brow, FaceData.EyeType eye, FaceData.MouthType mouth)
	{
		frozen = true;
		blinking = false;
		shownBrow = brow;
		shownEye = eye;
		shownMouth = mouth;
		Apply();
	}

	/// <summary>
	/// Stops the blinking, with the eyes open.
	/// </summary>
	public void FreezeBlink()
	{
		blinkFrozen = true;
		blinking = false;
		Apply();
	}

	void Unfreeze()
	{
		frozen = false;
		shownBrow = brow;
		shownEye = eye;
		shownMouth = mouth;
		Apply();
	}

	void Update()
	{
		if (frozen && ooblet != null && ooblet.faceOverride == null)
			Unfreeze();
		if (frozen || blinkFrozen)
			return;
		if (!blinking && Time.time >= nextBlink)
		{
			blinking = true;
			Apply();
		}
		else if (blinking && Time.time >= nextBlink + blinkDuration)
		{
			blinking = false;
			nextBlink = Time.time + blinkInterval;
			Apply();
		}
	}

	void Apply()
	{
		if (faceRenderer == null)
			return;
		Material m = faceRenderer.material;
		m.SetTextureOffset("_BrowTex", Frame(shownBrow));
		m.SetTextureOffset("_EyeTex", Frame((int)(blinking ? FaceData.EyeType.closed : shownEye)));
		m.SetTextureOffset("_MouthTex", Frame((int)shownMouth));
	}

	Vector2 Frame(int index)
	{
		return new Vector2((float)index / Mathf.Max(1, framesPerTexture), 0f);
	}
}
