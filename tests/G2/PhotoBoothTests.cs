using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class PhotoBoothTests : G2OldTest
{
	[Fact]
	public void APaidSessionPosesKeepsAndCharges()
	{
		View<UI_PhotoPlanner>().lbh = List(null, "btn/chosen", "text");
		var show = View<UI_ShowPhoto>();
		show.photo = show.gameObject.AddComponent<UnityEngine.UI.RawImage>();
		show.keepButton = show.downloadButton = show.gameObject;
		new GameObject("light").AddComponent<LightingSystem>();
		lib.xrayMat = Blank<Material>("xray");
		Kid<Animator>(player.transform, "allPieces");
		Kid<FaceAnimator>(player.transform, "allPieces");
		var booth = Build<PhotoBooth>(b =>
		{
			b.numberOfShots = 2;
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
			Kid(b.displayPose.transform, "ooblet0").position = Vector3.left;
		});
		IM.money = 30;
		Use(booth, 0);
		Equal("Pay <color=#FFC02B>10</color> gummies for 4 photos?", Asked());
		var bob = Ooblet("Bob");
		Follower(bob).OC().animator = bob.oobletInWorld.AddComponent<Animator>();
		Yes();
		UI_PhotoPlanner.instance.Done();
		Frames(40);
		Equal(GameManager.GameState.cutscene, State());
		Equal(Vector3.right, GameObject.Find("allPieces(Clone)").transform.position);
		Equal(Vector3.left, GameObject.Find("bee_Bob(Clone)").transform.position);
		UI_ShowPhoto.instance.Keep();
		Equal(108, IM.photoLibrary[0].Thumb().width);
		Frames(20);
		Equal(30, IM.money);
		UI_ShowPhoto.instance.Keep();
		Frames(30);
		Equal(2, IM.photoLibrary.Count);
		Equal(20, IM.money);
		Equal(GameManager.GameState.normal, State());
	}
}
