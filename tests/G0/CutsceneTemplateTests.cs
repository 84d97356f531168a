using System.Linq;
using Xunit;

public class CutsceneTemplateTests : G0Test
{
	[Fact]
	public void InvolvedNPCs_InOrder()
	{
		var t = New<CutsceneTemplate>();
		t.actors = new[] { NPCName.melda, NPCName.polt, NPCName.melda }.Select(n => new CutsceneTemplate.Actor { npc = n }).ToArray();
		Assert.Equal(new[] { NPCName.melda, NPCName.polt, NPCName.melda }, t.InvolvedNPCs());
	}
}
