/*
 * Opens the Oobnet through its interactor once the oobnet state reaches sawOobnet and checks the
 * modal's home page. It then closes the Oobnet and expects normal play with the camera on the
 * player.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class Oobnet_InteractorTests : SpawnedPlayerTest
{
	[Fact]
	public void Btn0OpensTheOobnet_ExitGivesBackPlay()
	{
		var signal = new GameObject("signal").AddComponent<OobnetSignal>();
		signal.particles = new[] { Kid<ParticleSystem>(signal.transform, "sparks") };
		var pc = new GameObject("pc").AddComponent<Oobnet_Interactor>();
		pc.oobnetSignal = signal;
		Frames(1);
		False(Use(pc, 0).HasAction());
		QuestManager.I().oobnet_state = EventChain_Oobnet.EventState.sawOobnet;
		Frames(1);
		Use(pc, 0);
		Equal(GameManager.GameState.cutscene_noFrame, State());
		Frames(30);
		IsType<UI_OobnetHome>(UI_OobnetModal.instance.currentPage);
		Press("Cancel");
		Gone(UI_OobnetModal.instance);
		Equal(GameManager.GameState.normal, State());
		Same(player.transform, CamOn());
		// A second interactor sharing the signal leaves the sparks inactive after one frame.
		new GameObject("pc2").AddComponent<Oobnet_Interactor>().oobnetSignal = signal;
		Frames(1);
		False(signal.particles[0].gameObject.activeSelf);
	}
}
