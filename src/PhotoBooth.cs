/*
 * Runs a paid photo-booth scene, from confirming payment through capturing, keeping and exporting
 * photos. An interaction confirms payment, then a planner picks the ooblets, and a coroutine plays
 * the enter animation and takes several shots. For each shot the scene is staged by cloning the
 * human and ooblets onto a pose group, and a camera is rendered into reused textures. Each shot
 * waits for the player to keep, download or dismiss the photo before the next one starts, because
 * the image id and textures are shared fields. Money is deducted only after all shots finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Prime31.ZestKit;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.ImageEffects;

public class PhotoBooth : MonoBehaviour, IInteractable, IStandHelper
{
	/// <summary>
	/// Inspector toggle: when set, Update stages and captures one photo without showing it, then
	/// clears the flag.
	/// </summary>
	public bool retake = false;

	private GameObject humanClone;

	public RuntimeAnimatorController playerAnimator;

	/// <summary>
	/// How many capture cycles TakeMUltiplePhotos_Routine runs per payment.
	/// </summary>
	public int numberOfShots = 4;

	public Transform camHk;

	public Transform fallbackHumanHook;

	public Transform curtain;

	public Transform curtain_open;

	public Transform curtain_closed;

	public Material curtainMaterial;

	/// <summary>
	/// One entry is picked at random as the curtain texture for each shot.
	/// </summary>
	public Texture2D[] curtains;

	/// <summary>
	/// When assigned, every shot uses this pose group; when null, a random one is found in the
	/// scene each shot.
	/// </summary>
	public PhotoBoothPoseGrp displayPose;

	public const int costOfPhotos = 10;

	/// <summary>
	/// These static texts stay null until LocalizeStrings runs, so it must be called before the
	/// booth is used.
	/// </summary>
	private static TextObject notEnoughGummies;

	private static TextObject payConfirmation;

	private static TextObject tooManyPhotosConfirmation;
	
	private static TextObject deleteTooltip;

	/// <summary>
	/// Read by PlayerEnterRoutine as four delays in order, so each array needs at least four
	/// entries.
	/// </summary>
	public float[] enterTiming;

	public float[] exitTiming;

	public Transform animHook;

	/// <summary>
	/// Filled from the planner's selection with empty slots removed; its order sets which "ooblet"
	/// hook each clone uses.
	/// </summary>
	private List<PlayerOoblet> chosenOoblets;

	public Material flashMaterial;

	public Light flashLight;

	private float flashValue;

	public CameraSetting cameraSetting;

	public AudioSequence curtainSound;

	public AudioSequence cameraSound;

	public Camera cam;

	public DaySchedule photoBoothLighting;

	/// <summary>
	/// Set per shot and read later by KeepPhoto and DownloadPhoto, so it refers to the most
	/// recently captured image.
	/// </summary>
	private string uuidForThisImage;

	public NPCName npcIfApplicable;

	private const string alphabet = "abcdefghijklmnopqrstuvwxyz";

	/// <summary>
	/// When set, Update raises retake about every 0.3 seconds.
	/// </summary>
	public bool repeat;

	private float lastRepeat;

	/// <summary>
	/// When true, the clones are destroyed and normal lighting restored right after each capture.
	/// </summary>
	public bool resetAfter;

	/// <summary>
	/// Preview size; CaptureImage doubles both sides for the saveable version.
	/// </summary>
	public const int photoWidth = 720;

	public const int photoHeight = 800;

	public static void LocalizeStrings()
	{
		notEnoughGummies = TextObject.QuickObj("You don't have enough gummies", "UI_Misc");
		payConfirmation = TextObject.QuickObj("Pay {0} gummies for 4 photos?", "UI_Misc");
		tooManyPhotosConfirmation = TextObject.QuickObj("You have taken too many photos. Do you want to delete some?", "UI_Misc");
		deleteTooltip = TextObject.QuickObj("delete", "UI_Misc");
	}

	public bool CanBeInteractedWith()
	{
		return true;
	}

	private List<OobletController> instancedOoblets;

	/// <summary>
	/// Only a primary press, btnPress 0, queues the payment prompt.
	/// </summary>
	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
		{
			i.completeAction += TakePhoto;
		}
	}

	private void PlayerEnter(PlayerInteraction i)
	{
		StartCoroutine(PlayerEnterRoutine());
	}

	/// <summary>
	/// The same sequence serves entering and exiting: snap the player to animHook, play the
	/// matching clip, set the booth idle, then open the curtain and close it again after timing[3].
	/// </summary>
	private IEnumerator PlayerEnterRoutine(bool enter = true)
	{
		float[] timing = (enter ? enterTiming : exitTiming);
		Player.instance.transform.position = animHook.position;
		Player.instance.transform.rotation = animHook.rotation;
		yield return new WaitForSeconds(timing[0]);
		Player.instance.PA().PlayClip((!enter) ? "exitPhotoBooth" : "enterPhotoBooth");
		yield return new WaitForSeconds(timing[1]);
		Player.instance.PA().OverrideIdleAnimation(PlayerAnimationLibrary.Get().playerIdles[21]);
		yield return new WaitForSeconds(timing[2]);
		yield return StartCoroutine(CurtainOpenOrClose());
		yield return new WaitForSeconds(timing[3]);
		yield return StartCoroutine(CurtainOpenOrClose(false));
	}

	/// <summary>
	/// Moves and scales the curtain to the open or closed marker over 0.4 s and returns only when
	/// both tweens have stopped.
	/// </summary>
	private IEnumerator CurtainOpenOrClose(bool open = true)
	{
		ServiceSingleton<AudioManager>.I().PlaySequence(curtainSound);
		ITween<Vector3> t1 = curtain.ZKpositionTo((!open) ? curtain_closed.position : curtain_open.position, 0.4f).setEaseType(EaseType.QuadOut);
		ITween<Vector3> t2 = curtain.ZKlocalScaleTo((!open) ? curtain_closed.localScale : curtain_open.localScale, 0.4f).setEaseType(EaseType.QuadOut);
		t1.start();
		t2.start();
		while (t1.isRunning() || t2.isRunning())
		{
			yield return null;
		}
	}

	public string[] FetchHeaders()
	{
		return new string[0];
	}

	/// <summary>
	/// Shows the cost in highlighted text; the money check happens only after the player confirms.
	/// </summary>
	private void TakePhoto(PlayerInteraction i)
	{
		string cost = GraphicsLibrary.Get().HighlightRichText_Yellow(costOfPhotos.ToString());
		string msg = payConfirmation.ToString(cost);
		ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>().Init(msg);
		UI_ConfirmationDialog.instance.action += ConfirmTakePhoto;
	}

	private void ConfirmTakePhoto()
	{
		// Money is checked here but taken later, once every shot is done.
		if (ManagerSingleton<InventoryManager>.I().money < costOfPhotos)
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(notEnoughGummies.ToString());
		}
		else
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_PhotoPlanner>().Init();
			// The planner may return empty slots; only the non-null ooblets are kept before the
			// shots begin.
			UI_PhotoPlanner.instance.onDone = delegate(PlayerOoblet[] oobs)
			{
				chosenOoblets = new List<PlayerOoblet>();
				for (int i = 0; i < oobs.Length; i++)
				{
					if (oobs[i] != null)
					{
						chosenOoblets.Add(oobs[i]);
					}
				}
				StartCoroutine(TakeMUltiplePhotos_Routine());
			};
		}
	}

	/// <summary>
	/// Sets the flash material and light to white, then fades both to black over 0.5 s; the caller
	/// waits that long before capturing.
	/// </summary>
	private void Flash()
	{
		ServiceSingleton<AudioManager>.I().PlaySequence(cameraSound);
		flashMaterial.color = Color.white;
		flashMaterial.ZKcolorTo(Color.black, 0.5f, "_Color").start();
		flashLight.color = Color.white;
		flashLight.ZKcolorTo(Color.black, 0.5f).start();
	}

	private IEnumerator TakeMUltiplePhotos_Routine()
	{
		// Cutscene state, no tool and a fixed camera stay in place until all shots finish.
		ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.cutscene);
		ToolJoint.Cutscene_NoTool_Static(true);
		CameraLerp.InstantSwitch(base.transform, cameraSetting);
		yield return StartCoroutine(PlayerEnterRoutine());
		yield return new WaitForSeconds(1f);
		for (int i = 0; i < numberOfShots; i++)
		{
			Flash();
			yield return new WaitForSeconds(0.5f);
			yield return StartCoroutine(TakePhoto_Routine(true));
			// Holds the next shot until the photo panel closes, so the keep and download callbacks
			// read this shot's texture and id before they are overwritten.
			while (UI_ShowPhoto.instance != null)
			{
				yield return null;
			}
		}
		yield return new WaitForSeconds(1f);
		ManagerSingleton<InventoryManager>.I().money -= costOfPhotos;
		// Exit mirrors entry, then the normal state, default camera and standard idle are
		// restored.
		yield return StartCoroutine(PlayerEnterRoutine(false));
		ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.normal);
		CameraLerp.InstantDefault();
		Player.instance.PA().OverrideIdleAnimation(PlayerAnimationLibrary.Get().playerIdles[0]);
		ToolJoint.Cutscene_NoTool_Static(false);
	}

	/// <summary>
	/// Stages one shot and renders it into tex, plus the full-size downloadable texture when
	/// enabled. chosenOoblets must already be set, including when called from Update.
	/// </summary>
	private IEnumerator TakePhoto_Routine(bool showPhoto = false)
	{
		curtainMaterial.mainTexture = curtains[UnityEngine.Random.Range(0, curtains.Length)];
		// The id is the incremented counter plus one random letter, e.g. counter 41 becomes 42 and
		// the id "42" followed by a letter.
		ManagerSingleton<InventoryManager>.I().photoGUID++;
		uuidForThisImage = ManagerSingleton<InventoryManager>.I().photoGUID + alphabet[UnityEngine.Random.Range(0, alphabet.Length)].ToString();
		PhotoBoothPoseGrp[] poses = FindObjectsOfType<PhotoBoothPoseGrp>();
		int index = UnityEngine.Random.Range(0, poses.Length);
		PhotoBoothPoseGrp displayPose = ((this.displayPose == null) ? poses[index] : this.displayPose);
		PoseOoblets(displayPose);
		PoseHuman(displayPose, npcIfApplicable);
		// Waits one frame after posing so the capture happens on the next frame.
		yield return null;
		DataLibrary.Get().xrayMat.color = Color.black;
		LightingSystem.instance.ForceLightSettings(photoBoothLighting);
		tex = CaptureImage(tex, cam, false);
		if (DownloadablePhotosEnabled())
		{
			downloadable = CaptureImage(downloadable, cam, true);
		}
		if (resetAfter)
		{
			ReleaseOoblets();
			UnityEngine.Object.Destroy(humanClone);
			LightingSystem.instance.FetchAppropriateLightingSettings(true);
			LightingSystem.instance.NewCalculate();
		}
		if (showPhoto)
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ShowPhoto>().Init(tex);
			UI_ShowPhoto.instance.keepDelegate += KeepPhoto;
			if (DownloadablePhotosEnabled()) UI_ShowPhoto.instance.downloadToPCDelegate += DownloadPhoto;
		}
	}

	/// <summary>
	/// Caps the kept-photo library per build type: 100, 50 or 40, with 50 for any type not listed.
	/// </summary>
	private int MaxNumberOfPhotos()
	{
		switch (DeveloperSettings.Get().buildType)
		{
		case DeveloperSettings.BuildType.none:
		case DeveloperSettings.BuildType.egs:
			return 100;
		case DeveloperSettings.BuildType.xboxOne:
		case DeveloperSettings.BuildType.xboxSeries:
			return 50;
		case DeveloperSettings.BuildType.Switch:
			return 40;
		default:
			return 50;
		}
	}

	/// <summary>
	/// Only four build types get a full-size copy and a download button; every other type returns
	/// false.
	/// </summary>
	private bool DownloadablePhotosEnabled()
	{
		switch (DeveloperSettings.Get().buildType)
		{
		case DeveloperSettings.BuildType.psn:
		case DeveloperSettings.BuildType.xboxOne:
		case DeveloperSettings.BuildType.xboxSeries:
		case DeveloperSettings.BuildType.steam:
			return true;
		case DeveloperSettings.BuildType.none:
		case DeveloperSettings.BuildType.egs:
		case DeveloperSettings.BuildType.Switch:
			return false;
		default:
			return false;
		}
	}

	/// <summary>
	/// Halves the full-size capture, writes it, then destroys the temporary resized texture.
	/// </summary>
	private void DownloadPhoto()
	{
		Texture2D resized = ResizeTexture(downloadable, ImageFilterMode.Average, 0.5f);
		DownloadPhoto(uuidForThisImage, resized);
		UnityEngine.Object.Destroy(resized);
	}

	/// <summary>
	/// Writes the texture as PNG named by the id into a fixed desktop subfolder, creating the
	/// folder if needed, then opens that folder.
	/// </summary>
	public static void DownloadPhoto(string uuid, Texture2D texture)
	{
		// Backslashes become forward slashes so the folder works in the file URL opened below.
		string folder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop).Replace("\\", "/");
		folder += "/OobletsPhotos";
		string filePath = folder;
		filePath = filePath + "/" + uuid + ".png";
		if (!Directory.Exists(Path.GetDirectoryName(filePath)))
		{
			Directory.CreateDirectory(Path.GetDirectoryName(filePath));
		}
		byte[] bytes = ImageConversion.EncodeToPNG(texture);
		File.WriteAllBytes(filePath, bytes);
		Application.OpenURL("file://" + folder);
	}

	private List<InventoryManager.PhotoLibraryPhoto> Lib()
	{
		return ManagerSingleton<InventoryManager>.I().photoLibrary;
	}

	private void KeepPhoto()
	{
		// A null library counts as zero photos; at or above the cap the photo is not saved and the
		// player is offered delete mode.
		if (((Lib() != null) ? Lib().Count : 0) >= MaxNumberOfPhotos())
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>().Init(tooManyPhotosConfirmation.ToString());
			UI_ConfirmationDialog.instance.action += OpenDeleteMode;
		}
		else
		{
			Texture2D downloadCopy = null;
			if (DownloadablePhotosEnabled())
			{
				downloadCopy = ResizeTexture(downloadable, ImageFilterMode.Average, 0.5f);
			}
			// Saves the preview, the optional half-size copy of the full-size capture, and a 15%
			// thumbnail, e.g. 720x800 becomes 108x120.
			ManagerSingleton<InventoryManager>.I().SavePhoto(tex, downloadCopy, ResizeTexture(tex, ImageFilterMode.Average, 0.15f), uuidForThisImage);
			UI_ShowPhoto.instance.BeginClose();
		}
	}

	private void OpenDeleteMode()
	{
		ManagerSingleton<UIManager>.I().GetPanel<UI_PhotoLibrary>().Init(true, deleteTooltip.ToString());
		UI_PhotoLibrary.instance.submitAction = delegate(InventoryManager.PhotoLibraryPhoto photo)
		{
			ManagerSingleton<InventoryManager>.I().DeletePhoto(photo);
		};
	}

	/// <summary>
	/// Builds a new RGBA32 texture of the source scaled by pScale, walking output pixels in
	/// row-major order and mapping each back to the source with the chosen filter.
	/// </summary>
	public static Texture2D ResizeTexture(Texture2D pSource, ImageFilterMode pFilterMode, float pScale)
	{
		Color[] pixels = pSource.GetPixels(0);
		Vector2 sourceSize = new Vector2(pSource.width, pSource.height);
		float newWidth = Mathf.RoundToInt(pSource.width * pScale);
		float newHeight = Mathf.RoundToInt(pSource.height * pScale);
		Texture2D result = new Texture2D((int)newWidth, (int)newHeight, TextureFormat.RGBA32, false);
		int pixelCount = (int)newWidth * (int)newHeight;
		Color[] newPixels = new Color[pixelCount];
		// Source pixels per output pixel; Average uses it as the box size around each sample
		// point.
		Vector2 ratio = new Vector2(sourceSize.x / newWidth, sourceSize.y / newHeight);
		for (int i = 0; i < pixelCount; i++)
		{
			float column = i % newWidth;
			// newWidth is a float, so this is float division and Floor gives the row.
			float row = Mathf.Floor(i / newWidth);
			Vector2 samplePoint = new Vector2(column / newWidth * sourceSize.x, row / newHeight * sourceSize.y);
			if (pFilterMode == ImageFilterMode.Nearest)
			{
				samplePoint.x = Mathf.Round(samplePoint.x);
				samplePoint.y = Mathf.Round(samplePoint.y);
				// Index into the row-major array from GetPixels, y * width + x.
				int index = (int)(samplePoint.y * sourceSize.x + samplePoint.x);
				newPixels[i] = pixels[index];
			}
			else if (pFilterMode == ImageFilterMode.Bilinear)
			{
				float fracX = samplePoint.x - Mathf.Floor(samplePoint.x);
				float fracY = samplePoint.y - Mathf.Floor(samplePoint.y);
				// The four neighbours around the sample point, blended first along x and then
				// along y.
				int topLeft = (int)(Mathf.Floor(samplePoint.y) * sourceSize.x + Mathf.Floor(samplePoint.x));
				int topRight = (int)(Mathf.Floor(samplePoint.y) * sourceSize.x + Mathf.Ceil(samplePoint.x));
				int bottomLeft = (int)(Mathf.Ceil(samplePoint.y) * sourceSize.x + Mathf.Floor(samplePoint.x));
				int bottomRight = (int)(Mathf.Ceil(samplePoint.y) * sourceSize.x + Mathf.Ceil(samplePoint.x));
				newPixels[i] = Color.Lerp(Color.Lerp(pixels[topLeft], pixels[topRight], fracX), Color.Lerp(pixels[bottomLeft], pixels[bottomRight], fracX), fracY);
			}
			else if (pFilterMode == ImageFilterMode.Average)
			{
				// Box averaging clamped to the image. Example at scale 0.5 on 1440x1600: ratio 2,
				// output pixel (1,1) samples (2,2), so x and y each run 1 to 2, giving four source
				// pixels.
				int minX = (int)Mathf.Max(Mathf.Floor(samplePoint.x - ratio.x * 0.5f), 0f);
				int maxX = (int)Mathf.Min(Mathf.Ceil(samplePoint.x + ratio.x * 0.5f), sourceSize.x);
				int minY = (int)Mathf.Max(Mathf.Floor(samplePoint.y - ratio.y * 0.5f), 0f);
				int maxY = (int)Mathf.Min(Mathf.Ceil(samplePoint.y + ratio.y * 0.5f), sourceSize.y);
				Color pcol = default(Color);
				float sampleCount = 0f;
				for (int j = minY; j < maxY; j++)
				{
					for (int k = minX; k < maxX; k++)
					{
						pcol += pixels[(int)(j * sourceSize.x + k)];
						sampleCount += 1f;
					}
				}
				newPixels[i] = pcol / sampleCount;
			}
		}
		result.SetPixels(newPixels);
		result.Apply();
		return result;
	}

	private void DestroyIfPossible(UnityEngine.Object obj)
	{
		if (obj != null)
		{
			UnityEngine.Object.Destroy(obj);
		}
	}

	private void PoseHuman(PhotoBoothPoseGrp pose, NPCName npcIfApplicable)
	{
		// Uses the pose group's "human" child as anchor, or fallbackHumanHook when it has none.
		Transform hook = ((!(pose.transform.Find("human") == null)) ? pose.transform.Find("human") : fallbackHumanHook);
		if (npcIfApplicable == NPCName.nobody)
		{
			// NPCName.nobody means the player's "allPieces" model is cloned.
			humanClone = UnityEngine.Object.Instantiate(Player.instance.transform.Find("allPieces").gameObject, hook);
		}
		else
		{
			NPCController npc = ManagerSingleton<WorldManager>.I().InstanceNPC(npcIfApplicable, hook);
			npc.transform.parent = hook;
			humanClone = npc.gameObject;
			// Only the NPCController component is destroyed; its GameObject stays as the clone.
			DestroyIfPossible(npc);
		}
		// Removal failures are logged and posing continues.
		try
		{
			FloppySpine[] spines = GetComponentsInChildren<FloppySpine>();
			foreach (FloppySpine spine in spines)
			{
				DestroyIfPossible(spine);
			}
			DestroyIfPossible(humanClone.GetComponent<PlayerLayerController>());
			DestroyIfPossible(humanClone.GetComponent<FootSteps>());
			DestroyIfPossible(humanClone.GetComponent<PlayerCreator>());
			DestroyIfPossible(humanClone.GetComponent<NewVerticalLerper>());
			DestroyIfPossible(humanClone.GetComponent<NavMeshAgent>());
		}
		catch (Exception ex)
		{
			global::UnityEngine.Debug.LogError(ex);
		}
		Animator animator = humanClone.GetComponent<Animator>();
		// A fresh override controller replaces the "standard_idle_legacy" clip with the pose clip;
		// WriteDefaultValues and Update(0) apply it at once.
		AnimatorOverrideController overrideController = new AnimatorOverrideController(playerAnimator);
		animator.runtimeAnimatorController = overrideController;
		overrideController["standard_idle_legacy"] = pose.humanClip;
		animator.WriteDefaultValues();
		animator.Update(0f);
		// The clone is aligned exactly on the hook, then unparented; Unity keeps its world
		// transform when the parent is cleared.
		humanClone.transform.localScale = Vector3.one;
		humanClone.transform.localRotation = Quaternion.identity;
		humanClone.transform.localPosition = Vector3.zero;
		humanClone.transform.parent = null;
		humanClone.GetComponentInChildren<FaceAnimator>().DisplayFreezeFrame(pose.brow, pose.eye, pose.mouth);
	}

	private void Update()
	{
		if (retake)
		{
			StartCoroutine(TakePhoto_Routine());
			retake = false;
		}
		if (repeat && UnityEngine.Time.time > lastRepeat + 0.3f)
		{
			retake = true;
			lastRepeat = UnityEngine.Time.time;
		}
	}

	private void PoseOoblets(PhotoBoothPoseGrp pose)
	{
		// A new list is started each shot; hooks are looked up as "ooblet0", "ooblet1" and so on,
		// so the pose group needs one per chosen ooblet.
		instancedOoblets = new List<OobletController>();
		for (int i = 0; i < chosenOoblets.Count; i++)
		{
			PoseOoblet(chosenOoblets[i].stats, i, pose);
		}
	}

	private void ReleaseOoblets()
	{
		for (int i = 0; i < instancedOoblets.Count; i++)
		{
			UnityEngine.Object.Destroy(instancedOoblets[i].gameObject);
		}
		instancedOoblets = null;
	}

	/// <summary>
	/// Clones the ooblet's in-world object, removes FollowBaby, freezes blinking and places the
	/// clone on the hook.
	/// </summary>
	private void PoseOoblet(OobletStats oob, int index, PhotoBoothPoseGrp pose)
	{
		Transform hook = pose.transform.Find("ooblet" + index);
		OobletController ooblet = oob.oobletInWorld.GetComponent<OobletController>();
		ooblet = UnityEngine.Object.Instantiate(ooblet.gameObject).GetComponent<OobletController>();
		UnityEngine.Object.Destroy(ooblet.GetComponent<FollowBaby>());
		FaceAnimator face = ooblet.GetComponentInChildren<FaceAnimator>();
		if (face != null)
		{
			face.FreezeBlink();
		}
		ooblet.DisableForBeingMovedInCode();
		ooblet.transform.position = hook.position;
		ooblet.transform.rotation = hook.rotation;
		// Animator and controller are disabled so only the joint values set below position the
		// rig.
		ooblet.animator.enabled = false;
		ooblet.enabled = false;
		RetargetedJoint_New[] joints = ooblet.GetComponentsInChildren<RetargetedJoint_New>();
		for (int i = 0; i < joints.Length; i++)
		{
			PoseJoint(joints[i], oob.GetRigType());
		}
		instancedOoblets.Add(ooblet);
	}

	/// <summary>
	/// Sets each reference joint to a fixed local offset for its rig type and tag. Tags and rig
	/// types not listed get zero, the quadStack leftArm included, and rotation is always identity
	/// because localEuler is never changed.
	/// </summary>
	private void PoseJoint(RetargetedJoint_New joint, OobletSpeciesData.RigType rigType)
	{
		Vector3 localPosition = Vector3.zero;
		Vector3 localEuler = Vector3.zero;
		switch (rigType)
		{
		case OobletSpeciesData.RigType.longLeg:
			switch (joint.tag)
			{
			case RetargetTag.rightLeg:
				localPosition = new Vector3(0.1557975f, 1.359284f, 0f);
				break;
			case RetargetTag.leftLeg:
				localPosition = new Vector3(-0.1557975f, 1.359284f, 0f);
				break;
			case RetargetTag.rightLowerLeg:
				localPosition = new Vector3(0f, -0.5703563f, 0f);
				break;
			case RetargetTag.leftLowerLeg:
				localPosition = new Vector3(0f, -0.5703563f, 0f);
				break;
			case RetargetTag.rightFoot:
			case RetargetTag.leftFoot:
				localPosition = new Vector3(0f, -0.5789877f, 0f);
				break;
			}
			break;
		case OobletSpeciesData.RigType.stubbyBoy:
			switch (joint.tag)
			{
			case RetargetTag.body:
				localPosition = Vector3.zero;
				break;
			case RetargetTag.leftArm:
				localPosition = new Vector3(-0.25668f, 0.4595913f, -0.01403243f);
				break;
			case RetargetTag.leftLeg:
				localPosition = new Vector3(-0.1332874f, 0.2770019f, -0.008633583f);
				break;
			case RetargetTag.rightLeg:
				localPosition = new Vector3(0.1332874f, 0.2770019f, -0.008633583f);
				break;
			case RetargetTag.rightArm:
				localPosition = new Vector3(0.25668f, 0.4595913f, -0.01403243f);
				break;
			}
			break;
		case OobletSpeciesData.RigType.quadStack:
			switch (joint.tag)
			{
			case RetargetTag.leftArm:
				break;
			case RetargetTag.body:
				localPosition = Vector3.zero;
				break;
			case RetargetTag.leftLeg:
				localPosition = new Vector3(-0.25668f, 0.4595913f, -0.01403243f);
				break;
			case RetargetTag.rightLeg:
				localPosition = new Vector3(-0.1332874f, 0.2770019f, -0.008633583f);
				break;
			case RetargetTag.leftBackLeg:
				localPosition = new Vector3(0.1332874f, 0.2770019f, -0.008633583f);
				break;
			case RetargetTag.rightBackLeg:
				localPosition = new Vector3(0.25668f, 0.4595913f, -0.01403243f);
				break;
			}
			break;
		}
		joint.referenceJoint.localPosition = localPosition;
		joint.referenceJoint.localRotation = Quaternion.Euler(localEuler);
		joint.ManualUpdate();
	}

	public enum ImageFilterMode
	{
		Nearest,
		Bilinear,
		Average
	}

	/// <summary>
	/// Renders cam into a temporary texture and reads it into writeToThis, or into a new RGB24
	/// texture when that is null.
	/// </summary>
	public Texture2D CaptureImage(Texture2D writeToThis, Camera cam, bool saveableVersion)
	{
		// Colour curves apply only to the saveable version, which is 1440x1600 against the 720x800
		// preview.
		curves.enabled = saveableVersion;
		int width = (saveableVersion ? 1440 : photoWidth);
		int height = (saveableVersion ? 1600 : photoHeight);
		RenderTexture renderTexture = RenderTexture.GetTemporary(width, height, 24);
		cam.targetTexture = renderTexture;
		Rect source = new Rect(0f, 0f, width, height);
		Texture2D result = ((!(writeToThis == null)) ? writeToThis : new Texture2D(width, height, TextureFormat.RGB24, false));
		cam.Render();
		RenderTexture.active = renderTexture;
		result.ReadPixels(source, 0, 0);
		result.Apply();
		cam.targetTexture = null;
		if (!saveableVersion)
		{
			// The preview also gets overlay merged on top; renderTexture is passed by ref, and
			// whatever it holds afterwards is read back and released.
			PlayerCreator.MergeTextureArray(new Texture2D[]
			{
				result,
				overlay
			}, ref renderTexture);
			Rect mergedSource = new Rect(0f, 0f, renderTexture.width, renderTexture.height);
			result.ReadPixels(mergedSource, 0, 0);
			result.Apply();
		}
		RenderTexture.active = null;
		RenderTexture.ReleaseTemporary(renderTexture);
		return result;
	}

	/// <summary>
	/// Zero stand distance and no stand requirement.
	/// </summary>
	public NumberLibrary.MinMax GetStandDistance()
	{
		return new NumberLibrary.MinMax(0f, 0f);
	}

	public PlayerInteraction.StandRequirement GetStandRequirement()
	{
		return PlayerInteraction.StandRequirement.none;
	}

	private Texture2D tex;

	private Texture2D downloadable;

	public ColorCorrectionCurves curves;

	public Texture2D overlay;
}
