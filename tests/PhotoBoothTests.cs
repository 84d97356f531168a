/*
 * Runs a paid photo booth session. After the booth asks for payment, a following ooblet is planned
 * into the shots and the pose markers place the player model and the ooblet. Each kept photo goes
 * into the library, and the charge is taken once the session ends.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class PhotoBoothTests : SpawnedPlayerTest
{
	[Fact]
	public void APaidSessionPosesKeepsAndCharges()
	{
		new GameObject("light").AddComponent<LightingSystem>();
		var booth = Build<PhotoBooth>(b =>
		{
			b.numberOfShots = 2;
			// All animation hooks and curtain states share the booth's own transform.
			b.animHook = b.curtain = b.curtain_open = b.curtain_closed = b.transform;
			b.enterTiming = b.exitTiming = new float[4];
			b.curtainMaterial = b.flashMaterial = Blank<Material>("m");
			b.curtains = new[] { Blank<Texture2D>("red") };
			b.flashLight = Kid<Light>(b.transform, "cam");
			b.cam = Kid<Camera>(b.transform, "cam");
			b.curves = Kid<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>(b.transform, "cam");
			b.overlay = new Texture2D(720, 800, TextureFormat.RGBA32, false);
			b.displayPose = Kid<PhotoBoothPoseGrp>(b.transform, "pose");
			Kid(b.displayPose.transform, "human").position = Vector3.right;
			// The human marker sits one unit right and ooblet0 one unit left, and the spawned
			// models are checked at these spots.
			Kid(b.displayPose.transform, "ooblet0").position = Vector3.left;
		});
		IM.money = 30;
		Use(booth, 0);
		Equal("Pay <color=#FFC02B>10</color> gummies for 4 photos?", Asked());
		Follower(Ooblet("Bob"));
		Yes();
		Equal("Bob", UI_PhotoPlanner.instance.lbh.uiList.items[0].GetComponentInChildren<TMPro.TMP_Text>().text);
		Click("UIManager/UI/UI_PhotoPlanner/done");
		Frames(30);
		Equal(GameManager.GameState.cutscene, State());
		Equal(Vector3.right, GameObject.Find("allPieces(Clone)").transform.position);
		Equal(Vector3.left, GameObject.Find("bee_Bob(Clone)").transform.position);
		Click("UIManager/UI/UI_ShowPhoto/keep");
		Equal(108, IM.photoLibrary[0].Thumb().width);
		Frames(20);
		// Money is still 30 after the first keep and 20 after the session, so the 10 is charged at
		// the end.
		Equal(30, IM.money);
		Click("UIManager/UI/UI_ShowPhoto/keep");
		Frames(30);
		Equal(2, IM.photoLibrary.Count);
		Equal(20, IM.money);
		Equal(GameManager.GameState.normal, State());
	}
}
