using UnityEngine;
using Xunit;
using N = DialogueGroup.DialogueNode;

public class LocalizedLibraryTests : G1Test
{
	static string Said(N node, string locGroup = "")
	{
		var dg = ScriptableObject.CreateInstance<DialogueGroup>();
		dg.referenceUUID = "u1";
		dg.locGroupName = locGroup;
		dg.nodes.Add(node);
		DialogueHandler.HijackTalkyOrder(dg);
		DialogueHandler.I().BeginCutsceneDialogue(NPCName.playersOwnThoughts);
		string said = UI_NewDialogueBubble.instance.text.text;
		UI_NewDialogueBubble.instance.CloseImmediate();
		return said;
	}

	[Fact]
	public void Dialogue_IsSaidInTheLanguage_FromItsGroupOrTheGroupHoldingIt()
	{
		Data();
		CommonViews();
		Loc("Talk", "u1.node1", "Hello", "Hallo");
		Loc("Other", "u1.node2", "Bye", "Tschüss");
		Assert.Equal("Hallo", Said(new N { id = 1, text = "Hello" }, "Talk"));
		Assert.Equal("Tschüss", Said(new N { id = 2, text = "Bye" }));
		Assert.Equal("Bye", Said(new N { id = 2, text = "Bye", dontLocalize = true }));
		Assert.Equal("err:Eh", Said(new N { id = 3, text = "Eh" }));
		LocalizedLibrary.runtimeTurnedOnLoc = false;
		Assert.Equal("Hello", Said(new N { id = 1, text = "Hello" }, "Talk"));
		Assert.Equal(LocalizedGroup.Language.en, MetaManager.lang);
	}
}
