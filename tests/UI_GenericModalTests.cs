/*
 * Checks colouring the generic modal, and that its first particle system outlives the modal's
 * close before being destroyed within eight more frames.
 */
using UnityEngine;
using Xunit;

public class UI_GenericModalTests : PocketsAndListsTest
{
	[Fact]
	public void Colours_AndParticlesOutliveIt()
	{
		var modal = UIManager.I().GetPanel<UI_GenericModal>(null, 3);
		modal.SetColor(Color.green);
		Assert.Equal(Color.green, modal.modalImage.color);
		modal.RandomizeColor();
		Assert.Contains(modal.modalImage.color, modal.randomizedColors);
		ParticleSystem sparks = modal.particles[0];
		UI_GenericModal.CloseIfInstanced();
		Frames(3);
		// The particles have no parent once the modal is gone, so they are detached rather than
		// destroyed along with it.
		Assert.Equal((true, false, null), (modal == null, sparks == null, sparks.transform.parent));
		Frames(8);
		Assert.True(sparks == null);
	}
}
